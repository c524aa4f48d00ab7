/*
 * Plays a wipe-style hurt effect at the target's x and y on the fixed depth -2.01. STATE_START
 * resets the clip rect's y to 1. Each frame y shrinks by 8 per second, and once y reaches 0 the
 * sprite instead loses 4 alpha per second. After 0.5 s the particle manager is asked to remove the
 * effect.
 */
using UnityEngine;
using System;

/**
 * ParticleBottleHurt
 * 
 * 17
 */
public class ParticleBottleHurt : ParticleCommon
{
	private const float PlayTimeMax = 0.5f;
	
	public tk2dClippedSprite hurt;
	private float playTime;
	Color32 baseColor;
	Vector3 baseScale;
	
	private Rect startRect = new Rect(0, 1, 1 ,1);
	private Rect speedRect = new Rect(0, 0, 5 ,0);
	
	private Color32 colorRed = new Color32(255, 0, 0, 116);
	
	// Use this for initialization
	void Start ()
	{
		baseColor = hurt.color;
		// moveSpeed is inherited and is set here before the base start-up runs.
		moveSpeed = new Vector3(0.3f, 0f, 0f);
		
		baseScale = hurt.scale;
		baseColor = hurt.color;		
		particleID = GameDataManager.PARTICLE_BOTTLE_HURT;
		StartParticle();
	}
	
	public override void setInfo(GameObject targetObjectValue, int type)
	{
        targetObject = targetObjectValue;
        if(targetObject.GetComponent<CharNpcController>() != null) {
            // Only x and y come from the target. z is forced to -2.01 whatever the target's depth.
            transform.position = new Vector3(targetObject.transform.position.x, targetObject.transform.position.y, -2.01f);
        } else {
            transform.position = new Vector3(targetObject.transform.position.x, targetObject.transform.position.y, -2.01f);
        }
        Type = type;
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		switch (state) {
		case ParticleCommon.STATE_INIT:
			break;
		case ParticleCommon.STATE_START:
			if (playTime >= PlayTimeMax) {
				setState(ParticleCommon.STATE_END);
			} else {
				playTime += Time.deltaTime;
			}
			
			// From y = 1 at 8 per second the wipe finishes in about 0.125 s. The remaining 0.375 s
			// of fading at 4 per second is more than enough to clear an alpha of 1.
			if (hurt.ClipRect.y <= 0) {
				hurt.color -= new Color(0, 0, 0, 4 * Time.deltaTime);
			} else {
				hurt.ClipRect = new Rect(0, hurt.ClipRect.y - 8 * Time.deltaTime, 1, 1);
			}
			break;
		case ParticleCommon.STATE_ATTACK:
			break;
		case ParticleCommon.STATE_END:
			break;
		}
	}

	public override void setState (int indexState)
	{
		state = indexState;
		switch (state) {
		case ParticleCommon.STATE_INIT:
			setState(STATE_START);
			break;
		case ParticleCommon.STATE_START:
			if (UnityEngine.Random.Range(0, 2) == 0) {
			}
			hurt.color = baseColor;
			// Resetting the clip rect makes a reused effect replay the wipe from the start.
			hurt.ClipRect = startRect;
			playTime = 0;
			break;
		case ParticleCommon.STATE_ATTACK:
			break;
		case ParticleCommon.STATE_END:
			particleManager.deleteParticle(particleID, transform);
			break;
		}
	}
}
