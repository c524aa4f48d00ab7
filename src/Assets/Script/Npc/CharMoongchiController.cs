/*
 * Controls the moongchi enemy, which locks onto one hero and attacks by spinning in place and then
 * bursting. Its own LateUpdate drives the states: idle walks left and searches, attacking counts
 * up to two seconds before switching to dying and damaging heroes around it, and hurt runs
 * knockback. checkHero picks a target on one call and reports true only on later calls, once that
 * target is close enough. The target persists until enableNpc resets it.
 */
using UnityEngine;

public class CharMoongchiController : CharNpcController {
	
	private const string className = "CharMoongchiController";
	
	/// <summary>
	/// Seconds the attack animation loops before the burst.
	/// </summary>
	private const float	attackActionTimeMax = 2f;
	
	public tk2dSpriteAnimator		effectAni;
	public GameObject		bulletPositObj;
	
	private Vector3 attackRotate = new Vector3(0, 360, 0);
	
	/// <summary>
	/// Burst window in world x, from 0.5 left of the moongchi to 0.1 right of it.
	/// </summary>
	private float attackAreaFront = 0.5f;
	private float attackAreaBack = 0.1f;
	
	private float attackActionTime;
	
	
	private Vector3 hurtStartPosit;
	
	public GameObject[] frontSizePosit;
	
	public override int TypeID {
		get {
			return typeID;
		}
		set {
			base.TypeID = value;
			
			// 프론트 사이즈 바꾸기
			front.transform.position = frontSizePosit[typeID - 1].transform.position;
		}
	}
	
	
	// Use this for initialization
	void Awake () {
	
		InitNpc();
		
		npcID = GameDataManager.NPC_MOONGCHI;
		charInfo = GameDataManager.getNpcInfo(GameDataManager.NPC_MOONGCHI);
	}
	
	void Start () {
	
		StartHero();
		setState(STATE_NPC_IDLE);
	}
	
	public override void enableNpc()
	{
		// checkHero treats -1 as no target, so a lock from an earlier activation is cleared before
		// reuse.
		targetHero = -1;
		
		// The effect animation plays while enabled and is stopped again in disableNpc.
		effectAni.Play();
		
		base.enableNpc();
		setState(STATE_NPC_IDLE);
	}
	
	public override void disableNpc()
	{
		effectAni.Stop();
		base.disableNpc();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void LateUpdate() 
	{
		
		// checkAll runs every frame before the per-state step.
		checkAll();
		
		switch(state)
		{
			case (STATE_NPC_IDLE):
				updateMoveLeft();
				break;
			
			case (STATE_NPC_ATTACKING):
				// At 60 fps, with frames of about 0.0167 s, the burst comes after roughly 120
				// attacking frames; the state is already dying when setDamage checks the heroes.
				if(attackActionTime >= attackActionTimeMax)
				{
					setState(STATE_NPC_DYING);
					setDamage();
				}
				else
				{
					attackActionTime += Time.deltaTime;
				}
				break;
			
			case (STATE_NPC_HURT):
				updateMoveHurt();
				break;
			
			case (STATE_NPC_DYING):
				break;
			
		}
	}
	
	/// <summary>
	/// Knockback pushes the moongchi toward +x by hurtSpeed * deltaTime per frame until
	/// hurtDistanceMax in total; an attack in progress ends the knockback at once.
	/// </summary>
	public override void checkHurt()
	{
		if(stateHurt == NpcController.STATE_HURT_MOVING)
		{
			if(state == STATE_NPC_ATTACKING)
			{
				setStateHurt(NpcController.STATE_HURT_END);
				return;
			}
			
			hurtDistanceCurrent = hurtSpeed * Time.deltaTime;
			
			// 지금 움직일 넘도 크고,
			// 지금 움직인걸 합친 것도 맥스값보다 크다면,
			// 전체맥스값을 넘으면
			if(hurtDistanceCurrent.x >= hurtDistanceMax)
			{
				// A single step at or above the maximum moves by the full hurtDistanceMax,
				// regardless of how far it has already moved.
				trans.position += new Vector3(hurtDistanceMax, 0, 0);
				
				setStateHurt(NpcController.STATE_HURT_END);
			}
			else if(hurtDistance + hurtDistanceCurrent.x >= hurtDistanceMax)
			{
				// Otherwise the step is trimmed to what remains: max 1, moved 0.8 and step 0.3
				// give a move of 0.2 and end the knockback.
				trans.position += new Vector3(hurtDistanceMax - hurtDistance, 0, 0);
				
				setStateHurt(NpcController.STATE_HURT_END);
			}
			else
			{
				trans.position += hurtDistanceCurrent;
				hurtDistance += hurtDistanceCurrent.x;
				
				if(hurtDistance >= hurtDistanceMax)
				{
					setStateHurt(NpcController.STATE_HURT_END);
				}		
			}
		}
	}
	
	/// <summary>
	/// Same walk as the base loop, except that finding a target with attackFlag set plays sound 34
	/// and starts the spin; until checkHero returns true the moongchi keeps walking.
	/// </summary>
	public override void updateMoveLeft()
	{
		if(findHeroFlag)
		{
			findHeroFlag = false;
			if(checkHero())
			{
				if(attackFlag)
				{
					soundManager.playEffect(34);
					setState(STATE_NPC_ATTACKING);
				}
					
				return;
			}
		}
		
		if(trans.position.x < limitedPosit.x)
		{
			trans.position = limitedPosit;
			enemyManager.deleteNpc(lineID, trans);
		}
		else if(trans.position.x > limitedPosit.x && movePauseFlag == false)
		{
			
			if(hurtBottomFlag)
			{
				trans.position -= charInfo.MoveSpeed * Time.deltaTime * 0.75f;
			}
			else
			{
				trans.position -= charInfo.MoveSpeed * Time.deltaTime;
			}
		}
	}
	
	/// <summary>
	/// Without a target the call only chooses one, HERO_TREE if in reach or else a random
	/// attackable hero other than index 8, and returns false. With a target it returns true while
	/// that hero's x is at least own x minus AttackRange: at x 10 with range 2, once hero x reaches
	/// 8, and heroes to the right also pass.
	/// </summary>
	public override bool checkHero()
	{
		bool boolResult = false;
		
		// 결사적 1:1
		if(targetHero == -1)
		{
			bool anyenemyFlag = false;
		
			float tempRange = charinfo.AttackRange;
			float myPosX = trans.position.x;
			float distX = 0;
			
			for(int i = 0; i < heroList.Length; i++)
			{
				distX = myPosX - heroList[i].transform.position.x;
				if(heroList[i].attackAvailable() && distX > 0 )
				{
					if(distX <= tempRange)
					{
						anyenemyFlag = true;
						break;
					}
				}
			}
			
			if(anyenemyFlag)
			{
			
				distX = myPosX - heroList[GameDataManager.HERO_TREE].transform.position.x;
				if(heroList[GameDataManager.HERO_TREE].attackAvailable() && distX > 0 && distX <= tempRange)
				{
					if(distX <= tempRange)
					{
						targetHero = 8;
					}
				}
				else
				{
					int ran = UnityEngine.Random.Range(0, heroList.Length);
					for(int i = 0; i < heroList.Length; i++)
					{
						if(heroList[(i + ran) % heroList.Length].attackAvailable() && (i + ran) % heroList.Length != 8)
						{
							targetHero = (i + ran) % heroList.Length;
							break;
						}
					}
				}
			}
		}
		else
		{
			// 기존 타겟
			if(heroList[targetHero].Trans.position.x >= trans.position.x - charinfo.AttackRange)
			{
				boolResult = true;
			}
		}
		
		return boolResult;
	}
	 
	/// <summary>
	/// Hurts every non-null hero whose x lies in the burst window, which at x 10 is 9.5 to 10.1.
	/// The sound and splash particle play once whenever the list is non-empty, even if no hero was
	/// hit.
	/// </summary>
	public void setDamage()
	{
		if(heroList != null && heroList.Length > 0)
		{
			CharHeroController heroController;
			
			for(int i = 0; i < heroList.Length; i++)
			{
				heroController = heroList[i];
				
				if(heroController != null)
				{
					if(heroController.Trans.position.x >= trans.position.x - attackAreaFront)
					{			
						
						if(heroController.Trans.position.x <= trans.position.x + attackAreaBack)
						{
							heroController.setHurt(levelInfo.Level, 
												   attackPower);
						}
					}
				}
			}
			
			soundManager.playEffect( 38);
			particleManager.createParticle(ParticleController.PARTICLE_MOONGCHI_SPLASH, bulletPositObj, typeID);
		}
	}
	
	public override void setState(int indexState)
	{
		state = indexState;
		
		switch(state)
		{
			case (STATE_NPC_IDLE):
				attackFlag = false;
				attackTime = 0f;
				
				// IDLE 스테이터스 엥글!
				aniObj.transform.eulerAngles = new Vector3(0, 270, 0);
					
				setStateAni(ANI_IDLE);
				break;
			
			case (STATE_NPC_ATTACKING):
				// 어택 스테이터스 엥글!
				aniObj.transform.eulerAngles = new Vector3(0, 180, 0);
					
				// Starting an attack faces the model at yaw 180 and restarts the burst timer.
				attackActionTime = 0f;
				setStateAni(ANI_ATTACK);
				break;
			
			case (STATE_NPC_HURT):
				hurtMoveTime = 0;
				hurtMoveFlag = true;
				setStateAni(ANI_HURT);
				
				break;
			
			case (STATE_NPC_DYING):
				setHurtPoison(false);
				setHurtBottom(false, null);
				
				setStateAni(ANI_HURT);
				
				break;
		}
	}
	
	public override void setStateAni(int indexStateAni, float playTime = 1)
	{
		if(gameObject.active == false) return;
		
		stateAni = indexStateAni;
		aniObj.animation[aniList[stateAni]].speed = playTime;
		
		switch(stateAni)
		{
			case (ANI_IDLE):
				aniObj.animation.wrapMode = WrapMode.Loop;
				aniObj.animation.CrossFade(aniList[stateAni]);
				break;
			
			case (ANI_ATTACK):
				// Loops instead of running once, because the attack's end comes from the
				// attackActionTime timer in LateUpdate rather than from a completeAni call.
				aniObj.animation.wrapMode = WrapMode.Loop;
				aniObj.animation.CrossFade(aniList[stateAni]);
				break;
			
			case (ANI_HURT):
				aniObj.animation.wrapMode = WrapMode.Once;
				aniObj.animation.CrossFade(aniList[stateAni]);
				
				StartCoroutine(completeAni(state, aniObj.animation[aniList[stateAni]].length));
				break;
		}
	}
}
