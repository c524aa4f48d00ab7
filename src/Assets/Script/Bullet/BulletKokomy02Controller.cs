/*
 * Runs a ground effect that opens by sliding its clipped sprite into view, hits enemies around it
 * every 0.2 s for 3 s, then slides shut and deletes itself. setState only resets fields for each
 * phase and does not chain from 1 to STATE_ON. LateUpdate advances the phase and calls setState
 * when a step finishes. checkNpcBottom hands this bullet to each nearby enemy through
 * setHurtBottom.
 */
using UnityEngine;

/// <summary>
/// Bullet kokomy02のクラス
/// 
/// </summary>
public class BulletKokomy02Controller : BulletHeroController {
	// クラス名
	const string		className 		= 	"BulletKokomy02Controller";
	const float attackTimeMax = 3;
	private float attackTime, attackCheckTime;
	Vector3 moveDistance;
	public tk2dClippedSprite sprite, spriteUp;
	private Color32 baseColor = Color.white;

	/**
	 * Start
	 */
	void Start () {
		// Captured so setState(1) can restore spriteUp's alpha before it fades again.
		baseColor = (Color32)spriteUp.color;
		bulletID = 6;
		attackRange = GameDataManager.getFriendInfo(6).AttackRange;
		attackArea = GameDataManager.getFriendInfo(6).AttackArea;
		moveSpeed = new Vector3(1.5f, 0, 0);
		
		StartBullet();
	}

	public override void setInfo(int typeValue, Vector3 startPosit, GameObject targetObjectValue, int attackerLevelV, float attackPowerValue, float front, float back) {
		// The effect is placed at ground height y 0 and z -2.01, whatever the incoming y.
		base.setInfo(typeValue, new Vector3(startPosit.x, 0, -2.01f), targetObjectValue, attackerLevelV, attackPowerValue, front, back);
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
		case 0:
			// 停止中
			
			break;
		// Opening: ClipRect y slides from 1 to 0 at 2 per second, about 0.5 s, and is then clamped
		// at 0.
		case 1:
			// 初期化
			if(spriteUp.color.a > 0) {
				spriteUp.color -= new Color(0, 0, 0, 2 * Time.deltaTime);
			}

			if(sprite.ClipRect.y <= 0.0f) {
				sprite.ClipRect = new Rect(0, 0, 1, 1);
				setState(STATE_ON);
			} else {
				sprite.ClipRect = new Rect(0, sprite.ClipRect.y - 2.0f * Time.deltaTime, 1, 1);
			}
			break;
		case 2:
			// 見せる
			if(spriteUp.color.a > 0) {
				spriteUp.color -= new Color(0, 0, 0, 2 * Time.deltaTime);
			}

			if(attackTime >= attackTimeMax) {
				setState(STATE_COMPLETE);
			} else {
				attackTime += Time.deltaTime;
				// Checks run on the first frame and then every 0.2 s of attackTime, about 15 over
				// attackTimeMax 3 s.
				if(attackCheckTime <= attackTime) {
					attackCheckTime += 0.2f;
					checkNpcBottom();
				}
			}
			break;
		case 3:
			// 閉まう
			if(sprite.ClipRect.y <= -1.0f) {
				sprite.ClipRect = new Rect(0, -1, 1, 1);
				setState(STATE_END);
			} else {
				sprite.ClipRect = new Rect(0, sprite.ClipRect.y - 2.0f * Time.deltaTime, 1, 1);
			}
			break;
		case 4:
			// 消滅
			break;
		}
	}
	public void checkNpcBottom() {
		GameObject[] controllerList = enemyManager.getTargetNpcList(trans.position.x, attackArea, attackArea);
		if(controllerList != null && controllerList.Length > 0) {
			CharNpcController controller;
			for(int i = 0; i < controllerList.Length; i++) {
				controller = controllerList[i].GetComponent<CharNpcController>();
				// Enemies already flagged by getHurtBottom are skipped, so repeated checks do not
				// set them again.
				if(!controller.getHurtBottom()) {
					controller.setHurtBottom(true, this, attackerLevel, attackPower);
				}
			}
		}
	}

	public override void setState(int indexState) {
		state=indexState;
		switch(indexState) {
		case 0:
			break;
		case 1:
			spriteUp.color = baseColor;
			if(sprite != null) {
				sprite.ClipRect = new Rect(0, 1, 1, 1);
			}
			break;
		case 2:
			attackTime = 0;
			attackCheckTime = 0;
			break;
		case 3:
			// Closing starts from 0 and slides to -1 in about 0.5 s before STATE_END.
			sprite.ClipRect = new Rect(0, 0, 1, 1);
			break;
		case 4:
			bulletManager.deleteBulletHero(bulletID, trans);
			break;
		}
	}
}
