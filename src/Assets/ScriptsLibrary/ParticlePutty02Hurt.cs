/*
 * A short hurt flash placed on a target. setInfo copies the target's position and then sets Type,
 * which picks the sprite scale. On STATE_ON the color captured in Start comes back. LateUpdate
 * lowers alpha by two units per second for 0.2 s, and END passes the object back through
 * deleteParticle.
 */
using System;
using UnityEngine;

public class ParticlePutty02Hurt : ParticleCommon
{
	private const string className = "ParticlePutty02Hurt";
	
	public tk2dClippedSprite hurt;
	
	private const float PlayTimeMax = 0.2f;
	private float playTime;
	
	private Color32 baseColor;
	private Vector3 baseScale;
	
	public override int Type
	{
		get
		{
			return this.type;
		}
		set
		{
			this.type = value;
			
			// Types 0 and 1 share a scale of 0.7; types 2 to 5 step up by 0.1 to 1.1. Values
			// outside 0 to 5 leave the scale untouched.
			switch(this.type)
			{
			case 0:
				this.hurt.scale = new Vector3(0.7f, 0.7f, 0.7f);
				break;
			case 1:
				this.hurt.scale = new Vector3(0.7f, 0.7f, 0.7f);
				break;
			case 2:
				this.hurt.scale = new Vector3(0.8f, 0.8f, 0.8f);
				break;
			case 3:
				this.hurt.scale = new Vector3(0.9f, 0.9f, 0.9f);
				break;
			case 4:
				this.hurt.scale = new Vector3(1f, 1f, 1f);
				break;
			case 5:
				this.hurt.scale = new Vector3(1.1f, 1.1f, 1.1f);
				break;
			}
		}
	}
	
	private void Start()
	{
		// Taken at Start; if Type ran before that, the type's scale is what gets stored.
		this.baseScale = this.hurt.scale;
		this.baseColor = this.hurt.color;
		this.particleID = GameDataManager.PARTICLE_PUTTY02_HURT;
		
		StartParticle();
	}
	
	public override void setInfo(GameObject targetObjectValue, int type)
	{
		this.targetObject = targetObjectValue;
		
		if(this.targetObject.GetComponent<CharNpcController>() != null)
		{
			transform.position = targetObject.transform.position;
		}
		else
		{
			transform.position = targetObject.transform.position;
		}
		// Applied after the position is copied, so one setInfo call both places and sizes the
		// flash.
		this.Type = type;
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
				// The 0.2 s run removes about 0.4 alpha, so an opaque sprite ends near 0.6 rather
				// than fully faded.
				this.hurt.color -= new Color(0, 0, 0, 2f*Time.deltaTime);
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
			this.hurt.color = this.baseColor;
			this.playTime = 0f;
			break;
		case STATE_COMPLETE: break;
		case STATE_END:
			particleManager.deleteParticle(this.particleID, this.transform);
			break;
		}
	}
}
