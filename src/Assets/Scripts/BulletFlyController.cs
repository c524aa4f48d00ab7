/*
 * Drives an NPC bullet that poisons the hero it sits on. Entering STATE_ON plays a sound and
 * starts a three-second poison timer. LateUpdate keeps the bullet on the hero's TopObj and applies
 * damage ticks. When the timer runs out, STATE_END clears the poison and deletes the bullet.
 */
using UnityEngine;

public class BulletFlyController : BulletNpcController { 
	private const string className = "BulletFlyController";

	private tk2dSprite sprite;
	public tk2dSpriteAnimator ani;
	
	private Vector3 moveDistance;

	protected bool hurtPoisonFlag;
	protected int hurtPoisonNum;
	protected float hurtPoisonTime;
	protected float hurtPoisonTimeMax = 3f;
	protected float hurtPoisonValue;

	private Vector3 rotateSpeed = new Vector3(0, 0, 720);
	
	void Start() {
		sprite = ani.GetComponent<tk2dSprite>();
		bulletID = 3;
		attackRange = GameDataManager.getTommyInfo(0).AttackRange;
		Util.print(className, "attackRange:::"+attackRange);
		
		moveSpeed = new Vector3(1.8f, 0, 0);
		StartBullet();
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
			if (hurtPoisonFlag) {
				if (hurtPoisonTime >= hurtPoisonTimeMax) {
					setState(STATE_END);
				} else {
					hurtPoisonTime += Time.deltaTime;
					// hurtPoisonNum counts ticks. The first frame ticks at once, later ticks come
					// as elapsed time reaches 1 s and 2 s, and the check against hurtPoisonTimeMax
					// stops it at three ticks.
					if (hurtPoisonNum <= hurtPoisonTime && hurtPoisonNum < hurtPoisonTimeMax) {
						hurtPoisonNum++;
						if (charHeroController != null) { 
							charHeroController.setHurt(attackerLevel, attackPower, hurtPoisonTimeMax);
						}
					}
					if (charHeroController != null) trans.position = charHeroController.TopObj.transform.position;
				}
			}
			break;
		case STATE_COMPLETE:
			break;
		case STATE_END:
			break;
		}
	}
	
	public override void setState(int indexState) {
		state = indexState;
		
		switch(indexState) {
		case STATE_INIT:
			break;
		case STATE_START:
			ani.Play();
			setState(BulletController.STATE_ON);
			break;
		case STATE_ON:
			getSoundManager();
			soundManager.playEffect(37);
			setHurtPoison(true, attackerLevel, attackPower);
			break;
		case STATE_END:
			setHurtPoison(false);
			bulletManager.deleteBulletNpc(bulletID, trans);
			break;
		}
	}
	
	public void setHurtPoison(bool flag, int alevel, float hurtValue) {
		setHurtPoison(flag);
		attackerLevel = alevel;
		hurtPoisonValue = hurtValue;
	}
	
	/// <summary>
	/// Resets the tick counter and the timer, so turning poison on again restarts the full three
	/// seconds.
	/// </summary>
	public void setHurtPoison(bool flag) {
		hurtPoisonFlag = flag;
		hurtPoisonNum = 0;
		hurtPoisonTime = 0f;
	}
}
