using UnityEngine;
using System.Collections;

/// <summary>
/// 캐릭터:토미와 간단한 특징
/// </summary>
public class CharTSController : CharHeroController {
	private const string className="CharTSController";

	public const int STATE_HERO_NORMAL = STATE_IDLE;
	public const int STATE_HERO_MOVE = STATE_MOVE_LEFT;
	public const int STATE_HERO_ATTACK = STATE_ATTACK_START;
	public const int STATE_HERO_DIE = STATE_DIE_START;
	public const int STATE_HERO_HURT = STATE_DIE_END;
	public const int STATE_HERO_MOVE_STUMBLE = STATE_STRUMBLUE;
	public const int STATE_ANIOBJ_STOP = ROTATE_IDLE;
	public const int STATE_ANIOBJ_RIGHT = ROTATE_MOVE_RIGHT;
	public const int STATE_ANIOBJ_LEFT = ROTATE_MOVE_LEFT;
	public const int STATE_ANIOBJ_ATTACK = ROTATE_ATTACK_RIGHT;
	public const int STATE_ANI_MOVE_CANNON = ANI_WALK;
	
	//발사 타임 체크변수
	private float pressFireTimeDuration;
	//영웅체력
	private BattleBoardController battleBoardController;
	
	//토미 아이디
	protected int tommyID;

	//토미종류에 따라 재생하는 효과음
	int [] attackSoundID = new int [6]{21,22,23,24,21,27};//21번은 중복, 로봇인데 사령관은 27
	private Transform transNeck;
	private Transform transHead;
	private Transform transHand; 
	private Transform transEye; 
	
	//공격의 근원지 확대,기본포션정 + 시작 에니메이션
	public HeroAttackStart heroAttackStart;
	
	//발사체 확인 시간
	private float checkMoveTime;
	private const float checkMoveTimeMax=10;
	//영웅오브젝트 체크 포지션
	private float movePositX;
	//진행돌격 비행기 오브젝트
	private GameObject letsgoObj;
	//진행돌격 비행기 자동생성 범위
	private const float letsgoLimitedX=6.232813f;

	/// <summary>
	/// Gets or sets the TommyID type ID.
	/// </summary>
	/// <value>
	/// The TommyID type ID.
	/// </value>
	public int TommyID {
		get{return tommyID;}
		set{tommyID = value;}
	}

	/// <summary>
	/// fire시간 설정 fire하는 종류 설정
	/// </summary>
	/// <value>The press fire time duration.</value>
	public float PressFireTimeDuration {
		get{return pressFireTimeDuration;}
		set{pressFireTimeDuration = value;}
	}

	//토미 프레임 위치가 틀려서 조금씩 올림
	Vector3 addTommy=new Vector3(0,0.03f,0);

	// Use this for initialization
	void Awake(){
		heroID=GameDataManager.HERO_TS;
		tommyID = GameDataManager.getTommySelect();
		// TOMMY_PREFEB_NAME is indexed by tommyID. A missing resource makes Resources.Load return
		// null, and Instantiate then fails.
		GameObject preObj=(GameObject)Resources.Load(GameDataManager.TOMMY_PREFEB_NAME[tommyID]);
		aniObj = (GameObject)Instantiate(preObj,transform.position,preObj.transform.rotation);

		//토미 프레임 위치가 틀려서 조금씩 올림
		if(tommyID==2) aniObj.transform.position+=addTommy;
		//캐릭터오브젝트 하고 에니메이션오브젝트 분리후에 부모관계 설정
		aniObj.transform.parent=transform;//기본데시보드화하고 에니메이션 하고만 부모관계설정 다른 시스템은 어빌리티배저

		// charInfo is taken from the tommy data, so range and speed follow the selected tommy.
		charInfo = GameDataManager.getTommyInfo(tommyID);

		// The prefab must have a child named "leftposit". Otherwise FindChild gives null and
		// .gameObject throws.
		leftObj = transform.FindChild("leftposit").gameObject;
	}
	void Start () {
		letsgoObj=GameObject.Find("letsgoPosit");
		battleBoardController=GameObject.Find("battleboard").GetComponent<BattleBoardController>();

		// The bone lookups need aniObj, which Awake creates, so they run here and only once.
		if(transHead==null){getBodyTrans();}
		
		//공격근원지 체크
		if(tommyID==5){
			//사령관공격 확대
			heroAttackStart=GameObject.Find("particle_hero_attack_start").GetComponent<HeroAttackStart>();
		}else if(tommyID==3){//좀비
		}

		StartHero();
		// StartHero runs before the first setState so the base setup exists when the state
		// changes.
		setState(STATE_HERO_NORMAL);

		//발사체 확인 초기화.
		checkMoveTime = 0;
		//체크 위치초기화 
		movePositX = trans.position.x;
	}

	/// <summary>
	/// 에니메이션 위치 설정
	/// </summary>
	public void getBodyTrans(){
		//Bone_neck
		transNeck = aniObj.transform.FindChild("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck");
		transHead= aniObj.transform.FindChild("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 Head/Bip001 HeadNub");
		transHand= aniObj.transform.FindChild("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Bip001 L Hand");
		transEye= aniObj.transform.FindChild("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 Head/Bone001");
	}
	
	void Update () {
	
	}

	/// <summary>
	/// Raises the late update event.
	/// </summary>
	void LateUpdate () {
		// Nothing below runs outside the single-game ready state, including the idle timer.
		if(gameController.getState()!=GameController.STATUE_GAME_SINGLE_READY) return;

		//스톱 지속시간체크&진행돌격 생성기능
		if(trans.position.x<=letsgoLimitedX)//표시되었으면 생성하지 않기.
		{
			// Every 10 seconds the x position is compared with the last sample. Exact float
			// equality means any movement at all prevents the plane.
			if(checkMoveTime>=checkMoveTimeMax){
				checkMoveTime=0;
				//10초동안 이동하지 않으면 비행기 생성
				if(trans.position.x==movePositX){particleManager.createParticle(GameDataManager.PARTICLE_LETGSGO,letsgoObj);}
				// The sample is renewed after every check, so standing still spawns one plane per
				// 10 s.
				movePositX = trans.position.x;
			}else{
				checkMoveTime+=Time.deltaTime;
			}
		}

		//몬스터들이 중지시키는 movestop 체크하기
		checkAll();
		//에니메이션 회전
		switch(state){
		case STATE_HERO_NORMAL:
			rotateAniObj(STATE_ANIOBJ_RIGHT);
			break;
		case STATE_HERO_ATTACK:
			rotateAniObj(STATE_ANIOBJ_ATTACK);
			break;
		case STATE_HERO_MOVE:
			rotateAniObj(STATE_ANIOBJ_LEFT);
			break;
		case STATE_HERO_HURT:
			rotateAniObj(STATE_ANIOBJ_STOP);
			break;
		case STATE_HERO_DIE:
			rotateAniObj(STATE_ANIOBJ_STOP);
			break;
		case STATE_HERO_MOVE_STUMBLE:
			updateMoveStumble();
			break;
		}
	}

	/// <summary>
	/// Updates the move stumble.
	/// </summary>
	public override void updateMoveStumble(){
		// Pushes the whole heroController transform back by half of MoveSpeed per second.
		heroController.transform.position-=(charinfo.MoveSpeed*Time.deltaTime/2);
	}

	/// <summary>
	/// Sets the state.
	/// </summary>
	/// <param name="indexState">전이.</param>
	public override void setState(int indexState)
	{
		// The base transition runs first. The game ends only after state has become
		// STATE_HERO_DIE.
		base.setState(indexState);
		Util.print(className,"state:::"+state);
		if(state==STATE_HERO_DIE){//사망
			gameController.setState(GameController.STATUE_GAME_ENDING);
		}
	}
	
	/// <summary>
	/// Refreshs the hp bar.
	/// </summary>
	public override void refreshHpBar(){
		// The base bar is updated first, then the battle board gets the hp ratio.
		base.refreshHpBar();
		//메인보드 체력
		battleBoardController.refreshTommyHp(hp/hpMax);
	}
	
	/// <summary>
	/// Sets the state ani.
	/// </summary>
	/// <param name="indexStateAni">State animation.</param>
	public override void setStateAni(int indexStateAni ,float playTime=1.0f) {
		Util.print(className,"setStateAni:indexStateAni:"+indexStateAni+":heroID:"+heroID);
		stateAni = indexStateAni;
		// The speed is set on the clip for stateAni before any branch, so aniList must hold an
		// entry for every index used.
		aniObj.animation [aniList [stateAni]].speed = playTime;
		
		switch (stateAni) {
		case 0://대기
			aniObj.animation.wrapMode = WrapMode.Loop;
			aniObj.animation.CrossFade (aniList[stateAni]);
			break;
		case 1:	// 사령관 이동
			aniObj.animation.wrapMode = WrapMode.Loop;
			aniObj.animation.CrossFade (aniList[stateAni]);
			break;
		case 2:
			if(tommyID==4){//로봇
				aniObj.animation.wrapMode = WrapMode.Loop;
			}else if(tommyID==1){//기사
				aniObj.animation.wrapMode = WrapMode.Loop;
			}else{//사람
				aniObj.animation.wrapMode = WrapMode.Loop;
			}
			// Index 2 is the attack clip. It crossfades in 0.1 s for every tommy.
			aniObj.animation.CrossFade(aniList[stateAni],0.1f);
			//공격의 근원지 확대
			if(tommyID==5){//사령관 확대
				if(heroAttackStart!=null)heroAttackStart.enableParticle();

			}else if(tommyID==3){//좀비//좀비 파편
				// Needs transEye, so getBodyTrans must have found Bone001 on this model.
				particleManager.createParticle(GameDataManager.PARTICLE_SHARD,transEye.gameObject);
			}else if(tommyID==2){//레인저

			}
			break;
		case ANI_FALLDOWN:	// 사망
			// Stop before the crossfade, so the one-shot clip does not blend with a running loop.
			aniObj.animation.Stop();//turret_gun 이 흔들림을 방지하기 위함
			aniObj.animation.wrapMode = WrapMode.Once;//end 한번만 하기 위함
			aniObj.animation.CrossFade (aniList[stateAni]);
			// completeAni is handed the clip length as its delay, taken from the clip just
			// started.
			StartCoroutine(completeAni(state,aniObj.animation[aniList[stateAni]].length));
			break;
		case ANI_JUMP:	// 승리
			soundManager.playEffect(GameDataManager.EFFECT_ID_ADVANCE_VICTORY);
			aniObj.animation.Stop();//turret_gun 이 흔들림을 방지하기 위함
			aniObj.animation.wrapMode = WrapMode.Once;//end 한번만 하기 위함
			aniObj.animation.CrossFade (aniList[stateAni]);
			// Victory adds 0.5 s to the clip length before completeAni is reached.
			StartCoroutine(completeAni(state,aniObj.animation[aniList[stateAni]].length+0.5f));//성공 에니메이션은 0.5초동안만 보여준다.
			break;
		}
	}
	
	/*char가 공격시작해서는 안될때 노티가 왔을때 실행하여 공격 에니메이션 정지
	*/
	/// <summary>
	/// Attacks the animatin restart.
	/// </summary>
	public override void attackAniRestart(){
		Util.print(className,"attackAniRestart");
		//공격 취소
		if(tommyID==5){//사령관 확대 초기화
			if(heroAttackStart!=null)heroAttackStart.disableParticle();
		}
		attackAniPauseFlag = false;
		//속도 되돌리기
		aniObj.animation[aniList[2]].speed = 1f;
	}
	
	/// 타겟 인식하기.
	/// <summary>
	/// Checks the npc tommy.
	/// </summary>
	public void checkNpcTommy(){
		// Searches from 0.2 left of the hero within AttackRange. The zombie tommy (3) uses its own
		// lookup. A dead target counts as none.
		GameObject targetObj=null;
		if(tommyID==3){
			targetObj = enemyManager.getTargetNpcZombie (trans.position.x-0.2f, charInfo.AttackRange);
		}else{
			targetObj = enemyManager.getTargetNpc (trans.position.x-0.2f, charInfo.AttackRange);
		}
		if(targetObj!=null){
			Util.print(className,"targetNpcObj:::exist:");
			CharNpcController charCon = targetObj.GetComponent<CharNpcController>();
			if(charCon.getState()!=GameDataManager.STATE_NPC_DIE){
				targetNpcObj= targetObj;
				targetNpcController = charCon;
			}else{
				targetNpcObj=null;
				targetNpcController = null;
			}
		}else{
			Util.print(className,"targetNpcObj:::null:");
			targetNpcObj=null;
			targetNpcController = null;
		}
		// Enters the attack state even when no target was found.
		setState(STATE_HERO_ATTACK);
	}

	/// <summary>
	/// Checks the find npc tommy.
	/// </summary>
	/// <returns><c>true</c>, if find npc tommy was checked, <c>false</c> otherwise.</returns>
	public bool checkFindNpcTommy(){
		// Unlike checkNpcTommy, this does not look at the target's die state. Any object found
		// counts.
		bool avail=false;
		GameObject targetObj=null;
		if(tommyID==3){
			targetObj = enemyManager.getTargetNpcZombie (trans.position.x-0.2f, charInfo.AttackRange);
		}else{
			targetObj = enemyManager.getTargetNpc (trans.position.x-0.2f, charInfo.AttackRange);
		}
		if(targetObj!=null){
			avail=true;
		}
		return avail;
	}

	/// <summary>
	/// Same target search as checkNpcTommy, without changing state.
	/// </summary>
	public void checkNpcTommyForFire(){
		GameObject targetObj=null;
		if(tommyID==3){
			targetObj = enemyManager.getTargetNpcZombie (trans.position.x-0.2f, charInfo.AttackRange);
		}else{
			targetObj = enemyManager.getTargetNpc (trans.position.x-0.2f, charInfo.AttackRange);
		}
		if(targetObj!=null){
			Util.print(className,"targetNpcObj:::exist:");
			CharNpcController charCon = targetObj.GetComponent<CharNpcController>();
			if(charCon.getState()!=GameDataManager.STATE_NPC_DIE){
				targetNpcObj= targetObj;
				targetNpcController = charCon;
			}else{
				targetNpcObj=null;
				targetNpcController = null;
			}
		}else{
			Util.print(className,"targetNpcObj:::null:");
			targetNpcObj=null;
			targetNpcController = null;
		}
	}

	/// <summary>
	/// Fires the bullet.
	/// </summary>
	public override void fireBullet(){
		Util.print(className,"fireBullet::::");
		// The target is looked up again for every shot.
		checkNpcTommyForFire();
		if(tommyID==5){//영웅
			// attackSoundID[5] is 27. The array has six entries, so tommyID must stay within 0–5.
			soundManager.playEffectForPlay(attackSoundID[tommyID],false);
			// The hold time picks the bullet: up to 0.5 s gives 9, up to 1.0 s gives 8, longer
			// gives 7. For example, 0.7 s fires bullet 8.
			if(pressFireTimeDuration<=0.5f){
				if(buffFlag){
					bulletManager.createBulletHero(9,0,levelInfo.Level,attackPower+buffAttackValue,transHead.position + new Vector3(0.05f,-0.1f,-0.15f),targetNpcObj);
				}else{
					bulletManager.createBulletHero(9,0,levelInfo.Level,attackPower,transHead.position + new Vector3(0.05f,-0.1f,-0.15f),targetNpcObj);
				}
			}else if(pressFireTimeDuration<=1.0f){
				if(buffFlag){
					bulletManager.createBulletHero(8,0,levelInfo.Level,attackPower+buffAttackValue,transHead.position + new Vector3(0.05f,-0.1f,-0.15f),targetNpcObj);
				}else{
					bulletManager.createBulletHero(8,0,levelInfo.Level,attackPower,transHead.position + new Vector3(0.05f,-0.1f,-0.15f),targetNpcObj);
				}
			}else{
				if(buffFlag){
					bulletManager.createBulletHero(7,0,levelInfo.Level,attackPower+buffAttackValue,transHead.position + new Vector3(0.05f,-0.1f,-0.15f),targetNpcObj);
				}else{
					bulletManager.createBulletHero(7,0,levelInfo.Level,attackPower,transHead.position + new Vector3(0.05f,-0.1f,-0.15f),targetNpcObj);
				}
			}
			//공격 에니메이션을 잠시 멈춤
			aniObj.animation[aniList[2]].speed=0f;
			// The attack clip stays frozen for 0.3 s, then stopHeroAttackMotion sets its speed
			// back to 1.
			StartCoroutine(stopHeroAttackMotion());
		}else{//캐릭터같은경우
			// Other tommies keep bullet 0 fired from the body position plus (0.1, 0.15, 0).
			int missleID=0;
			Vector3 posit=trans.position;
			Vector3 addPosit=new Vector3(0.1f,0.15f,0);
			// Tommy 4 fires from the hand and plays no attack sound here.
			if(tommyID==4){
				missleID=10;
				posit=transHand.position;
				addPosit=new Vector3(-0.1f,0f,0);
				fireBulletTommy(missleID,posit+addPosit);
			}else if(tommyID==3){
				soundManager.playEffect(attackSoundID[tommyID]);
				missleID=11;
				posit=transHead.position;
				addPosit=new Vector3(0.12f,-0.2f,-0.15f);
				fireBulletTommy(missleID,posit+addPosit);
			}else if(tommyID==1){
				soundManager.playEffect(attackSoundID[tommyID]);
				missleID=12;
				posit=transHand.position;
				addPosit=new Vector3(-0.1f,0.1f,0);
				fireBulletTommy(missleID,posit+addPosit);
			}else if(tommyID==2){
				soundManager.playEffect(attackSoundID[tommyID]);
				missleID=13;
				posit=transHead.position;
				addPosit=new Vector3(0.25f,-0.2f,-0.15f);
				fireBulletTommy(missleID,posit+addPosit);
			}else{
				soundManager.playEffect(attackSoundID[tommyID]);
				fireBulletTommy(missleID,posit+addPosit);
			}
			// The target is dropped after each shot so the next shot searches again. Tommy 5 keeps
			// its target.
			targetNpcObj=null;
			targetNpcController = null;
		}
	}
	
	/// <summary>
	/// Gets the magnet posit.
	/// </summary>
	/// <returns>The magnet posit.</returns>
	public Vector3 getMagnetPosit(){
		return trans.position;
	}
	
	/// <summary>
	/// Fires the bullet complet.
	/// </summary>
	public override void fireBulletComplet(){
		Util.print(className,"TS:fireBulletComplet::TS");
	}

	/// <summary>
	/// Stops the hero attack motion.
	/// </summary>
	/// <returns>The hero attack motion.</returns>
	protected IEnumerator stopHeroAttackMotion(){
		yield return new WaitForSeconds (0.3f);
		aniObj.animation[aniList[2]].speed=1f;
	}

	/// <summary>
	/// Fires the bullet tommy.
	/// </summary>
	/// <param name="bulletid">Bulletid.</param>
	/// <param name="bulletPosit">Bullet posit.</param>
	public void fireBulletTommy(int bulletid, Vector3 bulletPosit){
		// Without a target that can be attacked, the bullet is still created, with a null target.
		if(targetNpcController!=null && targetNpcController.attackAvailable()){
			if(buffFlag){
				bulletManager.createBulletHero(bulletid,0,levelInfo.Level,attackPower+buffAttackValue,bulletPosit,targetNpcController.Front);
			}else{
				bulletManager.createBulletHero(bulletid,0,levelInfo.Level,attackPower,bulletPosit,targetNpcController.Front);
			}
		}else{
			if(buffFlag){
				bulletManager.createBulletHero(bulletid,0,levelInfo.Level,attackPower+buffAttackValue,bulletPosit,null);
			}else{
				bulletManager.createBulletHero(bulletid,0,levelInfo.Level,attackPower,bulletPosit,null);
			}
		}
	}
	
	/// <summary>
	/// Moves the step left.
	/// </summary>
	public override void moveStepLeft(){
		//로봇
		if(tommyID==4){
			// Left steps play a sound only for tommies 4 and 2. Right steps play 60 for every
			// tommy.
			soundManager.playEffect(59);
		//레인저
		}else if(tommyID==2){
			soundManager.playEffect(61);
		}
	}

	/// <summary>
	/// Moves the step right.
	/// </summary>
	public override void moveStepRight(){
		soundManager.playEffect(60);
	}
	
	/// <summary>
	/// Checks the availe move.
	/// </summary>
	/// <returns><c>true</c>, if availe move was checked, <c>false</c> otherwise.</returns>
	public bool checkAvaileMove(){
		bool flag = true;
		// Movement is refused while stumbling or while the STATE_ANI_MOVE_CANNON animation is set.
		if(state == STATE_HERO_MOVE_STUMBLE || stateAni == STATE_ANI_MOVE_CANNON){//사령관에서 기절과 넉백이면 무브 금지.
			flag = false;
		}
		return flag;
	}
	
	
}
