/*
 * Flies a projectile in an arc from its launch point to the ground under its target, then hands
 * off to a landing bullet. setInfo fixes the end points and derives journeyTime from the distance
 * and attackRange. setState(1) sets the start angle and time and switches to STATE_ON. LateUpdate
 * then moves the projectile along the arc and turns it each frame until the time is up, and
 * setState(4) spawns the follow-up bullet and deletes this one.
 */
using UnityEngine;

/// <summary>
/// Bullet hamburger_のクラス
/// 
/// </summary>
public class BulletHambugerController : BulletNpcController {
	
	// クラス名
	const string		className 		= 	"BulletHambugerController";
	
	// タイプ変更プロパティ
	public override int Type {
		get {return type;}
		set {
			type = value;
			// サイズ
			getSprite();
			// Types 0 to 5 scale the sprite from 0.6 to 1.0, with 0 and 1 sharing 0.6; other
			// values keep the current scale. getSprite caches the component on first use.
			switch(type) {
			case 0:
				// レベル1
				sprite.scale = new Vector3(0.6f, 0.6f, 0.6f);
				break;
			case 1:
				// レベル2
				sprite.scale = new Vector3(0.6f, 0.6f, 0.6f);
				break;
			case 2:
				// レベル3
				sprite.scale = new Vector3(0.7f, 0.7f, 0.7f);
				break;
			case 3:
				// レベル4
				sprite.scale = new Vector3(0.8f, 0.8f, 0.8f);
				break;
			case 4:
				// レベル5
				sprite.scale = new Vector3(0.9f, 0.9f, 0.9f);
				break;
			case 5:
				// レベル6
				sprite.scale = new Vector3(1.0f, 1.0f, 1.0f);
				break;
			}
		}
	}
	private Vector3 targetPositStart, targetPositEnd, targetPositMiddle;
	private Vector3 moveDistance, centerPosit, riseRelCenter, setRelCenter;
	// 飛んでいく時間
	private float journeyTime = 1.0f;
	private float startTime, fracComplete;
	private tk2dSprite sprite;
	private float attackAreaFront	= 0.1f;
	private float attackAreaBack	= 0.1f;
	
	private float radian;
	private Vector3 rotateSpeed = new Vector3(0, 0, 180);

	private void getSprite() {
		if(sprite == null) {
			sprite = GetComponent<tk2dSprite>();
		}
	}

	/**
	 * Start
	 */
	void Start () {
		bulletID = 1;
		// attackRange acts as a speed here: setInfo divides the flight distance by it.
		attackRange = GameDataManager.getNpcInfo(4).AttackRange/2.0f;
		attackAreaFront = GameDataManager.getNpcInfo(4).AttackArea;
		attackAreaBack = attackAreaFront;
		moveSpeed = new Vector3(1.5f, 0, 0);
		
		StartBullet();
		
		Util.print(className, "attackRange:::" + attackRange);
	}

	/// <summary>
	/// 攻撃データ設定
	/// </summary>
	public override void setInfo(int typeValue, Vector3 startPosit, GameObject targetObjectValue, int attackerLevelV, float attackPowerValue) {
		base.setInfo(typeValue, startPosit, targetObjectValue, attackerLevelV, attackPowerValue);
		// 開始点
		targetPositStart = trans.position;
		// 終了点
		targetPositEnd = new Vector3(targetObject.transform.position.x, 0.0f, targetObject.transform.position.z);
		centerPosit = (targetPositStart + targetPositEnd) * 0.5f;
		centerPosit += new Vector3(0, 1.5f, 0);
		
		// スピードを調整
		if(attackRange <= 0) {
			// Fallback for when attackRange is still 0 or less.
			attackRange = GameDataManager.getNpcInfo(4).AttackRange / 3.0f;
		}
		// Example: start (0,0,0), end (3,0,0) and attackRange 1.5 give a journeyTime of 2 s.
		journeyTime = (targetPositEnd - targetPositStart).magnitude/attackRange;
		Util.print(className, "journeyTime:::" + journeyTime + ":attackRange:" + attackRange);
		
		// 角度調整
		base.transform.eulerAngles = new Vector3(0, 0, 90);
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
			break;
		case 2:
			// 移動中
			targetPositMiddle = (targetPositStart + targetPositEnd) * 0.5f;
			// 少し下の位置を中央にする
			targetPositMiddle -= new Vector3(0, 0.1f, 0);

			// Slerping the start and end offsets around a point 0.1 below the midpoint bends the
			// path upward. For start (0,0) and end (3,0), the offsets (-1.5, 0.1) and (1.5, 0.1)
			// swing through about (0, 1.5), a peak near y 1.4. Slerp clamps the fraction at 1, so
			// the last frame lands on the end point.
			riseRelCenter = targetPositStart - targetPositMiddle;
			setRelCenter = targetPositEnd - targetPositMiddle;
			fracComplete = (Time.time - startTime) / journeyTime;
			
			trans.position = Vector3.Slerp(riseRelCenter, setRelCenter, fracComplete);
			trans.position += targetPositMiddle;
			
			radian = 0;
			
			// 移動開始時間とジャンプ時間の両方が終了したかどうか
			// ジャンプ時間分終了すると移動終了になる
			if (Time.time - startTime >= journeyTime) {
				setState(STATE_END);
			} else {
				// Spin phase: the z angle climbs from 270 at 180/journeyTime degrees per second.
				// With journeyTime 2 it passes 360 and wraps to 0 after about 1 s, and then the
				// aiming branch takes over.
				if(trans.eulerAngles.z >= 270 && trans.eulerAngles.z < 360) {
					// 270度から一周するまでは回転
					base.transform.Rotate (rotateSpeed/journeyTime * Time.deltaTime);
				} else {
					// 到達点に向けて方向を調整する
					radian= Mathf.Atan2(targetPositEnd.y - trans.position.y, targetPositEnd.x - trans.position.x);
					// Atan2 returns -180 to 180 degrees; negative values are shifted into 0 to 360
					// so they compare with eulerAngles.z. Within 5 degrees the angle snaps to the
					// aim; otherwise rotation continues but is capped at 90.
					float rotateDegree = radian * Mathf.Rad2Deg;
					if(rotateDegree < 0) {
						rotateDegree = 360 + rotateDegree;
					}
					
					if(Mathf.Abs(trans.eulerAngles.z - rotateDegree) < 5) {
						trans.eulerAngles = new Vector3(0, 0, rotateDegree);
					} else {
						base.transform.Rotate (rotateSpeed/journeyTime * Time.deltaTime);
						if(trans.eulerAngles.z >= 90) {
							trans.eulerAngles = new Vector3(0, 0, 90);
						}
					}
				}
			}
			
			break;
		case 3:
			break;
		case 4:
			break;
		}
	}
	public override void setState(int indexState) {
		state=indexState;
		switch(state) {
		case 0:
			break;
		case 1:
			// スタート
			trans.eulerAngles = new Vector3(0, 0, 270);
			// LateUpdate measures flight progress from startTime.
			startTime = Time.time;
			setState(STATE_ON);
			break;
		case 2:
			break;
		case 3:
			break;
		case 4:
			soundManager.playEffect(37);
			// Spawns bullet NPC 2, which matches the bulletID set by
			// BulletHambugerBottomController. It carries this type, level and power and is placed
			// just below the current position at z -2.01, before this bullet is deleted.
			bulletManager.createBulletNpc(2, type, attackerLevel, attackPower,
			            new Vector3(base.gameObject.transform.position.x, base.gameObject.transform.position.y-0.01f, -2.01f), base.gameObject);
			bulletManager.deleteBulletNpc(bulletID, trans);
			
			break;
		}
	}
	
	public void itweenComplete(string index) {
		int num = int.Parse(index);
		switch(num) {
		case 1:
			// 出現
			setState(STATE_ON);
			break;
		case 2:
			// 退場
			setState(STATE_END);
			break;
		}
	}
}
