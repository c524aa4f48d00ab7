/*
 * Plays a fixed two-second boss effect in place, then deletes the bullet. During it the centre
 * sprite grows and fades while two side sprites slide apart and fade. Start captures the centre
 * sprite's colour and scale and the right sprite's offset. setState(STATE_START) restores all
 * three sprites from those values and enters STATE_ON. LateUpdate then animates until playTime
 * reaches playTimeMax.
 */
using UnityEngine;

public class BulletBossStumbleController : BulletNpcController { 
	private const string className = "BulletBossStumbleController";

	public tk2dSprite bulletSprite;
	public tk2dSprite rightSprite;
	public tk2dSprite leftSprite;

	private float playTime;
	private const float playTimeMax = 2.0f;
	
	private float attackAreaFront = 0.1f;
	private float attackAreaBack = 0.1f;

	private Vector3 scaleSpeed = new Vector3(6, 6, 6);
	private Vector3 moveSpeed2 = new Vector3(3.5f, 0, 0);
	private const float maxScaleBullet = 2.5f;
	
	private Color32 baseColor = Color.white;
	
	private Vector3 baseScaleBullet;
	
	private float gabX;

	void Start() {
		baseColor = bulletSprite.color;
		// Horizontal offset of the right sprite from the centre; STATE_START places the right and
		// left sprites this far on either side.
		gabX = rightSprite.transform.position.x-bulletSprite.transform.position.x;
		
		baseScaleBullet = bulletSprite.scale;

		bulletID = 10;
		attackAreaFront = GameDataManager.getNpcInfo(9).AttackRange;
		attackAreaBack = attackAreaFront;

		StartBullet();
		
		Util.print(className, "attackAreaFront:::"+attackAreaFront);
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
				setState(STATE_END);
				break;
			} else {
				playTime+=Time.deltaTime;
			}
			// Scale is checked before it grows, so it can pass 2.5 by one frame's step. At 6 per
			// second from a scale of 1, it crosses 2.5 after 0.25 s.
			if (bulletSprite.scale.x <= maxScaleBullet) {
				bulletSprite.scale += scaleSpeed*Time.deltaTime;
			}
			if (bulletSprite.color.a > 0) {
				// Alpha drops 0.8 per second, so full opacity is gone after 1.25 s, before the
				// two-second end.
				bulletSprite.color -= new Color(0f, 0f, 0f, 0.8f*Time.deltaTime);
			}
			if (rightSprite.color.a > 0 ) {
				rightSprite.color -= new Color(0f, 0f, 0f, 0.8f*Time.deltaTime);
				// The left sprite's fade is tied to the right sprite's alpha check, so the two
				// fade in step.
				leftSprite.color  -= new Color(0f, 0f, 0f, 0.8f*Time.deltaTime);
			}

			// Each side sprite moves 3.5 units per second, about 7 units over the full two
			// seconds.
			rightSprite.transform.position += moveSpeed2 * Time.deltaTime;
			leftSprite.transform.position -= moveSpeed2 * Time.deltaTime;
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
			playTime = 0f;
			rightSprite.transform.position = bulletSprite.transform.position+new Vector3(gabX, 0f, 0f);
			leftSprite.transform.position = bulletSprite.transform.position-new Vector3(gabX, 0f, 0f);
			rightSprite.color = baseColor;
			leftSprite.color = baseColor;
			
			bulletSprite.color = baseColor;
			bulletSprite.scale = baseScaleBullet;

			setState(BulletController.STATE_ON);
			break;
		
		case STATE_ON:
			break;
		
		case STATE_COMPLETE:
			break;
		
		case STATE_END:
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
