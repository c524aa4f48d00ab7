/*
 * Supplies the shared lifecycle for hero-side bullets. Awake caches scene managers, setInfo loads
 * the type, position, target and damage data, and setState drives the states: state 1 passes
 * straight to STATE_ON and state 4 returns the object through bulletManager. enableBullet and
 * disableBullet reset a pooled instance for reuse, and checkNpc lets subclasses look for a new
 * target on a 0.1 s throttle.
 */
using UnityEngine;

/// <summary>
/// Bullet heroのクラス
/// 
/// </summary>
public class BulletHeroController : BulletController {
	
	public const int ABU_1 = GameDataManager.BULLET_ABU_01;
	public const int ABU_2 = GameDataManager.BULLET_ABU_02;
	public const int ABU_3 = GameDataManager.BULLET_ABU_03;
	public const int STATE_FIRE = STATE_ON;
	
	public override int Type {
		get {return type;}
		set {type = value;}
	}

	protected CharNpcController npcController;
	protected EnemyManager enemyManager;
	// 弾の開始位置
	protected Vector3 startposit;
	protected float checkTime, checkTimeMax = 0.1f;
	// サウンドマネージャー
	protected GameSoundManager soundManager;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake() {
		// Caches trans and the managers on the object named "Game". setInfo writes trans.position,
		// so Awake must run first.
		trans = transform;
		bulletManager = GameObject.Find("Game").GetComponent<BulletManager>();
		particleManager = GameObject.Find("Game").GetComponent<ParticleManager>();
		enemyManager = GameObject.Find("Game").GetComponent<EnemyManager>();
	}

	// 弾の初期化
	public void StartBullet() {
		soundManager = GameObject.Find("sound").GetComponent<GameSoundManager>();
		setState(STATE_START);
	}

	/// <summary>
	/// プールしてある弾を使う場合
	/// </summary>
	public override void enableBullet() {
		moveRange = 0;
		if(!gameObject.active) {
			gameObject.SetActiveRecursively(true);
		}

		setState(STATE_START);
	}
	
	public override void disableBullet() {
		// 各パラメーターを初期化
		targetObject = null;
		npcController = null;
		
		// Targets are cleared before deactivation so a reused bullet does not keep an old enemy.
		gameObject.SetActiveRecursively(false);
		
		// 弾の状態を初期化
		setState(STATE_INIT);
	}

	/// <summary>
	/// 攻撃データ設定
	/// </summary>
	public override void setInfo(int typeValue, Vector3 startPosit, GameObject targetObjectValue,
	                             int attackerLevelV, float attackPowerValue) {
		// Short form with no front or back attack range.
		setInfo(typeValue, startPosit, targetObjectValue, attackerLevelV, attackPowerValue, 0, 0);
	}
	
	/// <summary>
	/// 攻撃データ設定
	/// </summary>
	public override void setInfo(int typeValue, Vector3 startPosit, GameObject targetObjectValue,
	                             int attackerLevelV, float attackPowerValue, float arangeFront, float arangeBack) {
		// 種類指定
		Type = typeValue;
		// 位置指定
		trans.position = startPosit;
		// The launch point is kept so subclasses can measure how far the bullet has travelled.
		startposit = startPosit;
		// 攻撃対象設定
		targetObject = targetObjectValue;
		attackPower = attackPowerValue;
		attackerLevel = attackerLevelV;
		// チェック時間初期化
		moveRange = 0;
		// Starting at checkTimeMax makes the first checkNpc call search at once instead of waiting
		// 0.1 s.
		checkTime = checkTimeMax;
		if(targetObject != null) {
			// The controller is looked for on the target's parent first, then on the target
			// itself.
			npcController = targetObject.transform.parent.gameObject.GetComponent<CharNpcController>();
			if(npcController == null) {
				npcController = targetObject.GetComponent<CharNpcController>();
			}
		}
		// 攻撃範囲を指定
		this.attackRangeFront = arangeFront;
		this.attackRangeBack = arangeBack;
	}
	/// <summary>
	/// LateUpdateBullet
	/// </summary>
	public void LateUpdateBullet() {
		
		switch(state) {
		case 0:
			// 停止中
			
			break;
		case 1:
			// 初期化
			
			break;
		case 2:
			// 移動
			
			break;
		case 3:
			// 停止
			break;
		}
	}
	
	public override int getState() {
		return state;
	}
	/// <summary>
	/// 攻撃対象のチェック
	/// </summary>
	public virtual void checkNpc() {
		if(checkTime >= checkTimeMax) {
			checkTime = 0;
			targetObject = enemyManager.getTargetNpc(trans.position.x, 0.3f);
			if(targetObject != null) {
				npcController = targetObject.GetComponent<CharNpcController>();
			}
		} else {
			checkTime += Time.deltaTime;
		}
	}
	public override void setState(int indexState) {
		state=indexState;
		switch(state) {
		case 0:
			break;
		case 1:
			// Chains straight to STATE_ON. The call is virtual, so an override's handling of
			// STATE_ON runs too.
			setState(STATE_ON);
			break;
		case 2:
			break;
		case 3:
			break;
		case 4:
			bulletManager.deleteBulletHero(bulletID, trans);
			break;
		}
	}
}
