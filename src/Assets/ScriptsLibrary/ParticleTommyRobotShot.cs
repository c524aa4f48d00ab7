/*
 * Plays a robot shot effect as a widening clip reveal with a random tint and size, then returns it
 * to the particle manager. Entering ON picks red or the cached color, scales the sprite to 40–100%
 * of its cached size and resets the clip width to 0. LateUpdate widens the clip by 3 per second
 * and ends the effect when the width reaches 1, about 0.33 s later.
 */
using UnityEngine;

public class ParticleTommyRobotShot : ParticleCommon
{
	private const float PlayTimeMax = 0.2f;
	
	/* 변수 */
	public tk2dClippedSprite robotshot;
	
	private float playTime;
	private Color32 baseColor;	
	private Vector3 baseScale;	
	
	private Rect startRect = new Rect(0f,0f,0f,1f);
	private Rect speedRect =  new Rect(0f,0f,5f,0f);
	private Color32 colorRed = new Color32(255, 0, 0, 116);

	private void Start()
	{
		baseScale = robotshot.scale;
		baseColor = robotshot.color;
		
		particleID = PARTICLE_ID.ParticleTommyRobotShot;
		
		StartParticle();
	}
	
	void LateUpdate()
	{		switch(state)
		{
		case STATE_START:
			break;
		case STATE_ON:
			robotshot.ClipRect = new Rect(0f,0f,robotshot.ClipRect.width + 3f* Time.deltaTime,1);
			if(robotshot.ClipRect.width >= 1)
			{
				setState(STATE_END);
			}
			break;
		case STATE_COMPLETE:
			break;
		case STATE_END:
			break;
		}
	}	

	public override void setState(int indexState)
	{
		state = indexState;
		
		switch(state)
		{
		case STATE_INIT:
			setState(STATE_ON);
			break;
		case STATE_START:
			break;
		case STATE_ON:
			if(Random.Range(0,2) == 0)	
			{
				// colorRed has alpha 116 of 255, so the red variant is partly transparent.
				robotshot.color = colorRed;
			}	
			else
			{
				robotshot.color = baseColor;
			}
			// Scaling from the baseScale captured in Start keeps repeated runs from compounding
			// the random factor.
			robotshot.scale = baseScale * Random.Range(0.4f, 1);
			robotshot.ClipRect = startRect;
			
			playTime = 0f;
			
			break;
		case STATE_COMPLETE:
			break;
		case STATE_END:
			particleManager.deleteParticle(particleID, transform);			
			break;
		}	
	}
	
}
