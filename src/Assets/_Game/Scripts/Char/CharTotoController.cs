/*
 * Sets up and fires the Toto hero. Awake works out the upgrade variant from the hero's level and
 * attaches a sunglass prop for one variant. Start loads the matching friend info and starts the
 * hero. LateUpdate runs the shared hero update only while the game is in its single-play ready
 * state. Each fireBullet picks a fresh target, then spawns a bullet whose type depends on the
 * variant.
 */
using UnityEngine;

/**
 * 캐릭터:토토 
 * 설명 : 체력이 가장 높은 대상을 원거리 공격한다. 
 */
public class CharTotoController : CharHeroController {
	private const string className="CharTotoController";

	//선글래스
	private GameObject probSunglass;
	public GameObject sunglassPosit;

	void Awake(){
		heroID=GameDataManager.HERO_TOTO;
		// 레벨업 정보 확인
		heroLevelID = GameDataManager.getFriendID(heroID,GameDataManager.getHeroLevel(heroID));
		
		GameObject probObj =null;
		switch(heroLevelID){
		case 9://기본
			break;
		case 10://무기업
			break;
		case 11://선글래스
			// Only variant 11 loads and creates the prop. Parenting it to sunglassPosit makes it
			// follow that anchor.
			probObj=(GameObject)Resources.Load("probs/toto_prob_01");
			probSunglass = (GameObject)Instantiate(probObj,transform.position,probObj.transform.rotation);
			probSunglass.transform.parent=sunglassPosit.transform;
			break;
		default:
			break;
		}
		
	}
	void Start () {
		charfriendInfo = GameDataManager.getFriendInfo(GameDataManager.getFriendID(heroID,GameDataManager.getHeroLevel(heroID)));

		StartHero();
		setState(GameDataManager.HERO_IDLE_ANI);
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// Raises the late update event.
	/// </summary>
	void LateUpdate () {
		if(gameController.getState()!=GameController.STATUE_GAME_SINGLE_READY) return;
		
		LateUpdateHero();
		
	}

	/// <summary>
	/// Checks the npc for fire.
	/// </summary>
	public void checkNpcForFire(){
		Util.print(className,"checkNpcForFire::::");
		GameObject targetObj;
		targetObj = enemyManager.getTargetNpcHpMax (trans.position.x, charfriendInfo.Outlook);
		// A target is kept only if it is non-null, active and attackable. Otherwise both target
		// fields are cleared, so no target left from an earlier shot carries over.
		if(targetObj!=null&&targetObj.active){
			CharNpcController charCon = targetObj.GetComponent<CharNpcController>();
			if(charCon.attackAvailable()){
				targetNpcObj= targetObj;
				targetNpcController = charCon;
			}else{
				targetNpcObj=null;
				targetNpcController = null;
			}
		}else{
			targetNpcObj=null;
			targetNpcController = null;
		}
	}

	/// <summary>
	/// Fires the bullet.
	/// </summary>
	public override void fireBullet(){
		Util.print(className,"fireBullet::AttackPower::"+AttackPower);
		checkNpcForFire();
		// With no valid target, no sound plays and no bullet is fired.
		if(targetNpcController!=null && targetNpcController.attackAvailable()){
			soundManager.playEffect(29);
			// Variant 9 gives bullet 1, 10 gives 14 and 11 gives 15. Any other variant keeps the
			// default of 1.
			int bulletID=1;
			switch(heroLevelID){
			case 9:
				bulletID=1;
				break;
			case 10:
				bulletID=14;
				break;
			case 11:
				bulletID=15;
				break;
			default:
				break;
			}
			// An active buff adds buffAttackValue to the attack power.
			if(buffFlag){
				bulletManager.createBulletHero(bulletID,indexGrowUp,levelInfo.Level,AttackPower+buffAttackValue,attackPositObj.transform.position,targetNpcController.Front);
			}else{
				bulletManager.createBulletHero(bulletID,indexGrowUp,levelInfo.Level,AttackPower,attackPositObj.transform.position,targetNpcController.Front);
			}
		}
	}
}
