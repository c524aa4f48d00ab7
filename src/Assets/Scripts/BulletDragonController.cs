/*
 * Drives a hero bullet that hits every NPC returned by an area query the moment it enters
 * STATE_ON. It then reveals its beam by widening a clipped sprite and showing an animation. A
 * playTime limit of 0.5 s moves it to STATE_END, and each setState call is passed on to the base
 * class after the local handling.
 */
using UnityEngine;

public class BulletDragonController : BulletHeroController { 
	private const string className = "BulletDragonController";
	
	public tk2dClippedSprite bullet;
	public tk2dSpriteAnimator aniSprite;
	private Vector3 moveDistance;
	
	private float playTime;
	private const float playTimeMax = 0.5f;
	
	private Rect startRect = new Rect(0f, 1f, 0f, 1f);
	
	void Start() {
		bulletID = 13;
		attackRange = GameDataManager.getTommyInfo(2).AttackRange;
		attackArea = GameDataManager.getTommyInfo(2).AttackArea;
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
			if (playTime >= playTimeMax) {
				setState(BulletController.STATE_END);
			} else {
				playTime += Time.deltaTime;
			}
			if (bullet.ClipRect.width >= 1) {
				if (!aniSprite.transform.renderer.enabled) aniSprite.transform.renderer.enabled = true;
			} else {
				// Width grows by 5 per second from 0, so the clip is fully open after about 0.2 s,
				// and then the animator's renderer is switched on.
				bullet.ClipRect = new Rect(0f, 0f, bullet.ClipRect.width+5*Time.deltaTime, 1f);
			}
			
			break;
		case STATE_COMPLETE:
			break;
		case STATE_END:
			break;
		}
		LateUpdateBullet();
	}
	
	public override void setState(int indexState) {
		switch(indexState) {
		case STATE_INIT:
			break;
		case STATE_START:
			playTime = 0f;
			particleManager.createParticle(GameDataManager.PARTICLE_DRAGON_SHOT, gameObject);
			break;
		case STATE_ON:
			aniSprite.transform.renderer.enabled = false;
			playTime = 0f;
			bullet.ClipRect = startRect;
			// Damage happens once per entry into STATE_ON. It goes to the NPCs found from the
			// bullet's x with attackArea and 0.6, and each one also gets a hurt particle at its
			// Front.
			GameObject[] npcList = enemyManager.getTargetNpcList(trans.position.x, attackArea, 0.6f);
			if (npcList != null && npcList.Length > 0) {
				for (int i=0; i<npcList.Length; i++) {
					CharNpcController aNPC = npcList[i].GetComponent<CharNpcController>();
					if (aNPC != null) {
						aNPC.setHurt(attackerLevel, attackPower, 1f, 0.2f); 
						particleManager.createParticle(GameDataManager.PARTICLE_DRAGON_HURT, aNPC.Front);
					}
				}
			}
			break;
		case STATE_END:
			aniSprite.transform.renderer.enabled = false;
			break;
		}
		base.setState(indexState);
	}
}
