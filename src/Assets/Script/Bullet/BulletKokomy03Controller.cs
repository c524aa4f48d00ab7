/*
 * Drops a three-sprite shot straight down to the height where its target stood at launch. On
 * arrival it replaces itself with bullet hero 22, which carries the same level, power and attack
 * area. setState(1) picks the sprite names and a fall speed, then switches to STATE_ON. LateUpdate
 * moves the shot each frame until it reaches the target's y, and setState(4) plays a sound,
 * deletes this bullet and spawns the next.
 */
using UnityEngine;

/// <summary>
/// Bullet kokomy03のクラス
/// 
/// </summary>
public class BulletKokomy03Controller : BulletHeroController {
	
	// クラス名
	const string		className 		= 	"BulletKokomy03Controller";
	public string[] 	spriteNames;
	// タイプ変更プロパティ
	public override int Type {
		get {return type;}
		set {
			type = value;
			// サイズ
			getSprite();
			// Types 0 to 5 scale all three sprites from 0.55 to 0.8 in 0.05 steps; other values
			// keep the scale.
			switch(type) {
			case 0:
				// レベル1
				sprite.scale =  		new Vector3(0.55f, 0.55f, 0.55f);
				spriteLeft.scale = 		new Vector3(0.55f, 0.55f, 0.55f);
				spriteRight.scale = 	new Vector3(0.55f, 0.55f, 0.55f);
				break;
			case 1:
				// レベル2
				sprite.scale = 			new Vector3(0.6f, 0.6f, 0.6f);
				spriteLeft.scale = 		new Vector3(0.6f, 0.6f, 0.6f);
				spriteRight.scale = 	new Vector3(0.6f, 0.6f, 0.6f);
				break;
			case 2:
				// レベル3
				sprite.scale = 			new Vector3(0.65f, 0.65f, 0.65f);
				spriteLeft.scale = 		new Vector3(0.65f, 0.65f, 0.65f);
				spriteRight.scale = 	new Vector3(0.65f, 0.65f, 0.65f);
				break;
			case 3:
				// レベル4
				sprite.scale = 			new Vector3(0.7f, 0.7f, 0.7f);
				spriteLeft.scale = 		new Vector3(0.7f, 0.7f, 0.7f);
				spriteRight.scale = 	new Vector3(0.7f, 0.7f, 0.7f);
				break;
			case 4:
				// レベル5
				sprite.scale = 			new Vector3(0.75f, 0.75f, 0.75f);
				spriteLeft.scale = 		new Vector3(0.75f, 0.75f, 0.75f);
				spriteRight.scale = 	new Vector3(0.75f, 0.75f, 0.75f);
				break;
			case 5:
				// レベル6
				sprite.scale = 			new Vector3(0.8f, 0.8f, 0.8f);
				spriteLeft.scale = 		new Vector3(0.8f, 0.8f, 0.8f);
				spriteRight.scale = 	new Vector3(0.8f, 0.8f, 0.8f);
				break;
			}
		}
	}
	private Vector3 targetPosit;
	private Vector3 rotateSpeed = new Vector3(0, 720, 0), moveDistance;
	private tk2dSprite sprite, spriteLeft, spriteRight;
	private float attackAreaFront	= 0.3f;
	private float attackAreaBack	= 0.3f;
	
	/**
	 * Start
	 */
	void Start () {
		getSprite();
		bulletID = 21;
		attackRange = GameDataManager.getFriendInfo(7).AttackRange;
		// The area is read from friend info 7 for both sides and passed on to bullet 22.
		attackAreaFront = GameDataManager.getFriendInfo(7).AttackArea;
		attackAreaBack = attackAreaFront;
		
		StartBullet();
	}

	private void getSprite() {
		if(sprite == null) {
			// The three named children must exist; they are looked up once and cached.
			sprite = transform.FindChild("sprite_center").GetComponent<tk2dSprite>();
			spriteLeft = transform.FindChild("sprite_left").GetComponent<tk2dSprite>();
			spriteRight = transform.FindChild("sprite_right").GetComponent<tk2dSprite>();
		}
	}
	
	public override void setInfo(int typeValue, Vector3 startPosit, GameObject targetObjectValue, int attackerLevelV, float attackPowerValue, float front, float back) {
		base.setInfo(typeValue, startPosit, targetObjectValue, attackerLevelV, attackPowerValue, front, back);
		
		// The target position is captured once; later movement of the target is not followed.
		targetPosit = targetObject.transform.position;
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

			// Only height is compared; moveSpeed has no x part, so the shot lands straight below
			// its start.
			if(trans.position.y <= targetPosit.y) {
				// ターゲットの位置まで到達したら
				setState(STATE_END);
			}
			
			break;
		case 3:
			// 停止
			break;
		case 4:
			// 爆発
			break;
		}
	}
	public override void setState(int indexState) {
		state=indexState;
		switch(state) {
		case 1:
			// The index is 0 to 2, and the sprites take consecutive names: for example, 1 gives
			// center 1, left 2 and right 0. spriteNames needs at least three entries.
			int randomPosit = Random.Range(0, 3);
			if(sprite != null) {
				sprite.SetSprite(spriteNames[randomPosit]);
			}
			if(spriteLeft != null) {
				spriteLeft.SetSprite(spriteNames[(randomPosit + 1) % 3]);
			}
			if(spriteRight != null) {
				spriteRight.SetSprite(spriteNames[(randomPosit + 2) % 3]);
			}
			// The fall speed is between 1.0 and 1.5 units per second, downward.
			moveSpeed = new Vector3(0, Random.Range(-1.0f, -1.5f), 0);
			rotateSpeed = new Vector3(0, 0, Random.Range(360.0f, 720.0f));
			if(Random.Range(0, 2) == 0) {
				rotateSpeed = -rotateSpeed;
			}
			
			setState(STATE_ON);
			break;
		case 4:
			soundManager.playEffect(54);
			
			// This bullet is deleted before its follow-up is created at the same position.
			bulletManager.deleteBulletHero(bulletID, trans);
			bulletManager.createBulletHero(22, 0, attackerLevel, attackPower, trans.position,
			                               gameObject, attackAreaFront, attackAreaBack);
			break;
		}
	}
}
