/*
 * Plays a two-part hit effect. The shot sprite spins and fades. Once its alpha falls below
 * 150/255, the smog sprite grows from zero scale, first fast up to its base scale, then at a
 * quarter of that speed while it fades. After 1 s the particle manager is asked to remove it.
 * setState(STATE_START) restores both colours and the zero scale, so the effect can be replayed.
 */
using UnityEngine;
using System;

/**
 * ParticleAbuHurt
 * 
 * 32
 */
public class ParticleAbuHurt : ParticleCommon
{
	private const float PlayTimeMax = 1.0f;

	public tk2dSprite shot;
	public tk2dSprite smog;
	private float playTime;
	private Color baseColorShot;
	private Color baseColorSmog;
	private Vector3 startScale = new Vector3(0f, 0f, 0f);
	private Vector3 scaleSpeed = new Vector3(4f, 4f, 4f);
	private Vector3 rotateSpeed = new Vector3(0f, 0f, 720);
	Vector3 baseScale;
	
	// Use this for initialization
	void Start ()
	{
		baseColorShot = shot.color;
		baseColorSmog = smog.color;
		baseScale = smog.scale;
		particleID = GameDataManager.PARTICLE_ABU_HURT;
		StartParticle();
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
			// At 2 alpha per second, a shot starting at alpha 1 passes below 150/255 (about 0.59)
			// after about 0.21 s. Only then does the smog start growing.
			if (shot.color.a > 0) {
				shot.color -= new Color(0, 0, 0, 2 * Time.deltaTime);
				shot.transform.Rotate(rotateSpeed * Time.deltaTime);
			}
			if (shot.color.a < 150/255f) {
				// The smog grows at 4 per second until it reaches base size, then at 1 per second
				// while losing 3 alpha per second.
				if (smog.scale.x >= baseScale.x) {
					smog.color -= new Color(0, 0, 0, 3 * Time.deltaTime);
					smog.scale += scaleSpeed / 4 * Time.deltaTime;
					
				} else {
					smog.scale += scaleSpeed * Time.deltaTime;
					
				}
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
			shot.color = baseColorShot;
			smog.color = baseColorSmog;
			smog.scale = startScale;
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
