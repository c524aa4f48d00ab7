/*
 * Shows a muzzle-flash style burst made of three stacked sprites that fade in sequence. STEP1
 * shows shot1 and shot3 and fades shot1 at 4 per second. When shot1 reaches 0.8 alpha, STEP2 shows
 * shot2 and fades it at 4 per second. At 0.5 alpha, STEP3 resets shot3 and fades all three at 1
 * per second. The end comes when shot3's alpha reaches zero, not from a timer, and then the
 * particle manager is asked to remove the object.
 */
using UnityEngine;
using System;

/**
 * ParticleAbuShot
 * 
 * 31
 */
public class ParticleAbuShot : ParticleCommon
{
	
	private const string className = "ParticleAbuShot";

	private const int STEP1 = 0;
	private const int STEP2 = 1;
	private const int STEP3 = 2;
	
	private const float PlayTimeMax = 0.2f;
	
	public tk2dSprite shot1;
	public tk2dSprite shot2;
	public tk2dSprite shot3;
	
	private float playTime;
	
	Color32 baseColor;
	Vector3 baseScale;
	
	private int step;
	
	// Use this for initialization
	void Start ()
	{
		baseScale = shot1.scale;
		baseColor = shot1.color;
		particleID = GameDataManager.PARTICLE_ABU_SHOT;
		StartParticle();
	}
	
	/// <summary>
	/// Both branches place the effect at the target's position. Assigning Type afterwards goes
	/// through the property, so any setter logic runs after positioning.
	/// </summary>
	public override void setInfo(GameObject targetObjectValue, int type)
	{
        targetObject = targetObjectValue;
        if(targetObject.GetComponent<CharNpcController>() != null) {
            transform.position = targetObject.transform.position;
        } else {
            transform.position = targetObject.transform.position;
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
			switch (step) {
			case STEP1:
				// With a base alpha of 1, shot1 reaches 0.8 after about 0.05 s at 4 per second.
				if(shot1.color.a <= 0.8f) {
					setStep(STEP2);
				} else {
					shot1.color -= new Color(0, 0, 0, 4 * Time.deltaTime);
				}
				break;
			case STEP2:
				if(shot1.color.a <= 0) {
					
				} else {
					shot1.color -= new Color(0, 0, 0, 4 * Time.deltaTime);
				}

				// shot2 starts at the base colour in STEP2 and, from alpha 1, reaches 0.5 after
				// about 0.125 s.
				if(shot2.color.a <= 0.5f) {
					setStep(STEP3);
				} else {
					shot2.color -= new Color(0, 0, 0, 4 * Time.deltaTime);
				}
				break;
			case STEP3:
				if(shot1.color.a <= 0) {
					
				} else {
					shot1.color -= new Color(0, 0, 0, 1 * Time.deltaTime);
				}
	
				if(shot2.color.a <= 0) {
					
				} else {
					shot2.color -= new Color(0, 0, 0, 1 * Time.deltaTime);
				}
				
				// shot3 keeps the base colour until STEP3 resets it. From alpha 1 it fades out in
				// about 1 s, which sets the effect's total length.
				if(shot3.color.a <= 0f) {
					setState(STATE_END);
				} else {
					shot3.color -= new Color(0, 0, 0, 1 * Time.deltaTime);
				}				
				break;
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
			setStep(STEP1);
			playTime = 0;
			break;
		case ParticleCommon.STATE_ATTACK:
			break;
		case ParticleCommon.STATE_END:
			particleManager.deleteParticle(particleID, transform);
			break;
		}
	}

	/// <summary>
	/// Each step sets renderer visibility and colours. Only STEP1 hides shot2, so a restart hides
	/// it again.
	/// </summary>
	public void setStep (int indexStep)
	{
		step = indexStep;
		switch (step) {
		case STEP1:
			shot1.renderer.enabled = true;
			shot1.color = baseColor;
			Util.print(className , "setStep::" + shot1.color.a);
			shot2.renderer.enabled = false;
			shot3.renderer.enabled = true;
			shot3.color = baseColor;
			break;
		case STEP2:
			shot2.renderer.enabled = true;
			shot2.color = baseColor;
			shot3.renderer.enabled = true;
			break;
		case STEP3:
			shot3.renderer.enabled = true;
			shot3.color = baseColor;
			break;
		}
	}
}
