/*
 * Throws an NPC bottle from its launch point toward a target's x along a curved path, turning it
 * in flight, and splashes heroes near where it lands. The Type setter sizes the sprite by type,
 * and setInfo fixes the end points and the flight time. setState(STATE_START) sets the launch
 * rotation and clock. LateUpdate then moves the bottle while still in STATE_START until
 * journeyTime has passed. STATE_END then plays a sound, hurts heroes in an x window, spawns a
 * particle and deletes the bottle.
 */
using UnityEngine;

public class BulletBottle01Controller : BulletNpcController { 
	private const string className = "BulletBottle01Controller";

	private Vector3 targetPositStart;
	private Vector3 targetPositEnd;
	private Vector3 targetPositMiddle;
	private Vector3 moveDistance;
	private Vector3 centerPosit;
	private float journeyTime = 1.0F;
	
	private float startTime;
	
	private tk2dSprite sprite;
	
	private float attackAreaFront = 0.1f;
	private float attackAreaBack = 0.1f;
	
	private Vector3 riseRelCenter;
	private Vector3 setRelCenter;
	private float fracComplete;
	private float radian;
	private Vector3 rotateSpeed = new Vector3(0, 0, 180);
	
	public override int Type {
		get {
			return type;
		}
		set {
			type = value;
			getSprite();
			// Types 0 to 5 get a fixed scale; any other value leaves the sprite's scale unchanged.
			switch(type) {
			case 0:
				sprite.scale = new Vector3(0.3f, 0.3f, 0.3f);
				break;
			case 1:
				sprite.scale = new Vector3(0.3f, 0.3f, 0.3f);
				break;
			case 2:
				sprite.scale = new Vector3(0.4f, 0.4f, 0.4f);
				break;
			case 3:
				sprite.scale = new Vector3(0.5f, 0.5f, 0.5f);
				break;
			case 4:
				sprite.scale = new Vector3(0.55f, 0.55f, 0.55f);
				break;
			case 5:
				sprite.scale = new Vector3(0.6f, 0.6f, 0.6f);
				break;
			}
		}
	}

	void Start() {
		bulletID = 0;
		attackRange = GameDataManager.getNpcInfo(2).AttackRange/3;
		attackAreaFront = GameDataManager.getNpcInfo(2).AttackArea;
		attackAreaBack = attackAreaFront;

		moveSpeed = new Vector3(1.5f, 0, 0);

		StartBullet();
		
		Util.print(className, "attackRange:::"+attackRange);
	}

	public override void setInfo(int typeValue, Vector3 startPosit, GameObject targetObjectValue, int attackerLevelV, float attackPowerValue) {
		base.setInfo(typeValue, startPosit, targetObjectValue, attackerLevelV, attackPowerValue);
		
		targetPositStart = trans.position;
		// The end point keeps the target's x and z but sits at height 0; a null targetObject
		// throws a NullReferenceException here.
		targetPositEnd = new Vector3(targetObject.transform.position.x, 0, targetObject.transform.position.z);
		centerPosit = (targetPositStart + targetPositEnd) * 0.5f + new Vector3(0, 1.5f, 0);

		if (attackRange <= 0) attackRange = GameDataManager.getNpcInfo(2).AttackRange/3;

		// Flight time in seconds; for example, a 3-unit throw at attackRange 1.5 takes 2 s.
		journeyTime = (targetPositEnd-targetPositStart).magnitude/attackRange;
		Util.print(className, "journeyTime:::"+journeyTime+":attackRange:"+attackRange);
		
		transform.eulerAngles = new Vector3(0,0,90);
	}
	
	private void getSprite() {
		if (sprite == null) {
			// Cached after the first lookup so repeated Type sets reuse the component.
			sprite = GetComponent<tk2dSprite>();
		}
	}

	void Update() {

	}

	void LateUpdate() {
		switch(state) {
		case STATE_INIT:
			break;
		case STATE_START:
			// The path is built around the midpoint lowered by 0.1. Start and end, taken relative
			// to that point, are spherically interpolated, and the midpoint is added back, so the
			// path bows instead of running straight. Slerp clamps fracComplete at 1.
			targetPositMiddle = (targetPositStart + targetPositEnd) * 0.5f;
			targetPositMiddle -= new Vector3(0, 0.1f, 0);
			
			riseRelCenter = targetPositStart - targetPositMiddle;
			setRelCenter = targetPositEnd - targetPositMiddle;
			fracComplete = (Time.time - startTime) / journeyTime;

			trans.position = Vector3.Slerp(riseRelCenter, setRelCenter, fracComplete); 
			trans.position += targetPositMiddle;
			radian = 0;
			if (Time.time - startTime >= journeyTime) {
				setState(STATE_END);
			} else {
				// While z is from 270 up to 360, the bottle turns at 180 degrees per journeyTime.
				// With journeyTime 2 that is 90 degrees per second, so it passes 360 after 1 s,
				// halfway through the flight.
				if (trans.eulerAngles.z < 360 && trans.eulerAngles.z >= 270) {
					transform.Rotate(rotateSpeed/journeyTime * Time.deltaTime);
				} else {
					radian = Mathf.Atan2(targetPositEnd.y-trans.position.y, targetPositEnd.x-trans.position.x);
					// Converts the heading to the landing point into degrees from 0 to 360; for
					// example, an Atan2 result of -30 degrees becomes 330.
					float degree = radian*57.29578f;
					if (degree < 0) degree = 360 + degree;

					// Keeps turning, capped at 90, until within 5 degrees of the heading, then
					// snaps to it.
					if (Mathf.Abs(trans.eulerAngles.z-degree) >= 5) {
						transform.Rotate(rotateSpeed/journeyTime * Time.deltaTime);
						if (trans.eulerAngles.z >= 90) trans.eulerAngles = new Vector3(0, 0, 90);
					} else {
						trans.eulerAngles = new Vector3(0, 0, degree);
					}
				}
			}
			break;
		case STATE_ON:
			break;
		case STATE_COMPLETE:
			break;
		case STATE_END:
			break;
		}
	}

	public override void setState(int indexState) {
		state = indexState;
		
		switch(state) {
		case STATE_INIT:
			break;
		case STATE_START:
			trans.eulerAngles = new Vector3(0, 0, 270);
			startTime = Time.time;
			particleManager.createParticle(GameDataManager.PARTICLE_BOTTLE_SHOT, gameObject, type);
			break;
		case STATE_ON:
			break;
		case STATE_COMPLETE:
			break;
		case STATE_END:
			soundManager.playEffect(37);
			CharHeroController[] herosAll = heroController.getHerosListAll();
			if (herosAll != null && herosAll.Length > 0) {
				for(int i=0; i<herosAll.Length; i++) {
					CharHeroController aChar = herosAll[i];
					if (aChar != null) {
						if (aChar.Trans.position.x >= trans.position.x-attackAreaFront) {
							if (aChar.Trans.position.x <= trans.position.x+attackAreaBack) {
								aChar.setHurt(attackerLevel, attackPower);
							}
						}
					}
				}
			}
			particleManager.createParticle(GameDataManager.PARTICLE_BOTTLE_HURT, gameObject);
			bulletManager.deleteBulletNpc(bulletID, trans);
			break;
		}
	}


	public void itweenComplete(string index) {
		int indexValue = int.Parse(index);
		switch(indexValue) {
		case 1:
			setState(BulletController.STATE_ON);
			break;
		case 2:
			setState(BulletController.STATE_END);
			break;
		}
	}
}
