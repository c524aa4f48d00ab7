/*
 * Drives the hero whose ID is HERO_KOKOMY, a ranged attacker. Its props, bullet type and bullet
 * height depend on the level ID, which is 6, 7 or 8. Movement and targeting run through the base
 * class's LateUpdateHero. When fireBullet is called, it looks for a target again and spawns a
 * bullet right at that enemy's front point. Any buff held by the hero is added to the bullet's
 * damage.
 */
using UnityEngine;

public class CharKokomyController : CharHeroController
{
	
	private const string className = "CharKokomyController";

	private GameObject probCapObj = null;

	private GameObject prob01Obj = null;

	private GameObject stickObj = null;

	public GameObject probCapPosit = null;

	public GameObject stickPositObj = null;

	private void Awake ()
	{
		heroID = GameDataManager.HERO_KOKOMY;
		heroLevelID = GameDataManager.getFriendID (heroID, GameDataManager.getHeroLevel (heroID));
		GameObject probPrefab01 = null;
		GameObject probPrefab02 = null;
		GameObject stickPrefab01 = null;
		GameObject stickPrefab03 = null;
		// Level 6 gets only a stick. Level 7 gets two cap props and a stick. Level 8 gets one cap
		// prop and a stick. Each prop is parented so that it follows its attach point.
		switch (heroLevelID) {
		case 6:
			stickPrefab03 = (GameObject)Resources.Load ("probs/kokomy_prob_06");
			stickObj = (GameObject)Instantiate (stickPrefab03, stickPositObj.transform.position, stickPrefab03.transform.rotation);
			stickObj.transform.parent = stickPositObj.transform;
			break;
		case 7:
			probPrefab01 = (GameObject)Resources.Load ("probs/kokomy_prob_01");
			probPrefab02 = (GameObject)Resources.Load ("probs/kokomy_prob_02");
			stickPrefab01 = (GameObject)Resources.Load ("probs/kokomy_prob_04");
			probCapObj = (GameObject)Instantiate (probPrefab01, this.gameObject.transform.position, probPrefab01.transform.rotation);
			probCapObj.transform.parent=probCapPosit.transform;
			prob01Obj = (GameObject)Instantiate (probPrefab02, this.gameObject.transform.position, probPrefab02.transform.rotation);
			prob01Obj.transform.parent=probCapPosit.transform;
			stickObj = (GameObject)Instantiate (stickPrefab01, stickPositObj.transform.position, stickPrefab01.transform.rotation);
			stickObj.transform.parent = stickPositObj.transform;
			break;
		case 8:
			probPrefab02 = (GameObject)Resources.Load ("probs/kokomy_prob_03");
			stickPrefab03 = (GameObject)Resources.Load ("probs/kokomy_prob_05");
			probCapObj = (GameObject)Instantiate (probPrefab02, this.gameObject.transform.position, probPrefab02.transform.rotation);
			probCapObj.transform.parent=probCapPosit.transform;
			stickObj = (GameObject)Instantiate (stickPrefab03, stickPositObj.transform.position, stickPrefab03.transform.rotation);
			stickObj.transform.parent = stickPositObj.transform;
			break;
		}
	}
	
	private void Start ()
	{
		this.charfriendInfo = GameDataManager.getFriendInfo (GameDataManager.getFriendID (heroID, GameDataManager.getHeroLevel (heroID)));
		StartHero ();
		setState (STATE_START);
	}
	
	private void Update ()
	{
	}

	private void LateUpdate ()
	{
		if (gameController.getState () != GameController.STATE_GAME) {
			return;
		}
		LateUpdateHero ();
	}
	
	/// <summary>
	/// Looks for a target within Outlook range using the long-distance search. The target and its
	/// controller are set together, or both are cleared when there is no target or it cannot be
	/// attacked, so fireBullet's null check skips firing.
	/// </summary>
	public void checkNpcForFire ()
	{
		Util.print (className, "checkNpcForFire::::");
		GameObject target = enemyManager.getTargetNpcLongDistance (trans.position.x, charfriendInfo.Outlook);
		if (target != null && target.active) {
			CharNpcController controller = target.GetComponent<CharNpcController> ();
			if (controller.attackAvailable ()) {
				targetNpcObj = target;
				targetNpcController = targetNpcObj.GetComponent<CharNpcController> ();
			} else {
				targetNpcObj = null;
				targetNpcController = null;
			}
		} else {
			targetNpcObj = null;
			targetNpcController = null;
		}
	}
	
	/// <summary>
	/// The target is searched again at the moment of firing instead of reusing the one picked
	/// during movement, so an enemy that died in the meantime is not shot.
	/// </summary>
	public override void fireBullet ()
	{
		Util.print (className, "fireBullet:::AttackPower:"+AttackPower);
		checkNpcForFire ();
		if (targetNpcController != null) {
			soundManager.playEffect (SoundManager.EF_64);
			particleManager.createParticle (GameDataManager.PARTICLE_KOKOMY_SHOT, attackPositObj);
			particleManager.createParticle (GameDataManager.PARTICLE_KOKOMY_SHOT2, targetNpcController.Front);
			int bulletType = 0;
			float bulletPositY = 0;
			// Level 8 plays an extra sound and leaves bulletPositY at 0, so its bullet spawns at
			// ground height; levels 6 and 7 spawn it at 0.8.
			switch (heroLevelID) {
			case 6:
				bulletType = 5;
				bulletPositY=0.8f;
				break;
			case 7:
				bulletType = 21;
				bulletPositY=0.8f;
				break;
			case 8:
				soundManager.playEffect (SoundManager.EF_55);
				bulletType = 23;
				break;
			}
			// The bullet is created at the target's front x and z, not at the hero. When buffFlag
			// is set, buffAttackValue is added to AttackPower.
			if (buffFlag) {
				bulletManager.createBulletHero (bulletType, indexGrowUp, levelInfo.Level, AttackPower + buffAttackValue, new Vector3 (targetNpcController.Front.transform.position.x, bulletPositY, targetNpcController.Front.transform.position.z), targetNpcController.Front, this.charfriendInfo.AttackArea, this.charfriendInfo.AttackArea);
			} else {
				bulletManager.createBulletHero (bulletType, indexGrowUp, levelInfo.Level, AttackPower, new Vector3 (targetNpcController.Front.transform.position.x, bulletPositY, targetNpcController.Front.transform.position.z), targetNpcController.Front, this.charfriendInfo.AttackArea, this.charfriendInfo.AttackArea);
			}
		}
	}
	
}
