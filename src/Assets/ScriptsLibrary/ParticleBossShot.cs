/*
 * Plays a short shot flash. The clipped sprite is placed 0.2 units along z from the target and
 * loses 2 alpha per second for 0.3 s, about 0.6 in total. Then the particle manager is asked to
 * remove the effect. Re-entering STATE_START restores the colour recorded in Start, so the effect
 * can be replayed.
 */
using UnityEngine;
using System;

/**
 * ParticleBossShot
 * 
 * 26
 */
public class ParticleBossShot : ParticleCommon
{
	private const float PlayTimeMax = 0.3f;
	
	public tk2dClippedSprite shot;
	private float playTime;
	Color baseColor;
	Vector3 baseScale;
	
	private Rect startRect = new Rect(0, -1, 1 ,1);
	private Rect speedRect = new Rect(0, 0, 5 ,0);
	
	// Use this for initialization
	void Start ()
	{
		baseScale = shot.scale;
		baseColor = shot.color;		
		particleID = GameDataManager.PARTICLE_BOSS_SHOT;
		StartParticle();
	}
	
	public override void setInfo(GameObject targetObjectValue, int type)
	{
        // Both branches apply the same 0.2 z offset, so the presence of a CharNpcController does
        // not change the placement.
        targetObject = targetObjectValue;
        if(targetObject.GetComponent<CharNpcController>() != null) {
            transform.position = targetObject.transform.position + new Vector3(0, 0, 0.2f);
        } else {
            transform.position = targetObject.transform.position + new Vector3(0, 0, 0.2f);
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
			// The timer is checked before it is increased, so the removal happens on the first
			// frame after 0.3 s has built up.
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
