/*
 * A healing sparkle that drifts upward while fading. Type picks one of six sizes. STATE_ON
 * restores the color captured in Start, and LateUpdate moves the object up 0.5 units per second
 * and fades it for 0.8 s. END then returns it via deleteParticle.
 */
using System;
using UnityEngine;

public class ParticlePipiHealing : ParticleCommon
{
	private const string className = "ParticlePipiHealing";
	
	public tk2dSprite shot;
	
	private const float PlayTimeMax = 0.8f;
	private float playTime;
	
	private Color32 baseColor;
	private Vector3 baseScale;
	private Vector3 speed = new Vector3(0f, 0.5f, 0f);
	
	public override int Type
	{
		get
		{
			return this.type;
		}
		
		set
		{
			this.type = value;
			
			// Types 0 to 5 map to uniform scales 0.5 to 1.0 in steps of 0.1; any other value
			// leaves the current scale unchanged.
			switch(this.type)
			{
			case 0:
				this.shot.scale = new Vector3(0.5f, 0.5f, 0.5f);
				break;
			case 1:
				this.shot.scale = new Vector3(0.6f, 0.6f, 0.6f);
				break;
			case 2:
				this.shot.scale = new Vector3(0.7f, 0.7f, 0.7f);
				break;
			case 3:
				this.shot.scale = new Vector3(0.8f, 0.8f, 0.8f);
				break;
			case 4:
				this.shot.scale = new Vector3(0.9f, 0.9f, 0.9f);
				break;
			case 5:
				this.shot.scale = new Vector3(1f, 1f, 1f);
				break;
			}
		}
	}
	
	private void Start()
	{
		// Captured when Start runs, so if Type was already set this holds the type's scale rather
		// than the authored one.
		this.baseScale = this.shot.scale;
		this.baseColor = this.shot.color;
		this.particleID = GameDataManager.PARTICLE_PIPI_HEALING;
		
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
				this.transform.position += (Time.deltaTime*this.speed);
				// At 1.5 per second an opaque sprite reaches zero alpha after about 0.67 s, before
				// the 0.8 s run ends. By then the object has risen about 0.33 units, and about 0.4
				// units by the end.
				this.shot.color -= new Color(0, 0, 0, 1.5f*Time.deltaTime);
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
