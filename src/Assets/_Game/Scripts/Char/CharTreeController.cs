using UnityEngine;

/// <summary>
/// 캐릭터:나무 
/// </summary>
public class CharTreeController : CharHeroController {
	private const string className="CharTreeController";

	public tk2dSprite treeSprite;
	private float aniSpeed;

	private BattleBoardController battleBoardController;
	private Color normalColor=Color.white;
	
	/// <summary>
	/// All setup for the tree happens here. Components are looked up before anything that uses
	/// them.
	/// </summary>
	void Start () {
		//에니메이션 속도변경
		aniSpeed=1f;

		gameController = GameObject.Find ("Game").GetComponent<GameController>();
		particleManager = GameObject.Find ("Game").GetComponent<ParticleManager>();
		battleBoardController=GameObject.Find("battleboard").GetComponent<BattleBoardController>();
		
		heroID=GameDataManager.HERO_TREE;
		//레벨업에 정보 확인
		heroLevelID = GameDataManager.getFriendID(heroID,GameDataManager.getHeroLevel(heroID));
		int texID=0;
		// Levels 21–23 map to textures 0–2. Any other level uses texture 0.
		switch(heroLevelID){
		case 21:
			texID=0;
			break;
		case 22:
			texID=1;
			break;
		case 23:
			texID=2;
			break;
		default:
			break;
		}
		
		charfriendInfo = GameDataManager.getFriendInfo(GameDataManager.getFriendID(heroID,GameDataManager.getHeroLevel(heroID)));
		treeSprite.SetSprite(GameDataManager.FRIEND_TEXTURE[heroID,texID]);

		gameController = GameObject.Find ("Game").GetComponent<GameController>();
		topObj = treeSprite.transform.FindChild("top").gameObject;
		leftObj = transform.FindChild("leftposit").gameObject;

		// baseScale is captured before refreshHeroInfo scales the sprite by the growth size.
		baseScale=treeSprite.transform.localScale;
		
		// healing
		GameObject particleObj= (GameObject)Resources.Load("particle_list/particle_healing");
		particle_healing= (GameObject)Instantiate(particleObj,topObj.transform.position, 
		                                              particleObj.transform.rotation); 
		particle_healing.transform.parent = topObj.transform;
		
		// upgrade
		particleObj = (GameObject)Resources.Load("particle_list/particle_buff");
		// Only the upgrade prefab loaded here is instantiated.
		particleObj= (GameObject)Resources.Load("particle_list/particle_upgrade_01");
		particle_upgrade= (GameObject)Instantiate(particleObj,topObj.transform.position+new Vector3(0,-0.1f,0), 
		                                              particleObj.transform.rotation); 
		particle_upgrade.transform.parent = topObj.transform;
		
		// All particles start hidden.
		setParticleHealing(false);
		setParticleBuff(false);
		setParticleUpgrade(false);

		Util.print(className,"topObj:::"+topObj);
		trans=transform;
		basePosit = transform.position;
		heroController = GameObject.Find("heros").GetComponent<HeroController>();
		enemyManager = GameObject.Find("Game").GetComponent<EnemyManager>();
		bulletManager = GameObject.Find("Game").GetComponent<BulletManager>();
		if(hpbar==null){genHpbar();}
		indexGrowUp = 0;
		refreshLevelInfo();
		//최초 위치는 맵에서 가까운 왼쪽 끝
		Vector3 addShadowIndi = GameObject.Find("leftPositHero").transform.position + new Vector3(0.1f,0,0);
		trans.position = new Vector3 (addShadowIndi.x, addShadowIndi.y, trans.position.z);
		basePosit = trans.position;

		setState(StatePlayer.STATE_HERO_IDLE);
	}

	/// <summary>
	/// Gens the hpbar.
	/// </summary>
	public override void genHpbar(){
		GameObject gameObj= (GameObject)Resources.Load("hpbar_tree");
		//위치 시작위치 지정대로 생성되게 하기위해 topobj_posit 로 이동할 필요가 잇음.
		hpbar= (GameObject)Instantiate(gameObj,transform.position+new Vector3(0,0.8f,-0.3f), 
		                               gameObj.transform.rotation); 
		hpbar.transform.parent = transform;
		// The hp and damage texts exist only when visibleHpText is set. setHurt checks the same
		// flag before using damageText.
		if(visibleHpText){
			GameObject tmObj= (GameObject)Resources.Load("text");
			hpText=((GameObject)Instantiate (tmObj,hpbar.transform.position+new Vector3(0,0.03f,0), tmObj.transform.rotation)).GetComponent<tk2dTextMesh>();
			hpText.transform.parent = transform;
			//damage값 
			damageText=((GameObject)Instantiate (tmObj,hpbar.transform.position+new Vector3(0,0.08f,0), tmObj.transform.rotation)).GetComponent<tk2dTextMesh>();
			damageText.transform.parent = transform;
			damageText.text = "0";
			damageText.Commit ();
		}
	}

	void Update () {
	
	}
	
	/// <summary>
	/// Raises the late update event.
	/// </summary>
	void LateUpdate () {
		//싱글게임일경우의 처리
		if(gameController.getState()!=GameController.STATUE_GAME_SINGLE_READY) return;
		
		checkHurt();
	}

	/// <summary>
	/// Refreshs the hero info.
	/// </summary>
	/// <param name="resetHpFlag">If set to <c>true</c> reset hp flag.</param>
	public override void refreshHeroInfo(bool resetHpFlag){
		// Each stat is divided by its growth value. For example, Hp 1000 with a value of 2 gives
		// hpMax 500. With resetHpFlag false, hp keeps its current value.
		hpMax = levelInfo.Hp/GameDataManager.GROWUP_VALUE_HP[heroID, indexGrowUp];
		if(resetHpFlag){hp = levelInfo.Hp/GameDataManager.GROWUP_VALUE_HP[heroID, indexGrowUp];}
		attackPower = levelInfo.Ap/GameDataManager.GROWUP_VALUE_AP[heroID, indexGrowUp];
		defensePower = levelInfo.Dp/GameDataManager.GROWUP_VALUE_DP[heroID, indexGrowUp];
		//크기 변경화
		treeSprite.transform.localScale=baseScale * GameDataManager.GROWUP_SIZE[heroID,indexGrowUp];
		refreshHpBar ();
		// The bar is moved to the top again after the rescale.
		hpbar.transform.position=topObj.transform.position+new Vector3(0.3f,0,0);
	}
	
	/// <summary>
	/// Sets the color gate.
	/// </summary>
	/// <param name="redFlag">매개 변수.</param>
	public void setColorGate(bool redFlag){
		//저장되어 있는 초기값에 맞게 색상정보 변경하기
		if(redFlag){
			treeSprite.color=hurtColor;
		}else{
			treeSprite.color=normalColor;
		}
	}

	/// <summary>
	/// Sets the hurt.
	/// </summary>
	/// <param name="aLevel">A level.</param>
	/// <param name="hurtValue">Hurt value.</param>
	public override void setHurt(int aLevel, float hurtValue){
		//상태가 die 이면 무효화 처리한다.
		if(state==StatePlayer.STATE_HERO_DIE || state==StatePlayer.STATE_HERO_DIE_ING) return;
		// Hits are ignored while dying or dead.
		attackerLevel = aLevel;
		//계산은 적레벨과 게임에서 사용하는 레벨로 구하기
		float damage = Util.getDamage (attackerLevel, hurtValue, levelInfo.Dp, levelInfo.Hp);
		// The shown number is capped by the hp left before the hit: with hp 30 and damage 50 it
		// shows -30.
		particleManager.createParticle(GameDataManager.HP_PARTICLE, hurtPositObj, damage > hp ? (int)-hp : (int)-damage);

		if(visibleHpText){
			damageText.text = damage.ToString ();
			damageText.Commit ();
		}
		hp -= damage;
		// hp is clamped at 0 before the die transition.
		if(hp <= 0){
			hp = 0;
			setState(StatePlayer.STATE_HERO_DIE);
		}else if(hp/levelInfo.Hp <= 0.5f && aniSpeed<3f){
			aniSpeed=3f;//애니메이션 빠르게 보여주기
			setStateAni (1,aniSpeed);
		}
		refreshHpBar();
		//피격시 - 이펙트 표현 
		if(stateHurt==StatePlayer.STATE_HURT_HURT_HURT_NONE && hp>0){//hp 가 0보다 클경우에만 hurt 처리를 하여 die/hurt 선후처리를 하지 못하는 오류를 고침 . 대기상태에서.
			// The shake starts only when no hurt is running and the tree is still alive.
			setStateHurt(StatePlayer.STATE_HURT_HURT_ING);
		}
	}
	
	/// <summary>
	/// Refreshs the hp bar.
	/// </summary>
	public override void refreshHpBar(){
		base.refreshHpBar();
		//메인보드 체력
		battleBoardController.refreshTreeHp(hp/hpMax);
	}
	
	/// <summary>
	/// Sets the state.
	/// </summary>
	/// <param name="indexState">전이.</param>
	public override void setState(int indexState)
	{
		// Fire requests are dropped and the current state is kept.
		if(indexState==StatePlayer.STATE_HERO_FIRE) return;
		state = indexState;
		
		switch(state){
		case StatePlayer.STATE_HERO_IDLE:
			break;
		case StatePlayer.STATE_HERO_MOVE:
			break;
		case StatePlayer.STATE_HERO_ATTACK:
			break;
		case StatePlayer.STATE_HERO_STOP:
			break;
		case StatePlayer.STATE_HERO_HURT:
			break;
		case StatePlayer.STATE_HERO_VICTORY:
			break;
		case StatePlayer.STATE_HERO_DIE:
			// Particles are turned off before the chained STATE_HERO_DIE_ING ends the game.
			if(particle_flag){
				setParticleHealing(false);
			}
			if(buffFlag){
				setParticleBuff(false);
			}
			if(upgradeFlag){
				setParticleUpgrade(false);
			}
			setState(StatePlayer.STATE_HERO_DIE_ING);
			break;
		case StatePlayer.STATE_HERO_DIE_ING:
			gameController.setState(GameController.STATUE_GAME_ENDING);
			break;
		case StatePlayer.STATE_HERO_IDLE_ANI:
			break;
		case StatePlayer.STATE_HERO_MOVE_ANI:
			break;
		case StatePlayer.STATE_HERO_ATTACK_ANI:
			break;
		case StatePlayer.STATE_HERO_ATTACK_ANI_COMPLETE:
			break;
		}
	}
	
	/// <summary>
	/// Sets the state ani.
	/// </summary>
	/// <param name="indexStateAni">State animation.</param>
	public override void setStateAni(int indexStateAni ,float playTime=1.0f) {
		// The tree plays no animation. Only the index is kept.
		stateAni = indexStateAni;
		return;
	}
	
	/// <summary>
	/// Sets the state hurt.
	/// </summary>
	/// <param name="index">인덱스.</param>
	public override void setStateHurt(int index){
		stateHurt = index;
		switch(stateHurt){
		case StatePlayer.STATE_HURT_HURT_HURT_NONE:
			break;
		case StatePlayer.STATE_HURT_HURT_ING:
			// A new hurt starts the shake from distance 0 with a limit of 0.02.
			hurtDistance = 0;
			hurtDistanceMax = 0.02f;
			setColorGate(true);
			break;
		case StatePlayer.STATE_HURT_HURT_COMPLETE:
			// Position and colour go back first. Then the state returns to none so the next hit
			// can start a new shake.
			trans.position=basePosit;
			//원래 상태로 돌리기
			setColorGate(false);
			stateHurt = StatePlayer.STATE_HURT_HURT_HURT_NONE;
			break;
		}
	}
}
