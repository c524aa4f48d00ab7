/*
 * Drives the hero whose ID is HERO_PIPI1, a healer. It picks the wounded hero with the lowest HP,
 * flies to that hero, and heals it. Start loads the shared hero list. Each LateUpdate runs the
 * movement states and pulls Pipi's height toward its own slot, or runs the ATTACK approach toward
 * the target's TopObj. checkNpc chooses the target and setState turns Pipi to face it. fireBullet
 * heals the hero at indexTargetHero.
 */
using UnityEngine;

public class CharPipi1Controller : CharHeroController
{	
	private const string className = "CharPipi1Controller";
    
	/// <summary>
	/// Vertical speed, in units per second, of the climb or drop back to Pipi's slot height in
	/// checkUpDown.
	/// </summary>
	private Vector3 updownSpeed=new Vector3(0,0.5f,0);
	
	private CharHeroController[] heroList=null;

	private int indexTargetHero=0;

	private GameObject probCapObj = null;
	
	public GameObject probCapPosit = null;

	private Vector3 moveDistance = Vector3.zero;
	
	private Vector3 currentTargetPosit = Vector3.zero;

	private const float attackCheckTimeMax=0.1f;
	
	private float attackCheckTime=0;

	private void Awake ()
	{
		heroID = GameDataManager.HERO_PIPI1;
		heroLevelID = GameDataManager.getFriendID (heroID, GameDataManager.getHeroLevel (heroID));
		GameObject probPrefab = null;
		switch (heroLevelID) {
		case 4:
			probPrefab = (GameObject)Resources.Load ("probs/pipi_cap_02");
			break;
		case 5:
			probPrefab = (GameObject)Resources.Load ("probs/pipi_cap_03");
			break;
		}
		if (heroLevelID != 3) {
			probCapObj = (GameObject)Instantiate (probPrefab, this.gameObject.transform.position, probPrefab.transform.rotation);
			probCapObj.transform.parent=probCapPosit.transform;
		}
	}
	
	private void Start ()
	{
		this.charfriendInfo = GameDataManager.getFriendInfo (GameDataManager.getFriendID (heroID, GameDataManager.getHeroLevel (heroID)));
		StartHero ();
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
			checkUpDown();
			break;
		case STATE_MOVE_LEFT:
            this.updateMoveLeft();
			checkUpDown();
			break;
		case STATE_MOVE_RIGHT:
            this.updateMoveRight();
			checkUpDown();
			break;
        case STATE_MOVE_LEFT_FAST:
            this.updateMoveLeftFast();
			checkUpDown();
            break;
        case STATE_MOVE_RIGHT_FAST:
            this.updateMoveRightFast();
			checkUpDown();
            break;
        case STATE_ATTACK:
			if(indexTargetHero>=0){
				// The target hero is rechecked every 0.1 s; if it can no longer be approached,
				// Pipi goes idle and skips this frame's movement.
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
                // Unlike a ground hero, Pipi follows both the x and y of the target's TopObj, so
                // it flies to the target's head.
                currentTargetPosit = new Vector3(heroList[indexTargetHero].TopObj.transform.position.x, heroList[indexTargetHero].TopObj.transform.position.y, trans.position.z);
				moveDistance=(currentTargetPosit-trans.position).normalized*charfriendInfo.MoveSpeed.x*Time.deltaTime;
				trans.position+=moveDistance;
				// On arrival Pipi snaps to 0.02 units left of the target point, then starts the
				// healing animation.
				if((currentTargetPosit-trans.position).magnitude<=0.02f){
					trans.position=currentTargetPosit+new Vector3(-0.02f,0,0);
					setState(STATE_ATTACK_ANI);
				}
			}
			break;
		case STATE_ATTACK_ANI:
			break;
		case STATE_READY_MOVE:
			updateReadyMove();
			break;
		}
	}
	
	/// <summary>
	/// Moves Pipi's y toward the height that heroController gives for this hero at updownSpeed.
	/// Pipi is clamped so it never overshoots: from y 1.00 toward 0.99 with a 0.05 s frame the step
	/// is 0.025, which gives 0.975, so y is set to 0.99.
	/// </summary>
	public void checkUpDown(){
		Vector3 heroPosit = heroController.getHeroPosit (this.heroID);
		if(trans.position.y>heroPosit.y){
			trans.position-=updownSpeed*Time.deltaTime;
			if(trans.position.y<heroPosit.y){
				trans.position=new Vector3(trans.position.x,heroPosit.y,trans.position.z);
			}
		}
		else if(trans.position.y<heroPosit.y){
			trans.position+=updownSpeed*Time.deltaTime;
			if(trans.position.y>heroPosit.y){
				trans.position=new Vector3(trans.position.x,heroPosit.y,trans.position.z);
			}
		}
	}

	/// <summary>
	/// Picks, among heroes that can be attacked, the one with the lowest HP. Only HP below 100
	/// counts, and on a tie the earlier index wins. Returns false and sets indexTargetHero to -1
	/// when no such hero exists.
	/// </summary>
	public override bool checkNpc ()
	{
		bool ret = false;
		if (this.charfriendInfo == null || !checkFlag) {
			return ret;
		}
		float minhp=100;
		int index = -1;
		if (heroList != null) {
			float hp=0;
			for(int i=0;i<heroList.Length;i++){
				if(heroList[i].attackAvailable()){
					hp=heroList[i].getHP();
					if(hp<minhp){
						minhp=hp;
						index=i;
					}
				}
			}
			if (index >= 0) {
				indexTargetHero=index;
				// For index 4 the approach is skipped and the healing animation starts where Pipi
				// is.
				if(indexTargetHero==4)
					setState (STATE_ATTACK_ANI);
				else
					setState (STATE_ATTACK);
				ret = true;
		    }
			else{
				indexTargetHero=index;
			}
		}
		return ret;
	}

	public override void setState (int indexState)
	{
		Util.print (className, "setState:PIPI:indexState::"+indexState);
		if (indexState == STATE_ATTACK_ANI) {
			state = indexState;
		} else {
			base.setState (indexState);
		}
		switch (state) {
		case STATE_ATTACK:
			if (heroList[indexTargetHero].TopObj.transform.position.x >= trans.position.x) {
				aniObj.transform.eulerAngles = new Vector3 (0, 90, 0);
			} else {
				aniObj.transform.eulerAngles = new Vector3 (0, 270, 0);
			}
			break;
		case STATE_ATTACK_ANI:
			aniObj.transform.eulerAngles = new Vector3 (0, 180, 0);
			setStateAni (ANI_ATTACK);
			break;
		case STATE_ATTACK_END:
			checkNpcTime = 0;
			break;
		}
	}

    /// <summary>
    /// Heals only while a target index is set; setHealingFromPipi on that hero receives
    /// attackerLevel and attackPower.
    /// </summary>
    public override void fireBullet()
    {
        Util.print(className, "fireBullet::::");
		if(indexTargetHero>=0){
			particleManager.createParticle (GameDataManager.PARTICLE_PIPI_HEALING,topObj,indexGrowUp);
			soundManager.playEffect (SoundManager.EF_52);
			heroList[indexTargetHero].setHealingFromPipi(attackerLevel,attackPower);
		}
    }
}
