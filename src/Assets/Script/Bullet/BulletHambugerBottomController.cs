/*
 * Runs a stationary hazard that rises out of the ground, damages heroes standing over it for a few
 * seconds, then fades and removes itself. setState seeds each phase: clip rects and color on 1,
 * timers on 2, removal on 4. LateUpdate advances the current phase each frame and calls setState
 * when a phase finishes. damageHero is where the hits are applied.
 */
using UnityEngine;

/// <summary>
/// Bullet hamburger bottom_のクラス
/// 
/// </summary>
public class BulletHambugerBottomController : BulletNpcController {
	
	// クラス名
	const string		className 		= 	"BulletHambugerBottomController";
	
	// 予防プレイ時間
	const float playTimeMax = 3.0f;

	public tk2dClippedSprite bottom, startsprite;

	private float playTime;
	private int attackNum;
	private Rect startRectStart = new Rect(0, -1, 1, 1);
	private Rect startRectBottom = new Rect(0, 1, 1, 1);
	private float attackAreaFront	= 0.1f;
	private float attackAreaBack	= 0.1f;
	private Color baseBottomColor;
	private bool startFlag;

	/**
	 * Start
	 */
	void Start () {
		baseBottomColor = Color.white;
		bulletID = 2;
		attackAreaFront = GameDataManager.getNpcInfo(4).AttackArea;
		attackAreaBack = attackAreaFront;

		StartBullet();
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
		// Appearing: setState(1) leaves startsprite at y -1, so the first frame only clears
		// startFlag. After that, startsprite rises 8 units per second to y 1 (about 0.25 s) while
		// bottom drops from 1 toward 0, and then the bullet goes to STATE_ON.
		case 1:
		
			// 出現
			if(startFlag) {
				// 上がってるとき
				if(startsprite.ClipRect.y <= -1.0f) {
					// 出し切った時
					startFlag = false;
				} else {
					startsprite.ClipRect = new Rect(0, startsprite.ClipRect.y - 4 * 2.0f * Time.deltaTime, 1, 1);
				}
			} else {
				// 下がってるとき
				if(startsprite.ClipRect.y >= 1.0f) {
					// 出し切った時
					setState(STATE_ON);
				} else {
					startsprite.ClipRect = new Rect(0, startsprite.ClipRect.y + 4 * 2.0f * Time.deltaTime, 1, 1);
				}

				if(bottom.ClipRect.y > 0) {
					bottom.ClipRect = new Rect(0, bottom.ClipRect.y - 4 * 2.0f * Time.deltaTime, 1, 1);
				}
			}
			
			break;
		case 2:
			// 静止中
			
			if(playTime >= playTimeMax) {
				setState(STATE_COMPLETE);
			} else {
				// attackNum also marks the next whole second to hit at. Hits land on the first
				// frame and again when playTime passes 1 and 2, so there are three over
				// playTimeMax 3 s.
				if(attackNum <= playTime) {
					attackNum++;
					damageHero();
				}
				
				playTime += Time.deltaTime;
			}
			break;
		case 3:
			// 退却中
			
			if(bottom.color.a <= 0) {
				setState(STATE_END);
			} else {
				bottom.color -= new Color(0, 0, 0, 2.0f * Time.deltaTime);
			}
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
			startFlag = true;
			bottom.color = baseBottomColor;
			bottom.ClipRect = startRectBottom;
			startsprite.ClipRect = startRectStart;
			break;
		case 2:
			playTime = 0;
			attackNum = 0;
			break;
		case 3:
			break;
		case 4:
			bulletManager.deleteBulletNpc(bulletID, trans);
			break;
		}
	}
	/// <summary>
	/// 売られた喧嘩を買う
	/// </summary>
	public void damageHero() {
		CharHeroController[] controllerList = heroController.getHerosListAll();
		if(controllerList != null && controllerList.Length > 0) {
			CharHeroController controller;
			for(int i = 0; i < controllerList.Length; i++) {
				controller = controllerList[i];
				if(controller != null) {
					// A hero is hit when its x lies between x - attackAreaFront and x +
					// attackAreaBack; y and z are not checked.
					if(controller.Trans.position.x >= trans.position.x - attackAreaFront) {
						if(controller.Trans.position.x <= trans.position.x + attackAreaBack) {
							controller.setHurt(attackerLevel, attackPower, 3.0f);
						}
					}
				}
			}
		}
	}
	
	public void itweenComplete(string index) {
		// int.Parse throws on non-numeric text; numbers other than 1 and 2 do nothing.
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
