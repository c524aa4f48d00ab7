/*
 * Fires a straight shot that moves along +x at 1.8 units per second and reveals its sprite by
 * sliding the clip rect. It hurts the tracked enemy once it passes that enemy's front, or ends
 * after covering attackRange. While it has no live target it calls checkNpc, which searches only
 * the range still left. setState adds particle effects and then defers to
 * BulletHeroController.setState.
 */
using UnityEngine;

/// <summary>
/// Bullet knightのクラス
/// 
/// </summary>
public class BulletKnightController : BulletHeroController {
	
	// クラス名
	const string		className 		= 	"BulletKnightController";

	private Vector3 moveDistance;
	public tk2dClippedSprite bullet;
	private Rect startRect = new Rect(0, 1, 1, 1);

	/**
	 * Start
	 */
	void Start () {
		bulletID = 12;
		getRange();
		moveSpeed = new Vector3(1.8f, 0, 0);
		
		StartBullet();
	}
	
	private void getRange() {
		if(attackRange <= 0) {
			attackRange = GameDataManager.getTommyInfo(1).AttackRange;
			Util.print(className, "getRange:::"+attackRange);
		}
	}
	
	/**
	 * Update
	 */
	void Update () {
	}
	
	/**
	 * LateUpdate
	 */
	void LateUpdate () {
		
		switch(state) {
		case 1:
			// 初期化
			
			break;
		case 2:
			// 移動
			moveDistance = moveSpeed * Time.deltaTime;
			trans.position += moveDistance;

			if(bullet.ClipRect.y <= 0) {
			} else {
				// ClipRect y goes from 1 (startRect, set on state 2) down to 0 at 5 per second,
				// which takes about 0.2 s.
				bullet.ClipRect = new Rect(0, bullet.ClipRect.y - 2.5f * 2 * Time.deltaTime, 1, 1);
			}
			
			if(targetObject != null && targetObject.active) {
				// An enemy in state 3, or a missing controller, drops the target, so the next
				// frame falls back to the range check.
				if(npcController != null && npcController.getState() != 3) {
					if(trans.position.x >= npcController.Front.transform.position.x) {
						// 敵に攻撃！
						if(npcController != null) {
							soundManager.playEffect(49);
							npcController.setHurt(attackerLevel, attackPower, 1.0f, 0.01f);
						}
						
						// 対象に近づいた時
						setState(STATE_END);
					}
				} else {
					targetObject = null;
					npcController = null;
				}
			} else {
				// 規定距離に到達したら終了
				moveRange += moveDistance.x;
				if(trans.position.x - startposit.x >= attackRange) {
					setState(STATE_END);
				} else {
					checkNpc();
				}
			}
			break;
		case 3:
			// 停止
			break;
		case 4:
			// 爆発
			break;
		}
		
		LateUpdateBullet();
	}
	/// <summary>
	/// 攻撃対象のチェック
	/// </summary>
	public override void checkNpc() {
		if(checkTime >= checkTimeMax) {
			checkTime = 0;
			float moveDistance = trans.position.x - startposit.x;
			// The search distance is the range left: with attackRange 3, after travelling 1 the
			// bullet searches 2 ahead.
			targetObject = enemyManager.getTargetNpc(trans.position.x, attackRange - moveDistance);
			if(targetObject != null) {
				npcController = targetObject.GetComponent<CharNpcController>();
			}
		} else {
			checkTime += Time.deltaTime;
		}
	}
	public override void setState(int indexState) {
		switch(indexState) {
		case 0:
			break;
		case 1:
			particleManager.createParticle(GameDataManager.PARTICLE_KNIGHT_SHOT, gameObject);
			break;
		case 2:
			bullet.ClipRect = startRect;
			break;
		case 4:
			if(targetObject != null && npcController != null) {
				particleManager.createParticle(GameDataManager.PARTICLE_KNIGHT_HURT, npcController.Front);
			}
			break;
		}
		// The base sets state. For 1 it calls setState(STATE_ON) virtually, so this override runs
		// again and resets ClipRect. For 4, the particle is placed before the base deletes the
		// bullet.
		base.setState(indexState);
	}
}
