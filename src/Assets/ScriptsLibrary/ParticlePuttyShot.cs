/*
 * Plays the same fade-out hit flash as the putty hurt effect under its own particle ID, with no
 * per-type scaling. setInfo puts it on the target and ON restores the cached color. LateUpdate
 * then fades alpha at 2 per second until 0.2 s have passed, and END removes it through
 * particleManager.
 */
using UnityEngine;

public class ParticlePuttyShot : ParticleCommon
{
	private const float PlayTimeMax = 0.2f;
	
	/* 변수 */
	public tk2dClippedSprite hurt;
	private float playTime;
	private Color32 baseColor;	
	private Vector3 baseScale;	

	private void Start()
	{
		baseScale = hurt.scale;
		baseColor = hurt.color;
		
		particleID = PARTICLE_ID.ParticlePuttyShot;
		
		StartParticle();
	}
	
	public override void setInfo(GameObject targetObjectValue, int type)
	{
		targetObject = targetObjectValue;
		if(targetObject.GetComponent<CharNpcController>()!= null)
			transform.position = targetObject.transform.position;			
		else
			transform.position = targetObject.transform.position;
				
		// No Type override exists in this class, so this assignment uses the inherited
		// ParticleCommon Type member.
		Type = type;
	}		
	
	void LateUpdate()
	{
		switch(state)
		{
		case STATE_START:
			break;
		case STATE_ON:
			if(playTime >= PlayTimeMax)
			{
				setState(STATE_END);
				return;
			}
			
			playTime += Time.deltaTime;
			hurt.color = hurt.color - new Color(0f,0f,0f,2f* Time.deltaTime);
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
			}	
			// Restoring the cached color lets a reused instance begin each run from its original
			// alpha.
			hurt.color = baseColor;
			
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
