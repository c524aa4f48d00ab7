/*
 * Runs the boss enemy. Awake binds it to the boss data entry, and Start idles it and sends its HP
 * ratio to the battle board. Each frame its leftward walk first ignores heroes for a fixed number
 * of seconds and only then stops for targets. An attack picks one of two animations at random;
 * when a one-shot animation ends, completeAni either returns to idle or, after death, drops the
 * reward, grants experience and clears the game. fireBullet sends one bullet per muzzle slot at up
 * to six heroes in a doubled range, while fireBullet2 knocks down nearby heroes on both sides and
 * fires one more bullet.
 */
using UnityEngine;
using System.Collections;

public class CharBossController : CharNpcController {
	
	private const string className = "CharBossController";
	
	public const int ATTACK_POSIT_CAN = 0;
	public const int ATTACK_POSIT_BOTTLE = 1;
	public const int ATTACK_POSIT_MOONGCHI = 2;
	public const int ATTACK_POSIT_APPLE = 3;
	public const int ATTACK_POSIT_HAMBUGER = 4;
	public const int ATTACK_POSIT_CHICKEN = 5;
	public const int ATTACK_POSIT_NUM = 6;
	public const int ANI_ATTACK2 = 3;
	
	/// <summary>
	/// Multiplier on charinfo.AttackRange for both boss attacks; with AttackRange 3 the reach is 3
	/// * 2 - 0.1 = 5.9 for fireBullet and 6 on either side for fireBullet2.
	/// </summary>
	private const float rangeAbility = 2f;
	
	/// <summary>
	/// Seconds spent in the opening walk phase before updateMoveLeft begins looking for heroes.
	/// </summary>
	private const float firstTimeMax = 5f;
	
	public GameObject     particle_coin;
	public GameObject[]   attackPositList;
	public GameObject	  attack2Posit;
	
	/// <summary>
	/// Bullet type per muzzle slot; index i pairs with attackPositList[i] and targetPositList[i] in
	/// fireBullet, so all three need at least six entries.
	/// </summary>
	private int[] bulletID = {5, 4, 6, 7, 8, 9};
	
	private BattleBoardController battleBoardController;
	
	/// <summary>
	/// Reused by makeTargetHero on every shot; a null slot means that muzzle fires without a
	/// target.
	/// </summary>
	private GameObject[]  targetPositList = new GameObject[6];
	
	private bool          isFirst = true;
	private float         firstTime;
	
	public override int TypeID {
		get {
			return typeID;
		}
		// Scales the model and HP from per-type tables indexed by typeID - 1, so typeID must start
		// at 1. The HP multiply works on levelInfo.Hp in place, so each assignment multiplies the
		// current value again; hp is then refilled to the new maximum and shown on the bar.
		set {
			typeID = value;
			
			// 하드 사이즈 작업
			aniObj.transform.localScale = baseScale * GameDataManager.NPC_SIZE[npcID][typeID - 1];
			
			// 하드 hp 작업
			levelInfo.Hp *= GameDataManager.NPC_SIZE_HP[npcID][typeID - 1];
			hpMax = levelInfo.Hp;
			hp = hpMax;
			
			Util.print(className, "TypeID:" + typeID + ":levelInfo.HP:" + levelInfo.Hp);
			
			refreshHpBar();
		}
	}

	// Use this for initialization
	void Awake () {
	
		// InitNpc runs before npcID and charInfo are assigned here, so whatever it does sees their
		// earlier values.
		InitNpc();
		
		npcID = GameDataManager.NPC_BOSS;
		charInfo = GameDataManager.getNpcInfo(GameDataManager.NPC_BOSS);
	}
	
	void Start () {
		
		StartHero();
		setState(STATE_NPC_IDLE);
		
		// Caches the battle board before refreshHpBar, which reports the HP ratio to it.
		getBattleBoardController();
		
		refreshHpBar();
		
	}
	
	/// <summary>
	/// Looks the board up by the scene object name "battleboard" only while no reference is cached,
	/// and switches it to the boss sprite on that lookup, so the sprite change happens once per
	/// cached reference.
	/// </summary>
	private void getBattleBoardController()
	{
		if(battleBoardController == null)
		{
		 	battleBoardController = GameObject.Find("battleboard").GetComponent<BattleBoardController>();
			battleBoardController.changeBossSprite();
		}
	}
	
	public override void enableNpc()
	{
		base.enableNpc();
		setState(STATE_NPC_IDLE);
	}
	
	public override void disableNpc()
	{
		base.disableNpc();
	}
	
	/// <summary>
	/// Builds the HP bar from the "hpbar_gate" resource, offset from the boss and parented to it so
	/// it follows; with visibleHpText two text meshes are added at the same spot, one for HP and
	/// one for the last hit's damage, starting at "0".
	/// </summary>
	public override void genHpbar()
	{
		GameObject hpbarObj = (GameObject)Resources.Load("hpbar_gate");
		hpbar = (GameObject)Instantiate(hpbarObj, this.transform.position + new Vector3(-1f, 0.8f, -0.3f), hpbarObj.transform.rotation);
		hpbar.transform.parent = this.transform;
		
		if(visibleHpText)
		{
			GameObject textObj = (GameObject)Resources.Load("text");
			hpText = ((GameObject)Instantiate(textObj, hpbar.transform.position + new Vector3(0, 0.1f, 0), textObj.transform.rotation)).GetComponent<tk2dTextMesh>();
			hpText.transform.parent = this.transform;
			
			damageText = ((GameObject)Instantiate(textObj, hpbar.transform.position + new Vector3(0, 0.1f, 0), textObj.transform.rotation)).GetComponent<tk2dTextMesh>();
			damageText.transform.parent = this.transform;
			damageText.text = "0";
			damageText.Commit();
		}
	}	
	
	// Update is called once per frame
	void Update () {
	}
	
	void LateUpdate() 
	{
		LateUpdateHero();
	}
	
	/// <summary>
	/// While isFirst holds, only time is counted and heroes are ignored; on the frame firstTime has
	/// reached 5 seconds the phase ends and the method returns without moving.
	/// </summary>
	public override void updateMoveLeft()
	{
		if(isFirst)
		{
			if(firstTime >= firstTimeMax){ isFirst = false; return; }
			firstTime += Time.deltaTime;
			
			// Passing limitedPosit snaps the boss onto it and hands it to enemyManager for
			// removal; a position exactly at limitedPosit.x takes neither branch and stays put.
			if(trans.position.x < limitedPosit.x)
			{
				trans.position = limitedPosit;
				enemyManager.deleteNpc(lineID, trans);
			}
			else if(trans.position.x > limitedPosit.x && movePauseFlag == false)
			{
				if(hurtBottomFlag)
				{
					// Slowed to three quarters of MoveSpeed while hurtBottomFlag is set; with
					// speed 2 and 0.02 s frames this moves 0.03 instead of 0.04.
					trans.position -= charInfo.MoveSpeed * Time.deltaTime * 0.75f;
				}
				else
				{
					trans.position -= charInfo.MoveSpeed * Time.deltaTime;
				}
			}
		}
		else
		{
			// findHeroFlag is consumed here, so a hero search happens only on frames where it was
			// raised; a found hero stops movement for that frame, and an attack starts only if
			// attackFlag also allows it.
			if(findHeroFlag)
			{
				findHeroFlag = false;
				if(checkHero())
				{
					if(attackFlag)
					{
						setState(STATE_NPC_ATTACKING);
					}			
					return;
				}
			}
			
			// checkHero leaves targetHero at -1 when nothing is in reach, so any held target keeps
			// the boss standing still.
			if(targetHero >= 0) return;
			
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
		
		
	}
	
	public override void setState(int indexState)
	{
		// Hurt requests are dropped before the state changes, so a hit never interrupts the boss's
		// current state or animation.
		if(indexState == STATE_NPC_HURT) return;
		
		state = indexState;
		
		
		switch(state)
		{
			case (STATE_NPC_IDLE):
				attackFlag = false;
				attackTime = 0f;
				setStateAni(ANI_IDLE);
				break;
			
			case (STATE_NPC_ATTACKING):
				// Range(0, 10) yields 0 to 9, so 0 to 6 pick the first attack (70 percent) and 7
				// to 9 the second (30 percent).
				int ran = UnityEngine.Random.Range(0, 10);
				if(ran < 7)
				{ 
					setStateAni(ANI_ATTACK); 
				}
				else
				{ 
					setStateAni(ANI_ATTACK2);
				}
				
				
				break;
			
			case (STATE_NPC_HURT):
				hurtMoveTime = 0;
				hurtMoveFlag = true;
				setStateAni(ANI_HURT);
				
				break;
			
			// Dying clears the poison and bottom effects and reuses the hurt animation, whose
			// completion in completeAni carries out the death.
			case (STATE_NPC_DYING):
				setHurtPoison(false);
				setHurtBottom(false, null);
				
				setStateAni(ANI_HURT);
				
				break;
		}
	}
	
	public override void setStateAni(int indexStateAni, float playTime = 1)
	{
		// Returning here for an inactive object also keeps StartCoroutine below from being called
		// on it.
		if(gameObject.active == false) return;
		
		stateAni = indexStateAni;
		// Speed is set on the clip before the crossfade, so playTime scales this play; the default
		// 1 is normal speed.
		aniObj.animation[aniList[stateAni]].speed = playTime;
		
		switch(stateAni)
		{
			case (ANI_IDLE):
				aniObj.animation.wrapMode = WrapMode.Loop;
				aniObj.animation.CrossFade(aniList[stateAni]);
				break;
			
			case (ANI_ATTACK):
				aniObj.animation.wrapMode = WrapMode.Once;
				aniObj.animation.CrossFade(aniList[stateAni]);
				
				// The current state and the clip length are captured now, so completeAni later
				// acts on the state that started this animation.
				StartCoroutine(completeAni(state, aniObj.animation[aniList[stateAni]].length));
				break;
			
			case (ANI_HURT):
				// The hurt clip serves both hurt and dying, so this sound plays on death too.
				soundManager.playEffect(58);
				
				aniObj.animation.wrapMode = WrapMode.Once;
				aniObj.animation.CrossFade(aniList[stateAni]);
				
				StartCoroutine(completeAni(state, aniObj.animation[aniList[stateAni]].length));
				break;
				
			case (ANI_ATTACK2):
				aniObj.animation.wrapMode = WrapMode.Once;
				aniObj.animation.CrossFade(aniList[stateAni]);
				
				StartCoroutine(completeAni(state, aniObj.animation[aniList[stateAni]].length));
				break;
		}
	}
	
	/// <summary>
	/// Waits the clip length, then finishes the state that started the animation.
	/// </summary>
	public override IEnumerator completeAni(int indexState, float aniTime)
	{
		yield return new WaitForSeconds(aniTime);
		
		switch(indexState)
		{
			case (STATE_NPC_ATTACKING):
				// Returns to idle only if nothing changed the state meanwhile, so an older attack
				// ending does not overwrite a newer state.
				if(indexState == state)
				{
					setState(STATE_NPC_IDLE);
				}
				break;
			
			case (STATE_NPC_HURT):
				hurtMoveFlag = false;
				break;
			
			case (STATE_NPC_DYING):
				
				// The coin particle is offset by -0.8 on z and destroyed after 1.5 seconds.
				Object particleObj = Instantiate(particle_coin, trans.position + new Vector3(0, 0, -0.8f), particle_coin.transform.rotation);
				Destroy(particleObj, 1.5f);
				
				soundManager.playEffect(47);
				
				// The reward comes from the group in charinfo.Rw_group; its item name is turned
				// into an item ID to choose the drop.
				RewardInfo rInfo = GameDataManager.getReward(charinfo.Rw_group);
	
				int itemID = GameDataManager.getItemID(rInfo.Item);
				
				switch(itemID)
				{
					case ItemInfo.ITEM_TYPE_APPLE:
						// An apple drop happens only with npcID 8: typeID 0 spawns one apple item
						// at the boss, any other typeID spawns one boss-apple particle per
						// rInfo.Count. Coin rewards and other IDs add nothing here.
						if(npcID == 8)
						{
							if(typeID == 0)
							{
								itemManager.createItem(ItemInfo.ITEM_TYPE_APPLE, 1, trans.position);
							}
							else
							{
								for(int i = 0; i < rInfo.Count; i++)
								{
									particleManager.createParticle(ParticleController.PARTICLE_BOSS_APPLE, this.gameObject);
								}
							}
						}
						break;
						
					case ItemInfo.ITEM_TYPE_COIN:
						break;
				}
				
				// 경험치
				heroController.addExpValue(levelInfo.Rw_exp);
				// 끝맺음
				gameController.setState(GameController.STATE_GAME_CLEAR);
				break;
		}
	}
	
	/// <summary>
	/// Picks the closest hero in front (hero x below the boss x) within AttackRange - 0.1; each hit
	/// shrinks tempRange to that distance, so later heroes must be closer. Range 3 with heroes at
	/// 2.5 then 1.2 goes 2.9, 2.5, 1.2 and targets the second; ties keep the earlier index.
	/// </summary>
	public override bool checkHero()
	{
		bool boolResult = false;
		
		targetHero = -1;
		
		float tempRange = charinfo.AttackRange - 0.1f;
		float myPosX = trans.position.x;
		float distX = 0;
		
		for(int i = 0; i < heroList.Length; i++)
		{
			distX = myPosX - heroList[i].transform.position.x;
			if(heroList[i].attackAvailable() && distX > 0 )
			{
				if(distX <= tempRange)
				{
					boolResult = true;
					
					tempRange = distX;
					targetHero = i;
				}
			}
		}
		
		return boolResult;
	}
	
	/// <summary>
	/// Collects every attackable hero in front within AttackRange * 2 - 0.1 into targetPositList,
	/// up to its six slots, and returns whether any was found; targetHero is left at -1.
	/// </summary>
	public bool makeTargetHero()
	{
		bool boolResult = false;
		
		targetHero = -1;
		
		float tempRange = charinfo.AttackRange * rangeAbility - 0.1f;
		float myPosX = trans.position.x;
		float distX = 0;
		
		int index = 0;
		
		// The scan starts at a random index and wraps, so with four heroes and start 2 the order
		// is 2, 3, 0, 1, which varies which heroes fill the first muzzle slots.
		int randomStart = UnityEngine.Random.Range(0, heroList.Length);
		int realIdx;
		
		for(int i = 0; i < targetPositList.Length; i++)
		{
			// Clearing first means slots not filled on this shot stay null instead of keeping the
			// last shot's heroes.
			targetPositList[i] = null;			
		}
		
		for(int i = 0; i < heroList.Length; i++)
		{
			realIdx = (i + randomStart) % heroList.Length;
			
			distX = myPosX - heroList[realIdx].transform.position.x;
			if(heroList[realIdx].attackAvailable() && distX > 0 )
			{
				if(distX <= tempRange)
				{
					boolResult = true;
				
					if(index < targetPositList.Length)
					{
						targetPositList[index] = heroList[realIdx].gameObject;
						index++;
					}
				}
			}
		}
		
		return boolResult;
	}
	

	
	/// <summary>
	/// Fires from all six muzzles on every call, whether or not any hero was found.
	/// </summary>
	public override void fireBullet()
	{
		soundManager.playEffect(43);
		makeTargetHero();
		
		for(int i = 0; i < targetPositList.Length; i++)
		{
			if(targetPositList[i] != null)
			{
				// With a target, the bullet starts at the muzzle's x and y but on the target's z,
				// so it travels at the target's depth.
				bulletManager.createBulletNpc(bulletID[i], 1, levelInfo.Level, levelInfo.Ap, 
					new Vector3(attackPositList[i].transform.position.x, attackPositList[i].transform.position.y, targetPositList[i].transform.position.z), targetPositList[i]);
			}
			else
			{
				// Untargeted slots still fire, from the muzzle position with a null target.
				bulletManager.createBulletNpc(bulletID[i], 1, levelInfo.Level, levelInfo.Ap, 
					attackPositList[i].transform.position, targetPositList[i]);
					
			}
		}
		
		particleManager.createParticle(ParticleController.PARTICLE_BOSS_ATTACK7, this.gameObject);
	}
	
	/// <summary>
	/// Second attack: knocks down heroes within AttackRange * 2 on either side of the boss, then
	/// fires bullet type 10.
	/// </summary>
	public override void fireBullet2()
	{
		Util.print(className, "fireBullet2()");
		
		soundManager.playEffect(44);
		
		CharHeroController[] heroes = heroController.getHerosListAll();
		
		if(heroes != null && heroes.Length > 0)
		{
			// This local hides the heroController field, which is used above only to fetch the
			// full hero list.
			CharHeroController heroController;
			
			for(int i = 0; i < heroes.Length; i++)
			{
				heroController = heroes[i];
				
				if(heroController != null)
				{
					// With the boss at x 10 and AttackRange 3 the window is x 4 to 16; heroes
					// there that can stumble are set to STATE_FAILED.
					if(heroController.Trans.position.x >= trans.position.x - this.charInfo.AttackRange * rangeAbility)
					{			
						if(heroController.Trans.position.x <= trans.position.x + this.charInfo.AttackRange * rangeAbility)
						{
							if(heroController.stumbleAvailable())
							{
								heroController.setState(CharHeroController.STATE_FAILED);
							}
						}
					}
				}
			}
		}
		
		// Spawned at attack2Posit's x and y with z fixed at -1.9 and aimed at
		// heroList[targetHero].
		bulletManager.createBulletNpc(10, 1, levelInfo.Level, levelInfo.Ap, 
					new Vector3(attack2Posit.transform.position.x, attack2Posit.transform.position.y, -1.9f), heroList[targetHero].gameObject);
	}

	/// <summary>
	/// Ignored once dying, so a second death cannot start; the damage from Util.getDamage is
	/// divided by division.
	/// </summary>
	public override void setHurt(int alevel, float hurtValue, float division = 1, float backOffDistance = 0)
	{
		if(state != STATE_NPC_DYING)
		{
			attackerLevel = alevel;
			
			float dmg = Util.getDamage(attackerLevel, hurtValue, levelInfo.Dp, levelInfo.Hp) / division;
			
			// The popup shows at most the remaining HP: with hp 30 and dmg 50 it shows -30, and
			// values are truncated to int.
			particleManager.createParticle(ParticleController.PARTICLE_DAMAGE_TEXT, topObj, (dmg > hp) ? (int)(-hp) : (int)(-dmg));
			if(visibleHpText)
			{
				damageText.text = dmg.ToString();
				damageText.Commit();
			}
			
			hp -= dmg;
			// HP is clamped to zero. If the state is HURT at that moment the NPC is removed at
			// once and the method returns before the bar refresh; otherwise dying begins.
			if(hp <= 0)
			{
				hp = 0f;
				
				if(state == STATE_NPC_HURT)
				{
					enemyManager.deleteNpc(lineID, trans);
					return;
				}
				
				setState(STATE_NPC_DYING);
				
				
				
			}
			
			refreshHpBar();
		}
	}
	
	/// <summary>
	/// The board is fetched lazily because this also runs from the TypeID setter and setHurt; the
	/// ratio sent is hp over hpMax, so 250 of 1000 sends 0.25.
	/// </summary>
	public override void refreshHpBar()
	{
		base.refreshHpBar();
		getBattleBoardController();
		battleBoardController.refreshEnemyHp(((float)hp / (float)hpMax));
	}
	
	/// <summary>
	/// The step hooks only play a sound, 45 for left and 46 for right, and do not move the boss.
	/// </summary>
	public override void moveStepLeft()
	{
		soundManager.playEffect(45);
	}
	
	public override void moveStepRight()
	{
		soundManager.playEffect(46);
	}
}
