/*
 * Moves a boss projectile on a randomized ballistic arc with gravity 1.8 and a narrower speed
 * range, then damages heroes around where it lands. setInfo sets the launch point and draws an
 * angle and a speed. setState(STATE_START) resets the clock, sets the transform to 270 degrees
 * about z and enters STATE_ON at once. LateUpdate advances the arc each frame. Reaching height 0
 * triggers STATE_END, which hurts heroes in an x window, spawns a hit particle and deletes the
 * bullet.
 */
using UnityEngine;

public class BulletBossMoongchiController : BulletNpcController { 
	private const string className = "BulletBossMoongchiController";

	public tk2dSprite bulletSprite;

	private Vector3 targetPositStart;
	private Vector3 targetPositEnd;
	private Vector3 targetPositMiddle;
	private Vector3 moveDistance;
	private Vector3 centerPosit;
	private float journeyTime = 1.0F;
	
	private float startTime;
	
	private float attackAreaFront = 0.1f;
	private float attackAreaBack = 0.1f;
	
	private float time;
	
	private Vector3 rotateSpriteSpeed = new Vector3(0, 0, 360);

	private float gravity = 1.8f;
	
	private float angle = 135;
	private float speed = 1;

	void Start() {
		bulletID = 6;
		attackRange = GameDataManager.getNpcInfo(9).AttackRange/2;
		attackAreaFront = GameDataManager.getNpcInfo(9).AttackArea;
		attackAreaBack = attackAreaFront;

		moveSpeed = new Vector3(1.5f, 0, 0);

		StartBullet();
		
		Util.print(className, "attackRange:::"+attackRange);
	}

	public override void setInfo(int typeValue, Vector3 startPosit, GameObject targetObjectValue, int attackerLevelV, float attackPowerValue) {
		base.setInfo(typeValue, startPosit, targetObjectValue, attackerLevelV, attackPowerValue);
		
		targetPositStart = trans.position;
		if (targetObject != null) {
			targetPositEnd = targetObject.transform.position;
		} else {
			float attackRangeMax = GameDataManager.getNpcInfo(9).AttackRange;
			targetPositEnd = new Vector3(targetPositStart.x-Random.Range(0.5f, attackRangeMax), 0, trans.position.z);
		}

		centerPosit = (targetPositStart + targetPositEnd) * 0.5f + new Vector3(0, 1.5f, 0);

		// Guards the journeyTime division: a non-positive attackRange, such as the field's default
		// before Start has set it, is replaced with half the data AttackRange.
		if (attackRange <= 0) attackRange = GameDataManager.getNpcInfo(9).AttackRange/2;

		journeyTime = (targetPositEnd-targetPositStart).magnitude/attackRange;
		Util.print(className, "journeyTime:::"+journeyTime+":attackRange:"+attackRange);

		angle = Random.Range(90f, 135f);
		// Speed scales both reach and peak height. At speed 1.8 and angle 90, the bullet rises
		// about 1.8²/(2·1.8) = 0.9 above its start before falling.
		speed = Random.Range(1.0f, 1.8f);
		Util.print(className, "attackPower:::"+attackPower+":attackLevel:"+attackerLevel);
	}
	
	void Update() {

	}

	void LateUpdate() {
		switch(state) {
		case STATE_INIT:
			break;
		case STATE_START:
			break;
		case STATE_ON:
			#region for physics/physX
			bulletSprite.transform.Rotate(rotateSpriteSpeed * Time.deltaTime);
			// time accumulates frame deltas from 0, so each frame recomputes the position from the
			// launch point instead of stepping from the previous position.
			time+=Time.deltaTime;
				
			float x = targetPositStart.x + speed*Mathf.Cos(angle*Mathf.Deg2Rad)*time;
			float y = targetPositStart.y + speed*Mathf.Sin(angle*Mathf.Deg2Rad)*time - (0.5f*gravity * Mathf.Pow(time, 2));
			trans.position = new Vector3(x, y, targetPositStart.z);

			// The break leaves the switch once STATE_END has run its hit logic within this same
			// frame.
			if (y <= 0) {
				setState(STATE_END);
				break;
			}
			#endregion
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
			time = 0;
			trans.eulerAngles = new Vector3(0, 0, 270);
			startTime = Time.time;
			setState(BulletController.STATE_ON);
			break;
		case STATE_ON:
			break;
		case STATE_COMPLETE:
			break;
		case STATE_END:
			CharHeroController[] herosAll = heroController.getHerosListAll();
			if (herosAll != null && herosAll.Length > 0) {
				for(int i=0; i<herosAll.Length; i++) {
					CharHeroController aChar = herosAll[i];
					if (aChar != null) {
						// A hero is hit when landing x - attackAreaFront <= hero x <= landing x +
						// attackAreaBack. Both sides equal AttackArea, so the window is symmetric
						// and ignores height.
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
