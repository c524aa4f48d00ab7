/*
 * A brief shot flash. The ON state restores the color captured in Start, LateUpdate fades the
 * sprite at two alpha units per second, and after 0.2 s END passes it back through deleteParticle.
 */
using System;
using UnityEngine;

public class ParticlePiloShot03 : ParticleCommon
{
	public tk2dSprite shot;
	
	private const float PlayTimeMax = 0.2f;
	private float playTime;
	
	private Color32 baseColor;
	private Vector3 baseScale;
	
	private void Start()
	{
		this.baseScale = this.shot.scale;
		this.baseColor = this.shot.color;
		this.particleID = GameDataManager.PARTICLE_PILO03_SHOT;
		
		StartParticle();
	}
	
	private void LateUpdate()
	{
		switch(this.state)
		{
		case STATE_START: break;
		case STATE_ON:
			if(this.playTime >= PlayTimeMax)
			{
				this.setState(STATE_END);
			}
			else
			{
				this.playTime += Time.deltaTime;
				// In 0.2 s the alpha drops by about 0.4, leaving an opaque sprite near 0.6 at the
				// end.
				this.shot.color -= new Color(0, 0, 0, 2f*Time.deltaTime);
			}
			break;
		case STATE_COMPLETE: break;
		case STATE_END: break;
		}
	}
	
	public override void setState(int indexState)
	{
		this.state = indexState;
		
		switch(this.state)
		{
		case STATE_INIT:
			this.setState(STATE_ON);
			break;
		case STATE_START: break;
		case STATE_ON:
			if(UnityEngine.Random.Range(0, 2) != 0)
			{
				
			}
			this.shot.color = this.baseColor;
			this.playTime = 0f;
			break;
		case STATE_COMPLETE: break;
		case STATE_END:
			particleManager.deleteParticle(this.particleID, this.transform);
			break;
		}
	}
}
