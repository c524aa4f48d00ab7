/*
 * Drives one allied hero as a per-frame state machine: StartHero runs once, then LateUpdateHero
 * runs each frame, ticking timers in checkAll and dispatching on state to follow the hero's slot
 * from HeroController, approach and attack an enemy chosen by EnemyManager, or drift during a
 * stumble. setState records the state and starts the matching clip through setStateAni. Attack,
 * jump and fall clips schedule a coroutine that moves to the next state only if the state is still
 * the same when the clip ends. Damage, healing, buffs and grow-up steps change hp, hpMax, attack
 * and defense derived from the LevelInfo copy built in refreshLevelInfo, and each change is
 * mirrored in the scaled hp bar and the optional text.
 */
using UnityEngine;
using System.Collections;

public class CharHeroController : CharController {

	private const string className = "CharHeroController";
	
	
	//ステート状態１：停止
	public const int STATE_IDLE = 0;
	//ステート状態２：移動。右へ移動
	public const int STATE_MOVE_RIGHT = 1;
	//ステート状態３：移動。左へ移動
	public const int STATE_MOVE_LEFT = 2;
	//ステート状態４：移動。右へ高速移動
	public const int STATE_MOVE_RIGHT_FAST = 3;
	//ステート状態５：移動。左へ高速移動
	public const int STATE_MOVE_LEFT_FAST = 4;
	//ステート状態６：近くの敵NPCまで接近
	public const int STATE_ATTACK_MOVE = 5;
	//ステート状態７：近くの敵NPCを攻撃
	public const int STATE_ATTACK_START = 6;
	/// <summary>
	/// Attack end has no per-frame update; setState uses it to start the scan cool-down and pick
	/// the next state at once.
	/// </summary>
	public const int STATE_ATTACK_END = 7;
	public const int STATE_DIE_START = 8;
	public const int STATE_DIE_END = 9;
	public const int STATE_READY = 10;
	public const int STATE_READY_MOVE = 11;
	public const int STATE_JUMP = 12;
	public const int STATE_STRUMBLUE = 13;
	/// <summary>
	/// These aliases share values with the states above, so a switch on state cannot tell, for
	/// example, STATE_WIN from STATE_DIE_START.
	/// </summary>
	public const int STATE_FAILED = STATE_STRUMBLUE;
	public const int STATE_START = STATE_IDLE;
	public const int STATE_MOVE_STOP = STATE_IDLE;
	public const int STATE_ATTACK = STATE_ATTACK_MOVE;
	public const int STATE_ATTACK_ANI = STATE_ATTACK_START;
	public const int STATE_WIN = STATE_DIE_START;
	public const int STATE_LOSE = STATE_DIE_END;
	
	
	/// <summary>
	/// Indexes into aniList, so they only pick the intended clip if the animation component
	/// enumerates its clips in this order.
	/// </summary>
	public const int ANI_IDLE = 0;
	public const int ANI_WALK = 1;
	public const int ANI_ATTACK = 2;
	public const int ANI_JUMP = 3;
	public const int ANI_FALLDOWN = 4;
	
	/// <summary>
	/// Knockback cycle: START pushes the hero left in checkHurt until hurtDistanceMax is covered,
	/// and END restores colours and falls back to NONE.
	/// </summary>
	public const int HURT_NONE = 0;
	public const int HURT_START = 1;
	public const int HURT_END = 2;
	
	/// <summary>
	/// Target facings for rotateAniObj: idle turns toward Y 180, right toward 90 and left toward
	/// 270; the attack modes turn at twice the speed.
	/// </summary>
	public const int ROTATE_IDLE = 0;
	public const int ROTATE_MOVE_RIGHT = 1;
	public const int ROTATE_MOVE_LEFT = 2;
	public const int ROTATE_ATTACK_RIGHT = 3;
	public const int ROTATE_ATTACK_LEFT = 4;
	
	/// <summary>
	/// Healing effect length in seconds; it is also the divisor for each healing tick, so three
	/// ticks add up to about one full heal value.
	/// </summary>
	protected const float particleTimeMax = 3f;
	/// <summary>
	/// Declared bound for healing ticks; the tick counter attackNum is actually limited by the
	/// 3-second window in checkAll.
	/// </summary>
	protected const int attackNumMax = 5;
	/// <summary>
	/// A buff lasts this many seconds before checkAll clears it.
	/// </summary>
	protected const float buffTimeMax = 2.0f;
	protected const float upgradeTimeMax = 1f;
	
	
	
	/// <summary>
	/// One of the HURT_ constants.
	/// </summary>
	protected int stateHurt;
	protected CharFriendInfo charfriendInfo;
	protected Vector3 basePosit;
	
	protected int heroID;
	
	
	protected Vector3 hurtSpeed = new Vector3(1,0,0);
	protected float checkNpcTimeMaxDefault = 0.2f;
	/// <summary>
	/// Delay before the next enemy scan; set to the attack speed after an attack, then put back to
	/// the 0.2-second default once it has run out.
	/// </summary>
	protected float checkNpcTimeMax = 0.2f;
	protected float checkNpcTime;
	protected HeroController heroController;
	protected EnemyManager enemyManager;
	protected BulletManager bulletManager;
	protected ParticleManager particleManager;
	/// <summary>
	/// Enemy picked by checkNpc; it is cleared whenever a scan finds nothing attackable.
	/// </summary>
	protected GameObject targetNpcObj;
	protected CharNpcController targetNpcController;
	/// <summary>
	/// Set by the scan timer and consumed by checkNpc, so one scan runs per expiry of the timer.
	/// </summary>
	protected bool checkFlag;
	
	
	/// <summary>
	/// Total knockback distance per hit; setStateHurt resets it to 0.02 each time a hit starts.
	/// </summary>
	protected float hurtDistanceMax = 0.02f;
	protected float hurtDistance;
	/// <summary>
	/// Distance for the current frame, hurtSpeed times deltaTime.
	/// </summary>
	private Vector3 hurtDistanceCurrent;
	private SkinnedMeshRenderer[] skinnedMeshRenderer;
	/// <summary>
	/// Original material colours saved in StartHero, one per entry of skinnedMeshRenderer at the
	/// same index.
	/// </summary>
	private Color[] skinColor;
	protected Color hurtColor = Color.red;
	
	protected GameObject hpbar;
	protected GameObject topObj;
	protected GameObject particle_healing;
	protected bool particle_flag;
	protected float particleTime;
	protected Vector3 particle_healing_rotate = new Vector3(0,0,360);
	/// <summary>
	/// Counts healing ticks already applied in the current healing window.
	/// </summary>
	protected int attackNum;
	protected float healingPower;
	protected int healerLevel;
	
	protected bool buffFlag;
	protected float buffTime;
	protected GameObject leftObj;
	
	protected tk2dTextMesh hpText;
	protected tk2dTextMesh damageText;
	protected bool visibleHpText;
	
	protected float buffAttackValue;
	protected float buffDefenseValue;
	
	protected GameObject particle_upgrade;
	protected bool upgradeFlag;
	protected float upgradeTime;
	
	protected Vector3 baseScale;
	
	//現有主人公等級 index
	protected int indexGrowUp;
	
	protected Vector3 speedRotate = new Vector3(0,360,0);
	protected Vector3 speedAttackRotate = new Vector3(0,720,0);
	protected GameController gameController;
	/// <summary>
	/// Only its x is used, to place the hero when it is reset or readied.
	/// </summary>
	private Vector3 heroReadyPosit;
	
	protected int attackerLevel;
	
	public GameObject attackPositObj;
	public GameObject hurtPositObj;
	protected int heroLevelID;
	protected GameSoundManager soundManager;
	
	public CharFriendInfo CharfriendInfo
	{
		get { return charfriendInfo; }
		set { charfriendInfo = value; }
	}
	
	public int HeroID
	{
		get { return heroID; }
		set { heroID = value; }
	}
	
	/// <summary>
	/// Setting the flag also restarts the scan timer.
	/// </summary>
	public bool CheckFlag
	{
		get { return checkFlag; }
		set {
			checkFlag = value;
			checkNpcTime = 0f;
		}
	}
	
	public GameObject TopObj
	{
		get { return topObj; }
		set { topObj = value; }
	}
	
	public bool BuffFlag
	{
		get { return buffFlag; }
		set { buffFlag = value; }
	}
	
	public GameObject LeftObj
	{
		get { return leftObj; }
		set { leftObj = value; }
	}
	
	public int IndexGrowUp
	{
		get { return indexGrowUp; }
		set { indexGrowUp = value; }
	}
	
	/// <summary>
	/// One-time setup that must run before the per-frame methods, with heroID already set, because
	/// heroLevelID and refreshLevelInfo read it. It finds scene objects by name ("Game",
	/// "heroReadyPosit", "sound", "heros") and children "top" and "leftposit" of the hero, so any
	/// missing one makes a later call throw.
	/// </summary>
	public void StartHero()
	{
		
		gameController = GameObject.Find("Game").GetComponent<GameController>();
		
		heroReadyPosit = GameObject.Find("heroReadyPosit").transform.position;
		
		soundManager = GameObject.Find("sound").GetComponent<GameSoundManager>();
		
		topObj = aniObj.transform.FindChild("top").gameObject;
		leftObj = transform.FindChild("leftposit").gameObject;
		
		// Grow-up sizes multiply this original scale, so scaling never compounds.
		baseScale = aniObj.transform.localScale;
		Util.print(className, "baseScale:::" + baseScale.ToString());
		
		
		GameObject particlePre = (GameObject)Resources.Load("particle_list/particle_healing");
		particle_healing = (GameObject)GameObject.Instantiate(particlePre, topObj.transform.position, particlePre.transform.rotation);
		particle_healing.transform.parent = topObj.transform;
		
		particlePre = (GameObject)Resources.Load("particle_list/particle_upgrade_01");
		particle_upgrade = (GameObject)GameObject.Instantiate(particlePre, topObj.transform.position + new Vector3(0,-0.1f,0), particlePre.transform.rotation);
		particle_upgrade.transform.parent = topObj.transform;
		
		// Both particle effects start hidden and every timer flag starts off.
		setParticleHealing(false);
		setParticleBuff(false);
		setParticleUpgrade(false);
		
		Util.print(className, "topObj:::" + topObj.ToString());
		trans = transform;
		basePosit = transform.position;
		
		// Builds aniList in the order the animation component enumerates its clips; the ANI_
		// constants index into this list.
		int clipCount = aniObj.animation.GetClipCount();
		aniList = new string[clipCount];
		int count = 0;
		foreach(AnimationState state in aniObj.animation) {
			Util.print(className, "aniList:" + count + ":=" + state.name);
			aniList[count] = state.name;
			count++;
		}
		
		heroController = GameObject.Find("heros").GetComponent<HeroController>();
		enemyManager = GameObject.Find("Game").GetComponent<EnemyManager>();
		bulletManager = GameObject.Find("Game").GetComponent<BulletManager>();
		particleManager = GameObject.Find("Game").GetComponent<ParticleManager>();
		
		skinnedMeshRenderer = aniObj.GetComponentsInChildren<SkinnedMeshRenderer>();
		
		// Colours are read once here so setStateHurt can restore them after the red hurt tint.
		if (skinnedMeshRenderer != null && skinnedMeshRenderer.Length > 0)
		{
			skinColor = new Color[skinnedMeshRenderer.Length];
			for (int i=0;i < skinColor.Length;i++)
			{
				skinColor[i] = skinnedMeshRenderer[i].material.color;
			}
		}
		
		// The hp bar must exist before refreshLevelInfo, since refreshHeroInfo moves it.
		if (hpbar == null)
		{
			genHpbar();
		}
		
		indexGrowUp = 0;
		
		heroLevelID = GameDataManager.getFriendID(heroID, GameDataManager.getHeroLevel(heroID));
		refreshLevelInfo();
	}
	
	/// <summary>
	/// Only HERO_TS and HERO_TREE are revived here from a dying state. Every hero then gets stats
	/// recomputed with hp refilled to its max.
	/// </summary>
	public virtual void retryGame()
	{
		if (heroID == GameDataManager.HERO_TS || heroID == GameDataManager.HERO_TREE)
		{
			if (state == STATE_DIE_END || state == STATE_DIE_START)
			{
				setState(STATE_IDLE);
			}
		}
		refreshHeroInfo(true);
	}
	
	/// <summary>
	/// Spawns the hp bar from a resource beside the "top" child and parents it to the hero. The two
	/// text meshes are only created when visibleHpText is already true at this point.
	/// </summary>
	public virtual void genHpbar()
	{
		GameObject hpbarPre = (GameObject)Resources.Load("hpbar_hero");
		hpbar = (GameObject)GameObject.Instantiate(hpbarPre, topObj.transform.position + new Vector3(-0.1f,0,0) , hpbarPre.transform.rotation);
		hpbar.transform.parent = trans;
		
		GameObject textPre = (GameObject)Resources.Load("text");
		
		if (visibleHpText)
		{
			hpText = ((GameObject)GameObject.Instantiate(textPre,
			    		hpbar.transform.position, textPre.transform.rotation)).GetComponent<tk2dTextMesh>();
			hpText.transform.parent = transform;
			damageText = ((GameObject)GameObject.Instantiate(textPre,
			    		hpbar.transform.position + new Vector3(0,0.06f,0), textPre.transform.rotation)).GetComponent<tk2dTextMesh>();
			damageText.transform.parent = transform;
			damageText.text = "0";
			damageText.Commit();
		}
	}
	
	/// <summary>
	/// Builds a fresh LevelInfo from the table entry for the hero's level, so the multipliers below
	/// change only this copy. Ability factors come from charinfo when it is set, otherwise from
	/// charfriendInfo, which must then be non-null.
	/// </summary>
	public virtual void refreshLevelInfo()
	{
		LevelInfo levelData = GameDataManager.getLevelInfoList(GameDataManager.getHeroLevel(heroID));
		levelInfo = new LevelInfo(levelData.ID, levelData.Level, levelData.Ap, levelData.Dp, levelData.Hp,  
		                   levelData.Jwp, levelData.Exp, levelData.Rw_exp);
		levelInfo.Ap *= (charinfo != null) ? charinfo.AbilityAP : charfriendInfo.AbilityAP;
		levelInfo.Dp *= (charinfo != null) ? charinfo.AbilityDP: charfriendInfo.AbilityDP;
		levelInfo.Hp *= (charinfo != null) ? charinfo.AbilityHP: charfriendInfo.AbilityHP;
		refreshHeroInfo(true);
	}
	
	/// <summary>
	/// Per-frame timers: healing ticks, buff expiry, the enemy-scan timer (only while idle or in
	/// one of the four move states, values 0 to 4), upgrade-effect expiry, then knockback.
	/// </summary>
	public void checkAll()
	{
		if (particle_flag)
		{
			particleTime += Time.deltaTime;
			if (particleTime >= particleTimeMax)
			{
				setParticleHealing(false);
			}
			else
			{
				// Ticks on whole seconds: at 0 s, 1 s and 2 s attackNum is 0, 1 and 2, so three
				// heals land before the 3-second cut-off, each worth one third of the computed
				// value.
				if ((int)particleTime >= attackNum)
				{
					attackNum++;
					setPipiHealing(healerLevel, healingPower, particleTimeMax);
				}
			
				particle_healing.transform.Rotate(particle_healing_rotate * Time.deltaTime);
			}
		}
		
		if (buffFlag)
		{
			buffTime += Time.deltaTime;
			if (buffTime >= buffTimeMax)
			{
				buffFlag = false;
				setParticleBuff(false);
			}
		}
		// Example: after an attack with AttackSpeed 1.5, the first scan comes 1.5 s later, and
		// since the max then equals AttackSpeed it drops back to 0.2 s for later scans.
		if (state <= 4) {
			if (charfriendInfo != null) {
				
				if (checkNpcTime < checkNpcTimeMax)
				{
					checkNpcTime += Time.deltaTime;
				}
				else
				{
					if (checkNpcTimeMax == charfriendInfo.AttackSpeed)
					{
						checkNpcTimeMax = checkNpcTimeMaxDefault;
					}
					checkNpcTime = 0;
					checkFlag = true;
				}
			}
			else if (charInfo != null) {
				
				// This branch compares the timer with charInfo.AttackSpeed directly instead of
				// checkNpcTimeMax.
				if (checkNpcTime < charInfo.AttackSpeed)
				{
					checkNpcTime += Time.deltaTime;
				}
				else
				{
					if (checkNpcTimeMax == charInfo.AttackSpeed)
					{
						checkNpcTimeMax = checkNpcTimeMaxDefault;
					}
					checkNpcTime = 0;
					checkFlag = true;
				}
			}
		}
		
		if (upgradeFlag)
		{
			if (upgradeTime >= upgradeTimeMax)
			{
				setParticleUpgrade(false);
			}
			else
			{
				upgradeTime += Time.deltaTime;
			}
		}
		
		checkHurt();
	}
	
	/// <summary>
	/// Does nothing unless the game state is ON and the hero is not dying. checkAll runs before the
	/// state dispatch, so a scan flag raised this frame can be used by the update below. Attack
	/// end, ready, jump and the die states have no per-frame update.
	/// </summary>
	public void LateUpdateHero()
	{
		if (gameController.getState() != GameController.STATE_ON)
		{
			return;
		}
		
		if (state == STATE_DIE_START || state == STATE_DIE_END)
		{
			return;
		}
		
		checkAll();
		
		switch (state)
		{
		case STATE_IDLE:
			updateIdle();
			break;
		case STATE_MOVE_LEFT:
			updateMoveLeft();
			break;
		case STATE_MOVE_RIGHT:
			updateMoveRight();
			break;
		case STATE_MOVE_LEFT_FAST:
			updateMoveLeftFast();
			break;
		case STATE_MOVE_RIGHT_FAST:
			updateMoveRightFast();
			break;
		case STATE_ATTACK_MOVE:
			updateAttackMove();
			break;
		case STATE_ATTACK_START:
			updateAttackStart();
			break;
		case STATE_READY_MOVE:
			updateReadyMove();
			break;
		case STATE_STRUMBLUE:
			updateMoveStumble();
			break;
		}
	}
	
	/// <summary>
	/// Exact equality of x means arrived; the move updates snap position to the slot, so equality
	/// holds after arrival.
	/// </summary>
	public virtual void updateIdle()
	{
		if (trans.position.x > heroController.getHeroPosit(heroID).x)
		{
			setState(STATE_MOVE_LEFT);
		}
		else if (trans.position.x < heroController.getHeroPosit(heroID).x)
		{
			setState(STATE_MOVE_RIGHT);
		}
		else
		{
			
			if (checkFlag)
			{
				checkNpc();
			}
			
			rotateAniObj(ROTATE_IDLE);
		}
	}
	
	/// <summary>
	/// Steps left toward the slot. On reaching or passing it, the hero snaps there and the next
	/// state depends on HeroController's move state: jump gives move-left, stumble gives
	/// move-right, anything else gives idle.
	/// </summary>
	public virtual void updateMoveLeft()
	{
		if (trans.position.x <= heroController.getHeroPosit(heroID).x)
		{
			trans.position = heroController.getHeroPosit(heroID);
			
			if (heroController.getStateMove() == STATE_JUMP)
			{
				setState(STATE_MOVE_LEFT);
			}
			else if (heroController.getStateMove() == STATE_STRUMBLUE)
			{
				setState(STATE_MOVE_RIGHT);
			}
			else
			{
				setState(STATE_IDLE);
			}
			
		}
		else if (Mathf.Abs(trans.position.x - heroController.getHeroPosit(heroID).x) >= charfriendInfo.Posit)
		{
			setState(STATE_MOVE_LEFT_FAST);
		}
		else
		{
			if (checkFlag)
			{
				checkNpc();
			}
			// MoveSpeed is a vector; for example (0.5,0,0) at deltaTime 0.02 moves 0.01 per frame,
			// and the fast states move 0.02.
			trans.position -= charfriendInfo.MoveSpeed * Time.deltaTime;
			
			rotateAniObj(ROTATE_MOVE_LEFT);
		}
	}

	/// <summary>
	/// Mirror of updateMoveLeft for a slot to the right, with the same arrival rules.
	/// </summary>
	public virtual void updateMoveRight()
	{
		if (trans.position.x >= heroController.getHeroPosit(heroID).x)
		{
			trans.position = heroController.getHeroPosit(heroID);
			if (heroController.getStateMove() == STATE_JUMP)
			{
				setState(STATE_MOVE_LEFT);
			}
			else if (heroController.getStateMove() == STATE_STRUMBLUE)
			{
				setState(STATE_MOVE_RIGHT);
			}
			else
			{
				setState(STATE_IDLE);
			}
			
		}
		else if (Mathf.Abs(heroController.getHeroPosit(heroID).x - trans.position.x) >= charfriendInfo.Posit)
		{
			setState(STATE_MOVE_RIGHT_FAST);
		}
		else
		{
			if (checkFlag)
			{
				checkNpc();
			}
			trans.position += charfriendInfo.MoveSpeed * Time.deltaTime;
			
			rotateAniObj(ROTATE_MOVE_RIGHT);
		}
	}
	
	/// <summary>
	/// Fast catch-up has no enemy scan and no gradual turn; setState already set the facing to 270.
	/// </summary>
	public virtual void updateMoveLeftFast()
	{
		if (trans.position.x < heroController.getHeroPosit(heroID).x)
		{
			trans.position = heroController.getHeroPosit(heroID);
			
			if (heroController.getStateMove() == STATE_JUMP)
			{
				setState(STATE_MOVE_LEFT);
			}
			else if (heroController.getStateMove() == STATE_STRUMBLUE)
			{
				setState(STATE_MOVE_RIGHT);
			}
			else
			{
				setState(STATE_IDLE);
			}
		}
		else
		{
			trans.position -= charfriendInfo.MoveSpeed * 2 * Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Mirror of updateMoveLeftFast; setState set the facing to 90.
	/// </summary>
	public virtual void updateMoveRightFast()
	{
		if (trans.position.x > heroController.getHeroPosit(heroID).x)
		{
			trans.position = heroController.getHeroPosit(heroID);
			if (heroController.getStateMove() == STATE_JUMP)
			{
				setState(STATE_MOVE_LEFT);
			}
			else if (heroController.getStateMove() == STATE_STRUMBLUE)
			{
				setState(STATE_MOVE_RIGHT);
			}
			else
			{
				setState(STATE_IDLE);
			}
			
		}
		else
		{
			trans.position += charfriendInfo.MoveSpeed * 2 * Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Uses the target's Front point. Beyond Outlook the chase ends in idle, within AttackRange the
	/// attack starts, otherwise the hero closes in at double speed. The facing turn still runs on
	/// the frame the state changes.
	/// </summary>
	public virtual void updateAttackMove()
	{
		if (targetNpcController != null)
		{
			if (Mathf.Abs(trans.position.x - targetNpcController.Front.transform.position.x) > charfriendInfo.Outlook)
			{
				setState(STATE_IDLE);
			}
			else if (Mathf.Abs(trans.position.x - targetNpcController.Front.transform.position.x) <= charfriendInfo.AttackRange)
			{
				setState(STATE_ATTACK_START);
			}
			else
			{
				if (trans.position.x >= targetNpcController.Front.transform.position.x)
				{
					trans.position -= charfriendInfo.MoveSpeed * 2 * Time.deltaTime;
				}
				else
				{
					trans.position += charfriendInfo.MoveSpeed * 2 * Time.deltaTime;
				}
			}
			if (trans.position.x >= targetNpcController.Front.transform.position.x)
			{
				rotateAniObj(ROTATE_ATTACK_LEFT);
			}
			else
			{
				rotateAniObj(ROTATE_ATTACK_RIGHT);
			}
		}
	}
	
	/// <summary>
	/// Keeps facing the target during the attack clip, or turns right when there is none.
	/// </summary>
	public virtual void updateAttackStart()
	{
		if (targetNpcController != null)
		{
			if (trans.position.x >= targetNpcController.Front.transform.position.x)
			{
				rotateAniObj(ROTATE_ATTACK_LEFT);
			}
			else
			{
				rotateAniObj(ROTATE_ATTACK_RIGHT);
			}
		}
		else
		{
			rotateAniObj(ROTATE_ATTACK_RIGHT);
		}
	}
	
	/// <summary>
	/// Walks right at double speed from the ready position until it passes the slot, then snaps
	/// there and idles, turning toward Y 90 at attack speed on the way.
	/// </summary>
	public virtual void updateReadyMove()
	{
		if (trans.position.x > heroController.getHeroPosit(heroID).x)
		{
			trans.position = heroController.getHeroPosit(heroID);
			setState(STATE_IDLE);
		}
		else
		{
			trans.position += charfriendInfo.MoveSpeed * 2 * Time.deltaTime;
			if (aniObj.transform.eulerAngles.y > 90)
			{
				aniObj.transform.Rotate(-speedAttackRotate * Time.deltaTime);
				if (aniObj.transform.eulerAngles.y <= 90)
				{
					aniObj.transform.eulerAngles = new Vector3(0,90,0);
				}
			}
		}
	}
	
	/// <summary>
	/// While stumbling the hero drifts left at half move speed until the fall clip's completion
	/// sets a new state.
	/// </summary>
	public virtual void updateMoveStumble()
	{
		trans.position -= charfriendInfo.MoveSpeed *  Time.deltaTime / 2;
	}
	
	/// <summary>
	/// Turns aniObj toward the target Y angle at speedRotate (360 degrees per second) or
	/// speedAttackRotate (720), and snaps on overshoot. Example: from 90 to idle 180 at 360 per
	/// second takes 0.25 s. The right modes only turn downward from above 90 and the left modes
	/// only upward from below 270.
	/// </summary>
	public virtual void rotateAniObj(int mode)
	{
		switch (mode)
		{
		case ROTATE_IDLE:
			if (aniObj.transform.eulerAngles.y > 180)
			{
				aniObj.transform.Rotate(-speedRotate * Time.deltaTime);
				if (aniObj.transform.eulerAngles.y <= 180)
				{
					aniObj.transform.eulerAngles = new Vector3(0,180,0);
				}
			}
			else if (aniObj.transform.eulerAngles.y < 180)
			{
				aniObj.transform.Rotate(speedRotate * Time.deltaTime);
				if (aniObj.transform.eulerAngles.y >= 180)
				{
					aniObj.transform.eulerAngles = new Vector3(0,180,0);
				}
			}
			break;
		case ROTATE_MOVE_RIGHT:
			if (aniObj.transform.eulerAngles.y > 90)
			{
				aniObj.transform.Rotate(-speedRotate * Time.deltaTime);
				if (aniObj.transform.eulerAngles.y <= 90)
				{
					aniObj.transform.eulerAngles = new Vector3(0,90,0);
				}
			}
			break;
		case ROTATE_MOVE_LEFT:
			if (aniObj.transform.eulerAngles.y < 270)
			{
				aniObj.transform.Rotate(speedRotate * Time.deltaTime);
				if (aniObj.transform.eulerAngles.y >= 270)
				{
					aniObj.transform.eulerAngles = new Vector3(0,270,0);
				}
			}
			break;
		case ROTATE_ATTACK_RIGHT:
			if (aniObj.transform.eulerAngles.y > 90)
			{
				aniObj.transform.Rotate(-speedAttackRotate * Time.deltaTime);
				if (aniObj.transform.eulerAngles.y <= 90)
				{
					aniObj.transform.eulerAngles = new Vector3(0,90,0);
				}
			}
			break;
		case ROTATE_ATTACK_LEFT:
			if (aniObj.transform.eulerAngles.y < 270)
			{
				aniObj.transform.Rotate(speedAttackRotate * Time.deltaTime);
				if (aniObj.transform.eulerAngles.y >= 270)
				{
					aniObj.transform.eulerAngles = new Vector3(0,270,0);
				}
			}
			break;
		}
	}
	
	
	/// <summary>
	/// The local flag shadows the field of the same name. It returns true only when the slot is at
	/// least Posit away and a fast move toward it has been started.
	/// </summary>
	public bool checkDistance()
	{
		
		bool checkFlag = false;
		if (charfriendInfo != null)
		{
			if (Mathf.Abs(heroController.getHeroPosit(heroID).x - trans.position.x) >= charfriendInfo.Posit)
			{
				if (heroController.getHeroPosit(heroID).x >= trans.position.x)
				{
					setState(STATE_MOVE_RIGHT_FAST);
				}
				else
				{
					setState(STATE_MOVE_LEFT_FAST);
				}
				checkFlag = true;
			}
		}
		
		return checkFlag;
	}
	
	/// <summary>
	/// Runs only when the scan flag is set, and clears it on every path that gets past the first
	/// check. It asks EnemyManager for an enemy within Outlook of the hero's x. An active one that
	/// accepts attacks becomes the target. If AttackRange equals Outlook the attack starts at once,
	/// since no approach is needed; otherwise the hero approaches first.
	/// </summary>
	public virtual bool checkNpc()
	{
		bool checkFlag = false;
		if (charfriendInfo == null || !this.checkFlag) {
			return checkFlag;
		}
		GameObject npcObj = enemyManager.getTargetNpc(trans.position.x, charfriendInfo.Outlook);
		if (npcObj != null && npcObj.active)
		{
			CharNpcController npcController = npcObj.GetComponent<CharNpcController>();
			if (npcController.attackAvailable())
			{
				targetNpcObj = npcObj;
				targetNpcController = targetNpcObj.GetComponent<CharNpcController>();
				
				if (charfriendInfo.AttackRange == charfriendInfo.Outlook)
				{
					setState(STATE_ATTACK_START);
				}
				else
				{
					setState(STATE_ATTACK_MOVE);
				}
				
				checkFlag = true;
			}
			else
			{
				targetNpcObj = null;
				targetNpcController = null;
			}
			
		}
		else
		{
			targetNpcObj = null;
			targetNpcController = null;
		}
		
		this.checkFlag = false;
		
		return checkFlag;
	}
	
	/// <summary>
	/// Example with hurtSpeed 1 and deltaTime 0.016: frame one moves 0.016 left, frame two would
	/// reach 0.032, so it moves only the remaining 0.004 and ends. Every hit pushes exactly 0.02 in
	/// total.
	/// </summary>
	public virtual void checkHurt()
	{
		if (stateHurt == HURT_START)
		{
			
			hurtDistanceCurrent = hurtSpeed * Time.deltaTime;
			if (hurtDistanceCurrent.x >= hurtDistanceMax)
			{
				trans.position -= new Vector3(hurtDistanceMax,0,0);
				setStateHurt(HURT_END);
			}
			else if (hurtDistance + hurtDistanceCurrent.x >= hurtDistanceMax)
			{
				trans.position -= new Vector3(Mathf.Abs(hurtDistanceMax - hurtDistance),0,0);
				setStateHurt(HURT_END);
			}
			else
			{
				trans.position -= hurtDistanceCurrent;
				hurtDistance += hurtDistanceCurrent.x;
				
				if (hurtDistance >= hurtDistanceMax)
				{
					setStateHurt(HURT_END);
				}
			}
		}
	}
	public override int getState()
	{
		return state;
	}
	
	/// <summary>
	/// Entering a state sets up its clip and facing; the attack-end and die-end cases go on to
	/// choose or reset the following state at once.
	/// </summary>
	public override void setState(int indexState)
	{
		Util.print(className, "setState:::" + indexState);
		state = indexState;
		switch (state)
		{
		case STATE_IDLE:
			//ステート状態１：停止
			setStateAni(ANI_IDLE, 1f);
			break;
		case STATE_MOVE_RIGHT:
			//ステート状態２：移動。右へ移動
			setStateAni(ANI_WALK);
			break;
		case STATE_MOVE_LEFT:
			//ステート状態３：移動。左へ移動
			setStateAni(ANI_WALK);
			break;
		case STATE_MOVE_RIGHT_FAST:
			//ステート状態４：移動。右へ高速移動
			
			aniObj.transform.eulerAngles = new Vector3(0,90,0);
			setStateAni(ANI_WALK, 1.5f);
			break;
		case STATE_MOVE_LEFT_FAST:
			//ステート状態５：移動。左へ高速移動
			
			aniObj.transform.eulerAngles = new Vector3(0,270,0);
			setStateAni(ANI_WALK, 1.5f);
			break;
		case STATE_ATTACK_MOVE:
			//ステート状態６：近くの敵NPCまで接近
			setStateAni(ANI_WALK, 1.5f);
			break;
		case STATE_ATTACK_START:
			//ステート状態７：近くの敵NPCを攻撃
			if (targetNpcObj != null)
			{
				CharNpcController npcController = targetNpcObj.GetComponent<CharNpcController>();
				if (npcController.getState() != CharNpcController.STATE_DIE)
				{
					Util.print(className, "heroID::" + heroID);
				}
			}
			setStateAni(ANI_ATTACK);
			break;
		// Starts the scan cool-down at the attack speed, then tries, in order, a catch-up move, a
		// new target, and otherwise idle.
		case STATE_ATTACK_END:
			//普通の戦闘無き時の一番近い敵NPCを検出を有効にする
			if (charfriendInfo != null)
			{
				checkNpcTimeMax = charfriendInfo.AttackSpeed;
			}
			else if (charInfo != null)
			{
				checkNpcTimeMax = charInfo.AttackSpeed;
			}
			
			checkNpcTime = 0;
			checkFlag = false;
			Util.print(className, "checkNpcTimeMax::" + checkNpcTimeMax);
			
			if (checkDistance())
			{
			}
			else if (checkNpc())
			{
			}
			else
			{
				setState(STATE_IDLE);
			}
			break;
		// Stops any healing, buff or upgrade effect before the fall clip; its completion leads to
		// die-end.
		case STATE_DIE_START:
			//死を開始
			if (particle_flag)
			{
				setParticleHealing(false);
			}
			if (buffFlag)
			{
				setParticleBuff(false);
			}
			
			if (upgradeFlag)
			{
				setParticleUpgrade(false);
			}
			setStateAni(ANI_FALLDOWN);
			break;
		// HERO_TS and HERO_TREE stay where they fell. Other heroes jump back to the ready x with
		// grow-up reset, which also refills hp.
		case STATE_DIE_END:
			//死を終了
			
			if (heroID != GameDataManager.HERO_TS && heroID != GameDataManager.HERO_TREE)
			{
				trans.position = new Vector3(heroReadyPosit.x, trans.position.y, trans.position.z);
				growup_init();
			}
			break;
		case STATE_READY:
			trans.position = new Vector3(heroReadyPosit.x, trans.position.y, trans.position.z);
			growup_init();
			break;
		// Resets grow-up and hp before walking in from the ready position, which updateReadyMove
		// handles.
		case STATE_READY_MOVE:
			growup_init();
			
			initHeroValue();
			aniObj.transform.eulerAngles = new Vector3(0,90,0);
			setStateAni(ANI_WALK, 1.5f);
			break;
		case STATE_JUMP:
			aniObj.transform.eulerAngles = new Vector3(0,180,0);
			setStateAni(ANI_JUMP);
			break;
		case STATE_STRUMBLUE:
			aniObj.transform.eulerAngles = new Vector3(0,90,0);
			setStateAni(ANI_FALLDOWN);
			break;
		}
	}
	
	/// <summary>
	/// A buff is refused while dying, readying, already buffed, or for HERO_EL.
	/// </summary>
	public bool checkBuffAvailable()
	{
		bool checkFlag = true;
		
		if (state == STATE_DIE_START || state == STATE_DIE_END || state == STATE_READY || state == STATE_READY_MOVE)
		{
			checkFlag = false;
		}
		else if (buffFlag)
		{
			checkFlag = false;
		}
		else if (heroID == GameDataManager.HERO_EL)
		{
			checkFlag = false;
		}
		
		
		return checkFlag;
	}
	
	public bool attackAvailable()
	{
		bool checkFlag = true;
		
		if (state == STATE_DIE_START || state == STATE_DIE_END || state == STATE_READY || state == STATE_READY_MOVE)
		{
			checkFlag = false;
		}
		
		
		return checkFlag;
	}
	
	/// <summary>
	/// Same as attackAvailable, and also refused while already stumbling.
	/// </summary>
	public bool stumbleAvailable()
	{
		bool checkFlag = true;
		
		if (state == STATE_DIE_START || state == STATE_DIE_END || state == STATE_READY || state == STATE_READY_MOVE || state == STATE_STRUMBLUE)
		{
			checkFlag = false;
		}
		return checkFlag;
	}
	
	public override int getStateAni()
	{
		return stateAni;
	}
	
	public override void setStateAni(int indexStateAni)
	{
		
		setStateAni(indexStateAni, 1);
		
	}
	
	/// <summary>
	/// playTime is the clip speed, for example 1.5 for fast walking. Attack, jump and fall start
	/// completeAni with the clip length, and the fall waits one extra second. Sound effect 58 plays
	/// on each fall.
	/// </summary>
	public override void setStateAni(int indexStateAni, float playTime)
	{
		stateAni = indexStateAni;
		aniObj.animation[aniList[stateAni]].speed = playTime;
		switch (stateAni)
		{
		case ANI_IDLE:
			aniObj.animation.wrapMode = WrapMode.Loop;
			aniObj.animation.CrossFade(aniList[stateAni]);
			break;
		case ANI_WALK:
			aniObj.animation.wrapMode = WrapMode.Loop;
			aniObj.animation.CrossFade(aniList[stateAni]);
			break;
		case ANI_ATTACK:
			aniObj.animation.wrapMode = WrapMode.Loop;
			aniObj.animation.CrossFade(aniList[stateAni]);
			
			Util.print(className, "state::" + state + "attack time::" + aniObj.animation[aniList[stateAni]].length + ":time:" + Time.time + ":heroID:"+ heroID);
			
			StartCoroutine(completeAni(state, aniObj.animation[aniList[stateAni]].length));
			break;
		case ANI_JUMP:
			aniObj.animation.Stop();
			aniObj.animation.wrapMode = WrapMode.Clamp;
			aniObj.animation.CrossFade(aniList[stateAni]);
			
			StartCoroutine(completeAni(state, aniObj.animation[aniList[stateAni]].length));
			break;
			
		case ANI_FALLDOWN:
			soundManager.playEffect(58);
			aniObj.animation.wrapMode = WrapMode.Clamp;
			aniObj.animation.CrossFade(aniList[stateAni]);
			Util.print(className, "ANI_FALLDOWN state::" + state + "falldown time::" + aniObj.animation[aniList[stateAni]].length + ":time:" + Time.time+ ":heroID:"+ heroID);
			
			StartCoroutine(completeAni(state, aniObj.animation[aniList[stateAni]].length+1));
			break;
		}
	}
	
	/// <summary>
	/// Captures the state at start. If the state has changed by the time the clip ends, it does
	/// nothing, so an old clip cannot end a newer state. For a stumble, HERO_TS hands over to
	/// heroController.tommyFireComplete; other heroes reset the scan timer and idle.
	/// </summary>
	protected IEnumerator completeAni(int indexState, float aniTime) {
		
		
		
		Util.print(className, "ie CompletAni stop():aniTime:" + aniTime);
		yield return new WaitForSeconds(aniTime);
		
		if (indexState == state) {
			aniObj.animation.Stop();
			Util.print(className, "ie CompletAni stop():state2:" + indexState +":heroID:"+ heroID + ":time:" + Time.time);
			switch (indexState) {
			case STATE_ATTACK_START:
				if (state == STATE_DIE_START || state == STATE_DIE_END)
				{
					break;
				}
				setState(STATE_ATTACK_END);
				fireBulletComplet();
				break;
			case STATE_ATTACK_END:
				break;
			case STATE_DIE_START:
				aniObj.animation.Stop();
				setState(STATE_DIE_END);
				break;
			case STATE_JUMP:
				setState(STATE_IDLE);
				break;
			case STATE_STRUMBLUE:
				if (heroID == GameDataManager.HERO_TS)
				{
					heroController.tommyFireComplete();
				}
				else
				{
					checkNpcTime = 0;
					checkFlag = false;
					setState(STATE_IDLE);
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Applies the same clip-end transitions as the coroutine, but to the current state and at
	/// once.
	/// </summary>
	public virtual void completeAni1()
	{
		Util.print(className, "void completeAni1 stop():state:" + state +":heroID:"+ heroID + ":time:" + Time.time);
		switch (state)
		{
		case STATE_ATTACK_START:
			if (state == STATE_DIE_START || state == STATE_DIE_END)
			{
				break;
			}
			setState(STATE_ATTACK_END);
			fireBulletComplet();
			break;
		case STATE_ATTACK_END:
			break;
		case STATE_DIE_START:
			aniObj.animation.Stop();
			setState(STATE_DIE_END);
			break;
		case STATE_JUMP:
			setState(STATE_IDLE);
			break;
		case STATE_STRUMBLUE:
			if (heroID == GameDataManager.HERO_TS)
			{
				heroController.tommyFireComplete();
			}
			else
			{
				checkNpcTime = 0;
				checkFlag = false;
				setState(STATE_IDLE);
			}
			break;
		}
	}
	
	/// <summary>
	/// Same transitions for a given state with no check against the current one; attackAniComplete
	/// calls it with the current state.
	/// </summary>
	public virtual void completeAni(int indexState)
	{
		Util.print(className, "void CompletAni stop():state:" + indexState +":heroID:"+ heroID);
		switch (indexState)
		{
		case STATE_ATTACK_START:
			if (state == STATE_DIE_START || state == STATE_DIE_END)
			{
				break;
			}
			setState(STATE_ATTACK_END);
			fireBulletComplet();
			break;
		case STATE_ATTACK_END:
			break;
		case STATE_DIE_START:
			aniObj.animation.Stop();
			setState(STATE_DIE_END);
			break;
		case STATE_JUMP:
			setState(STATE_IDLE);
			break;
		case STATE_STRUMBLUE:
			if (heroID == GameDataManager.HERO_TS)
			{
				heroController.tommyFireComplete();
			}
			else
			{
				checkNpcTime = 0;
				checkFlag = false;
				setState(STATE_IDLE);
			}
			break;
		}
	}
	
	public virtual void fireBullet()
	{
	}
	
	public virtual void fireBullet2()
	{
	}
	
	public virtual void fireBulletComplet()
	{
	}
	
	protected bool attackAniPauseFlag;
	public bool AttackAniPauseFlag
	{
		get { return attackAniPauseFlag; }
		set { attackAniPauseFlag = value; }
	}
	
	/// <summary>
	/// Freezes the attack clip by setting its speed to zero while HeroController reports fire held;
	/// the flag stops repeat pauses until attackAniRestart.
	/// </summary>
	public virtual void attackAniPause()
	{
		if (heroController.PressFire && !attackAniPauseFlag)
		{
			attackAniPauseFlag = true;
			aniObj.animation[aniList[ANI_ATTACK]].speed = 0f;
		}
	}
	public virtual void attackAniRestart()
	{
		attackAniPauseFlag = false;
		aniObj.animation[aniList[ANI_ATTACK]].speed = 1f;
	}
	
	public virtual void attackAniComplete()
	{
		if (heroID == GameDataManager.HERO_TS)
		{
			heroController.tommyFireComplete();
		}
		else
		{
			completeAni(state);
		}
	}
	
	public virtual void setHurt(int aLevel, float hurtValue)
	{
		setHurt(aLevel, hurtValue, 1);
	}
	/// <summary>
	/// Ignored while dying. Example: with hp 30 and a computed damage of 45, the number shown is
	/// -30, hp is clamped to 0 and the fall starts. Knockback only starts if the hero survives and
	/// is not already in one.
	/// </summary>
	public virtual void setHurt(int aLevel, float hurtValue, float division)
	{
		if (state == STATE_DIE_START || state == STATE_DIE_END)
		{
			return;
		}
		
		attackerLevel = aLevel;
		
		float amountOfDamage = Util.getDamage(attackerLevel, hurtValue, levelInfo.Dp, levelInfo.Hp) / division;
		if (amountOfDamage >= 1)
		{
			particleManager.createParticle(GameDataManager.PARTICLE_NUMBER_HERO, topObj, (amountOfDamage > hp) ? (int)(-hp) : (int)(-amountOfDamage));
		}
		if (visibleHpText) {
			damageText.text = amountOfDamage.ToString();
			damageText.Commit();
		}
		hp -= amountOfDamage;
		if (hp <= 0) {
			hp = 0;
			setState(STATE_DIE_START);
			
		}
		refreshHpBar();
		if (stateHurt == HURT_NONE && hp > 0)
		{
			setStateHurt(HURT_START);
		}
		
	}
	
	/// <summary>
	/// Applies the full hit through setHurt, then fires bullet type 16 at targetObj carrying the
	/// damage divided by division.
	/// </summary>
	public virtual void setHpSuck(int aLevel, float hurtValue, float division, GameObject targetObj)
	{
		setHurt(aLevel, hurtValue);
		float amountOfDamage = Util.getDamage(attackerLevel, hurtValue, levelInfo.Dp, levelInfo.Hp) / division;
		bulletManager.createBulletHero(16, 0, levelInfo.Level, amountOfDamage, hurtPositObj.transform.position, targetObj);
	}
	
	/// <summary>
	/// Uses the same damage formula with the healer's level and this hero's defense and hp; the
	/// result is split by division.
	/// </summary>
	public void setPipiHealing(int healLevel, float healValue, float division)
	{
		float healingValue = Util.getDamage(healLevel, healValue, levelInfo.Dp, levelInfo.Hp) / division;
		Util.print(className, "setPipiHealing::" + healingValue + ":healingNum:" + attackNum);
		setHealing(healingValue);
	}
	
	/// <summary>
	/// Ignored while dying. hp is capped at hpMax, so healing with hpMax always refills it.
	/// </summary>
	public void setHealing(float healingValue)
	{
		if (state == STATE_DIE_START || state == STATE_DIE_END)
		{
			return;
		}
		
		Util.print(className, "setHealing::" + healingValue);
		if (healingValue >= 1)
		{
			particleManager.createParticle(GameDataManager.PARTICLE_NUMBER_HERO, topObj, (int)healingValue);
		}
		hp += healingValue;
		
		if (hp > hpMax)
		{
			hp = hpMax;
		}
		refreshHpBar();
	}
	
	public void usePotion()
	{
		if (state == STATE_DIE_START || state == STATE_DIE_END || state == STATE_READY || state == STATE_READY_MOVE)
		{
			return;
		}
		setHealing(hpMax);
		setParticleHealing(true);
	}
	
	public void initHeroValue()
	{
		setHealing(hpMax);
	}
	
	/// <summary>
	/// The bar's x scale is the hp fraction; for example, 40 of 80 gives 0.5. With text shown, it
	/// reads hp/max/attack/defense, buff values included while a buff lasts.
	/// </summary>
	public virtual void refreshHpBar()
	{
		if (hpbar == null)
		{
			genHpbar();
		}
		
		hpbar.transform.localScale = new Vector3(hp/hpMax, hpbar.transform.localScale.y, hpbar.transform.localScale.z);
		
		if (visibleHpText)
		{
			if (buffFlag)
			{
				hpText.text = (int)hp + "/" + (int)hpMax + "/" + ((int)attackPower + (int)buffAttackValue) + "/" + ((int)defensePower + (int)buffDefenseValue);
			}
			else
			{
				hpText.text = (int)hp + "/" + (int)hpMax + "/" + (int)attackPower + "/" + (int)defensePower;
			}
			hpText.Commit();
		}
	}
	
	/// <summary>
	/// Ignored while dying. Only one particle shows, matching whichever of the two values alone is
	/// positive. Either way the buff timer starts and the values stay until it expires.
	/// </summary>
	public void setBuff(float buffPowerValue, float buffDefenseValue)
	{
		if (state == STATE_DIE_START || state == STATE_DIE_END)
		{
			return;
		}
		Util.print(className, "setBuff:power:" + buffPowerValue + ":defense:" + buffDefenseValue);
		this.buffAttackValue = buffPowerValue;
		this.buffDefenseValue = buffDefenseValue;
		if (buffAttackValue > 0 && buffDefenseValue <= 0)
		{
			particleManager.createParticle(GameDataManager.PARTICLE_EL_BUFF_AP, hurtPositObj, indexGrowUp);
		}
		else if (buffAttackValue <= 0 && buffDefenseValue > 0)
		{
			particleManager.createParticle(GameDataManager.PARTICLE_EL_BUFF_DP, hurtPositObj, indexGrowUp);
		}
		setParticleBuff(true);
		refreshHpBar();
	}
	
	/// <summary>
	/// Returns a percentage; for example, hp 25 of 100 gives 25.
	/// </summary>
	public float getHP()
	{
		return hp/hpMax * 100f;
	}
	
	public int getStateHurt()
	{
		return stateHurt;
	}
	
	/// <summary>
	/// START resets the pushed distance and tints every skinned material red. END restores the
	/// saved colours and returns straight to NONE, so a new hit can start another knockback.
	/// </summary>
	public virtual void setStateHurt(int index)
	{
		stateHurt = index;
		switch (stateHurt)
		{
		case HURT_NONE:
			
			break;
		case HURT_START:
			hurtDistance = 0;
			hurtDistanceMax = 0.02f;
			
			if (skinnedMeshRenderer != null && skinnedMeshRenderer.Length > 0)
			{
				for (int i=0;i < skinnedMeshRenderer.Length;i++)
				{
					skinnedMeshRenderer[i].material.color = hurtColor;
				}
			}
			break;
		case HURT_END:
			if (skinnedMeshRenderer != null && skinnedMeshRenderer.Length > 0)
			{
				for (int i=0;i < skinnedMeshRenderer.Length;i++)
				{
					skinnedMeshRenderer[i].material.color = skinColor[i];
				}
			}
			stateHurt = HURT_NONE;
			break;
		}
	}
	
	/// <summary>
	/// Stores the healer's level and power for the ticks that checkAll applies over the 3-second
	/// window.
	/// </summary>
	public void setHealingFromPipi(int hLevel, float hPower)
	{
		healerLevel = hLevel;
		healingPower = hPower;
		setParticleHealing(true);
	}
	
	/// <summary>
	/// Turning on restarts the window and tick count and spawns a shot particle; turning off only
	/// stops ticks and hides the effect.
	/// </summary>
	public void setParticleHealing(bool flag)
	{
		particle_flag = flag;
		if (particle_flag)
		{
			particleTime = 0;
			attackNum = 0;
			particleManager.createParticle(GameDataManager.PARTICLE_PIPI_SHOT, hurtPositObj, indexGrowUp);
		}
		particle_healing.SetActiveRecursively(flag);
	}
	
	/// <summary>
	/// Turning off also zeroes both buff values, so refreshHpBar no longer adds them.
	/// </summary>
	public void setParticleBuff(bool flag)
	{
		buffFlag = flag;
		if (buffFlag)
		{
			buffTime = 0;
		}
		else
		{
			buffAttackValue = 0;
			buffDefenseValue = 0;
		}
	}
	
	/// <summary>
	/// Shows or hides the upgrade effect and restarts its one-second timer.
	/// </summary>
	public void setParticleUpgrade(bool flag)
	{
		upgradeFlag = flag;
		upgradeTime = 0;
		particle_upgrade.SetActiveRecursively(upgradeFlag);
	}
	
	
	public virtual void growup_init()
	{
		indexGrowUp = 0;
		refreshHeroInfo(true);
	}
	
	/// <summary>
	/// Steps grow-up by one, capped at 5, refills hp with the new stats, and plays the jump clip,
	/// whose completion returns to idle.
	/// </summary>
	public virtual void growupIncrease()
	{
		indexGrowUp++;
		if (indexGrowUp >= 6)
		{
			indexGrowUp = 5;
		}
		
		refreshHeroInfo(true);
		
		setState(STATE_JUMP);
	}
	
	/// <summary>
	/// Adds several steps at once; values of 6 or more are set to 5, and the jump is optional.
	/// </summary>
	public virtual void growup(int addGrowupValue, bool jumpFlag)
	{
		indexGrowUp += addGrowupValue;
		if (indexGrowUp >= 6)
		{
			indexGrowUp = 5;
		}
		
		refreshHeroInfo(true);
		
		if (jumpFlag)
		{
			setState(STATE_JUMP);
		}
	}

	/// <summary>
	/// Stats are the level values divided by the GROWUP_ tables for this hero and step, and the
	/// model is scaled by GROWUP_SIZE. With resetHpFlag false only the max changes, not the current
	/// hp. The bar is then moved to the new height of "top".
	/// </summary>
	public virtual void refreshHeroInfo(bool resetHpFlag)
	{
		hpMax = levelInfo.Hp / GameDataManager.GROWUP_VALUE_HP[heroID, indexGrowUp];
		if (resetHpFlag)
		{
			hp = levelInfo.Hp / GameDataManager.GROWUP_VALUE_HP[heroID, indexGrowUp];
		}
		attackPower = levelInfo.Ap / GameDataManager.GROWUP_VALUE_AP[heroID, indexGrowUp];
		defensePower = levelInfo.Dp / GameDataManager.GROWUP_VALUE_DP[heroID, indexGrowUp];
		
		
		aniObj.transform.localScale = baseScale * GameDataManager.GROWUP_SIZE[heroID, indexGrowUp];
		
		refreshHpBar();
		
		hpbar.transform.position = topObj.transform.position + new Vector3(-0.1f,0,0);
	}
	
	/// <summary>
	/// Example: attack 50 and defense 10 give Random.Range(40, 50) - 10, between 30 and 40. The
	/// hero's level is the lower bound, so a level of 35 would raise any lower roll to 35.
	/// </summary>
	public float getAttackValue()
	{
		float attackValue = levelInfo.Level;
		float randomValue = Random.Range(attackPower - defensePower, attackPower) - defensePower;
		if (attackValue < randomValue)
		{
			attackValue = randomValue;
		}
		return attackValue;
	}
	
	public virtual void moveStepLeft()
	{
		
	}
	
	public virtual void moveStepRight()
	{
		
	}
	

}
