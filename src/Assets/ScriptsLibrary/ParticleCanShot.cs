/*
 * Plays a short shot flash. The Type setter scales the sprite to the character size type. In
 * STATE_START the sprite loses 2 alpha per second for 0.2 s, about 0.4 in total, and then the
 * particle manager is asked to remove the effect. Re-entering STATE_START restores the colour
 * recorded in Start, so replays look the same.
 */
using UnityEngine;
using System;

/**
 * ParticleCanShot
 * 
 * 15
 */
public class ParticleCanShot : ParticleCommon
{
	private const float PlayTimeMax = 0.2f;
	
	public tk2dSprite shot;
	private float playTime;
	Color32 baseColor;
	Vector3 baseScale;
	
	/// <summary>
	/// Types not listed keep the current scale. The small and middle-stripe types share scale 0.5,
	/// and the rest rise by 0.1 up to 0.9.
	/// </summary>
	public override int Type {
		get {
			return type;
		}
		
		set {
			type = value;
			switch (type) {
			case CharInfo.TYPE_SMALL:
				shot.scale = new Vector3(0.5f, 0.5f, 0.5f);
				break;
			case CharInfo.TYPE_MIDDLE_STRIPE:
				shot.scale = new Vector3(0.5f, 0.5f, 0.5f);
				break;
			case CharInfo.TYPE_MIDDLE_CHECK:
				shot.scale = new Vector3(0.6f, 0.6f, 0.6f);
				break;
			case CharInfo.TYPE_BIG_STRIPE1:
				shot.scale = new Vector3(0.7f, 0.7f, 0.7f);
				break;
			case CharInfo.TYPE_BIG_STRIPE2:
				shot.scale = new Vector3(0.8f, 0.8f, 0.8f);
				break;
			case CharInfo.TYPE_BIG_CHECK:
				shot.scale = new Vector3(0.9f, 0.9f, 0.9f);
				break;
			}
		}
	}

	// Use this for initialization
	void Start ()
	{
		baseScale = shot.scale;
		baseColor = shot.color;		
		particleID = GameDataManager.PARTICLE_CAN_SHOT;
		StartParticle();
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		switch (state) {
		case ParticleCommon.STATE_INIT:
			break;
		case ParticleCommon.STATE_START:
			// The timer is checked before it is increased, so the removal happens on the first
			// frame after 0.2 s has built up.
			if (playTime >= PlayTimeMax) {
				setState(ParticleCommon.STATE_END);
			} else {
				playTime += Time.deltaTime;
				shot.color -= new Color(0, 0, 0, 2 * Time.deltaTime);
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
			// STATE_INIT moves straight into STATE_START, so the stored state ends as STATE_START.
			setState(STATE_START);
			break;
		case ParticleCommon.STATE_START:
			if (UnityEngine.Random.Range(0, 2) == 0) {
			}
			shot.color = baseColor;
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
