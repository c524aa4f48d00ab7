/*
 * Plays an animated hurt effect that follows its target. Entering STATE_START plays sound effect
 * 62 through the scene's sound manager and restores the sprite colour. For the next 2 s the effect
 * is moved onto the target's position every frame, and then the particle manager is asked to
 * remove it. The Type setter sizes the animated sprite by character size type, from 0.6 up to 1.
 */
using UnityEngine;
using System;

/**
 * ParticleChickenHurt
 * 
 * 21
 */
public class ParticleChickenHurt : ParticleCommon
{
	private const float PlayTimeMax = 2f;
	public tk2dSpriteAnimator hurt;
	private tk2dSprite hurtSprite;
	private float playTime;
	Color32 baseColor;
	
	GameSoundManager soundManager;

	private Rect startRect = new Rect(0, 0, 0, 1);
	private Rect speedRect = new Rect(0, 0, 5, 0);

	private Color changeColor = new Color(0, 0, 0, 1);

	public override int Type {
		get {
			return type;
		}
		
		set {
			type = value;
			// The sprite is fetched on demand here because Type can be assigned before Start has
			// filled hurtSprite.
			if (hurtSprite == null) {
				hurtSprite = hurt.GetComponent<tk2dSprite>();
			}
			switch (type) {
			case CharInfo.TYPE_SMALL:
				hurtSprite.scale = new Vector3(0.6f, 0.6f, 0.6f);
				break;
			case CharInfo.TYPE_MIDDLE_STRIPE:
				hurtSprite.scale = new Vector3(0.6f, 0.6f, 0.6f);
				break;
			case CharInfo.TYPE_MIDDLE_CHECK:
				hurtSprite.scale = new Vector3(0.7f, 0.7f, 0.7f);
				break;
			case CharInfo.TYPE_BIG_STRIPE1:
				hurtSprite.scale = new Vector3(0.8f, 0.8f, 0.8f);
				break;
			case CharInfo.TYPE_BIG_STRIPE2:
				hurtSprite.scale = new Vector3(0.9f, 0.9f, 0.9f);
				break;
			case CharInfo.TYPE_BIG_CHECK:
				hurtSprite.scale = new Vector3(1f, 1f, 1f);
				break;
			}
		}
	}

	// Use this for initialization
	void Start ()
	{
		hurtSprite = hurt.GetComponent<tk2dSprite>();
		baseColor = hurtSprite.color;
		particleID = GameDataManager.PARTICLE_CHICKEN_HURT;
		StartParticle();
	}
	
	/// <summary>
	/// Looks up the object named sound only while no manager is cached. If no such object exists
	/// the field stays null, and the next call tries again.
	/// </summary>
	void getSoundManager ()
	{
		if (soundManager == null) {
			GameObject soundObj = GameObject.Find("sound");
			if (soundObj != null) {
				soundManager = soundObj.GetComponent<GameSoundManager>();
			}
		}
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
			// The position is copied every frame while playing, so targetObject must already be
			// assigned when STATE_START runs.
			transform.position = targetObject.transform.position;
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
			// The sound manager is looked up before the effect plays, so the first start in a
			// scene also does the name search.
			getSoundManager();
			soundManager.playEffect(62);
			hurtSprite.color = baseColor;
			if (UnityEngine.Random.Range(0, 2) == 0) {
			}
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
