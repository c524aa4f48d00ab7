/*
 * Drives the hero whose ID is HERO_EL. Instead of attacking enemies, it walks to another hero on
 * the field and gives that hero an attack or defense buff. Awake attaches props that depend on the
 * level ID. Start loads the friend info and the shared hero list. Each LateUpdate, checkNpc
 * (through checkAll) may choose a hero to buff, the ATTACK state walks toward that hero, and
 * arrival switches to ATTACK_ANI. fireBullet then applies the buff. The hero list and
 * indexTargetHero tie these steps together across frames.
 */
using UnityEngine;

public class CharElController : CharHeroController {

	private const string className = "CharElController";

	/// <summary>
	/// Props are created in Awake only for level IDs 19 and 20; level 18 leaves both fields null.
	/// </summary>
	private GameObject probObj = null;

	private GameObject probCapObj = null;

    /// <summary>
    /// Interval in seconds between checks that the buff target can still be approached; the timer
    /// is attackCheckTime.
    /// </summary>
    private const float attackCheckTimeMax = 0.1f;

	public GameObject probPositObj = null;

	public GameObject prob3PositObj = null;

	public GameObject capPositObj = null;

	public GameObject buffPositObj = null;

    /// <summary>
    /// Shared list of heroes, filled in Start; indexTargetHero indexes into it.
    /// </summary>
    private CharHeroController[] heroList = null;

    /// <summary>
    /// Set to -1 by checkNpc when no hero can take a buff, which makes the ATTACK branch and
    /// fireBullet do nothing.
    /// </summary>
    private int indexTargetHero = 0;

    private Vector3 moveDistance = Vector3.zero;

    private Vector3 currentTargetPosit = Vector3.zero;

    private float attackCheckTime = 0;

	private void Awake ()
	{
		heroID = GameDataManager.HERO_EL;
		heroLevelID = GameDataManager.getFriendID (heroID, GameDataManager.getHeroLevel (heroID));
		GameObject probPrefab = null;
		GameObject probCapPrefab = null;
		switch (heroLevelID) {
		case 19:
			probPrefab = (GameObject)Resources.Load ("probs/el_prob_02");
			probCapPrefab = (GameObject)Resources.Load ("probs/el_cap_02");
			break;
		case 20:
			probPrefab = (GameObject)Resources.Load ("probs/el_prob_03");
			probCapPrefab = (GameObject)Resources.Load ("probs/el_cap_03");
			break;
		}
		// Level 19 places the prop at probPositObj and level 20 at prob3PositObj, but both are
		// parented under probPositObj; the cap is created at the hero's origin and parented under
		// capPositObj.
		if (heroLevelID != 18) {
			if (heroLevelID == 19) {
				probObj = (GameObject)Instantiate (probPrefab, probPositObj.transform.position, probPrefab.transform.rotation);
			} else if (heroLevelID == 20) {
				probObj = (GameObject)Instantiate (probPrefab, prob3PositObj.transform.position, probPrefab.transform.rotation);
			}
			probObj.transform.parent = probPositObj.transform;
			probCapObj = (GameObject)Instantiate (probCapPrefab, this.gameObject.transform.position, probCapPrefab.transform.rotation);
			probCapObj.transform.parent = capPositObj.transform;
		}
	}
	
	private void Start ()
	{
		this.charfriendInfo = GameDataManager.getFriendInfo (GameDataManager.getFriendID (heroID, GameDataManager.getHeroLevel (heroID)));
		Util.print (className, "charFriendInfo::" + charfriendInfo.MoveSpeed.ToString ());
		StartHero ();
        // Until this list is set, checkNpc returns false through its null check, so no buff target
        // can be chosen before Start.
        heroList = heroController.getHerosList();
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
		if (state == STATE_WIN || state == STATE_LOSE) {
			return;
		}
		checkAll ();
		switch (state) {
		case STATE_IDLE:
            this.updateIdle();
			break;
		case STATE_MOVE_LEFT:
            this.updateMoveLeft();
			break;
		case STATE_MOVE_RIGHT:
            this.updateMoveRight();
			break;
        case STATE_MOVE_LEFT_FAST:
            this.updateMoveLeftFast();
            break;
        case STATE_MOVE_RIGHT_FAST:
            this.updateMoveRightFast();
            break;
        case STATE_ATTACK:
			// The target hero is rechecked only once the timer reaches 0.1 s, then the timer
			// restarts from 0; between checks the walk goes on without checking.
			if(indexTargetHero>=0){
				if(attackCheckTime>=attackCheckTimeMax){
					attackCheckTime=0;
					if(!heroList[indexTargetHero].attackAvailable()){
						this.setState(STATE_IDLE);
						return;
					}
				}
				else{
					attackCheckTime+=Time.deltaTime;
				}
                // Only x is taken from the target's LeftObj, so El walks on its own height and
                // depth line.
                currentTargetPosit = new Vector3(heroList[indexTargetHero].LeftObj.transform.position.x, trans.position.y, trans.position.z);
				// The step length is MoveSpeed.x times frame time; for example, with speed 2 and a
				// 0.02 s frame, El moves 0.04 units toward the target.
				moveDistance=(currentTargetPosit-trans.position).normalized*charfriendInfo.MoveSpeed.x*Time.deltaTime;
				trans.position+=moveDistance;
				// Within 0.02 units El snaps exactly onto the target point so the remaining step
				// cannot overshoot, then the buff animation starts.
				if((currentTargetPosit-trans.position).magnitude<=0.02f){
					trans.position=currentTargetPosit;
					setState(STATE_ATTACK_ANI);
				}
			}
			break;
		case STATE_ATTACK_ANI:
			break;
		case STATE_READY_MOVE:
			Util.print(className,"STATE_READY_MOVE");
			updateReadyMove();
			break;
		default:
			break;
		}
	}
	
	/**
	 * 近くにエネミーがいるかどうかを調べる
	 */
	public bool checkExistNpc ()
	{
		bool ret = false;
		if (this.charfriendInfo == null) {
			return ret;
		}
		GameObject target = enemyManager.getTargetNpc (trans.position.x, this.charfriendInfo.Outlook);
		if (target != null && target.active) {
			CharNpcController controller = target.GetComponent<CharNpcController> ();
			if (controller.attackAvailable ()) {
				ret = true;
			}
		}
		return ret;
	}
	
	/// <summary>
	/// Starts a buff only when there is a reason to fight: either an attackable enemy is within
	/// Outlook range, or some hero other than El, Pipi1 and TS is in ATTACK or ATTACK_ANI. Returns
	/// true after switching to ATTACK.
	/// </summary>
	public override bool checkNpc ()
	{
		bool ret = false;
		if (this.charfriendInfo == null || !checkFlag) {
			return ret;
		}
		int index = -1;
		if(heroList!=null){
			bool existNpc=false;
			existNpc=checkExistNpc();
			if(!existNpc){
				// Heroes with the IDs HERO_EL, HERO_PIPI1 and HERO_TS are skipped here, so their
				// own attacks never trigger a buff.
				for(int i=0;i<heroList.Length;i++){
					if(heroList[i].HeroID!=GameDataManager.HERO_EL&&heroList[i].HeroID!=GameDataManager.HERO_PIPI1&&heroList[i].HeroID!=GameDataManager.HERO_TS){
						if(heroList[i].getState()==CharHeroController.STATE_ATTACK||heroList[i].getState()==CharHeroController.STATE_ATTACK_ANI){
							existNpc=true;
							break;
						}
					}
				}
			}
			if(!existNpc){
				return false;
			}
			// The search starts at a random offset and wraps around; with 5 heroes and offset 3 it
			// checks indices 3, 4, 0, 1, 2 and takes the first one whose checkBuffAvailable is
			// true.
			int randomValue=Random.Range(0,heroList.Length);
		    for(int i=0;i<heroList.Length;i++){
				if(heroList[(i+randomValue)%heroList.Length].checkBuffAvailable()){
			        index=(i+randomValue)%heroList.Length;
					break;
				}			
		    }
			if (index >= 0) {
				indexTargetHero=index;
				setState (STATE_ATTACK);
				ret = true;
		    }
			else{
				indexTargetHero=index;
			}
		}
		return ret;
	}

	/// <summary>
	/// ATTACK_ANI is written straight to state without base.setState; every other state goes
	/// through the base class. The switch then reads the resulting state.
	/// </summary>
	public override void setState (int indexState)
	{
		if (indexState == STATE_ATTACK_ANI) {
			state = indexState;
		} else {
			base.setState (indexState);
		}
		switch (state) {
		case STATE_ATTACK:
			// Faces 90° when the target's TopObj is to the right of El or at the same x, and 270°
			// otherwise. The animation state turns El to 180°.
			if (heroList[indexTargetHero].TopObj.transform.position.x >= trans.position.x) {
				aniObj.transform.eulerAngles = new Vector3 (0, 90, 0);
			} else {
				aniObj.transform.eulerAngles = new Vector3 (0, 270, 0);
			}
			break;
		case STATE_ATTACK_ANI:
			aniObj.transform.eulerAngles = new Vector3 (0, 180, 0);
			soundManager.playEffect (SoundManager.EF_31);
			setStateAni (ANI_ATTACK);
			break;
		case STATE_ATTACK_END:
			// Resetting checkNpcTime after an attack ends restarts the base class's wait before
			// the next search.
			checkNpcTime = 0;
			break;
		}
	}

	/// <summary>
	/// Plays the shot sound, picks an attack or defense value from the switch, shows the matching
	/// particle, and passes both values to the target hero's setBuff.
	/// </summary>
	public override void fireBullet ()
	{
		Util.print (className, "fireBullet::::");
		soundManager.playEffect (SoundManager.EF_51);
		if (indexTargetHero >= 0) {						
			float attackValue = 0;
			float defenseValue = 0;
			int randomValue=UnityEngine.Random.Range (0, 100);
			switch (indexTargetHero) {
			case GameDataManager.HERO_ABU:
				attackValue = attackPower;
				break;
			case GameDataManager.HERO_EL:
				break;
			case GameDataManager.HERO_KOKOMY:
				attackValue = attackPower;
				break;
			case GameDataManager.HERO_PILO:
				defenseValue = defensePower;
				break;
			case GameDataManager.HERO_PIPI1:
				defenseValue = defensePower;
				break;
			case GameDataManager.HERO_PUTTY:
				attackValue = attackPower;
				break;
			case GameDataManager.HERO_TOTO:
				attackValue = attackPower;
				break;
			// randomValue lies in 0..99, so values 0..70 (71 of 100) give an attack buff and
			// 71..99 give a defense buff.
			case GameDataManager.HERO_TS:
				if(randomValue<=70)
					attackValue = attackPower;
				else
					defenseValue = defensePower;
				break;
			}
			// A particle is shown only when one of the values is positive; the attack particle
			// takes priority.
			if(attackValue>0){
				particleManager.createParticle (GameDataManager.PARTICLE_EL_SHOT_AP, buffPositObj,indexGrowUp);
			}
			else if(defenseValue>0){
				particleManager.createParticle (GameDataManager.PARTICLE_EL_SHOT_DP, buffPositObj,indexGrowUp);
			}
			heroList[indexTargetHero].setBuff(attackValue,defenseValue);
		}
	}
	
}
