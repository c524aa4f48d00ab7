/*
 * A hurt flash on a target that fades in to its authored opacity and straight back out within one
 * second. setInfo places it at the target offset 0.2 along z and stores the type. startFlag
 * selects the phase: true raises alpha and false lowers it. STATE_ON sets it back to true with a
 * transparent start color, and END returns the object through deleteParticle.
 */
using System;
using UnityEngine;

public class ParticleMosquitoHurt : ParticleCommon
{
	public tk2dClippedSprite hurt;
	
	/// <summary>
	/// Multiplied by deltaTime, so alpha moves 2 units per second. Only alpha is nonzero, so the
	/// RGB stays as authored.
	/// </summary>
	private Color changeColor = new Color(0f, 0f, 0f, 2f);
	
	private const float PlayTimeMax = 1f;
	private float playTime;
	
	private Color baseColor;
	private Color startColor;
	private bool startFlag;
	private Vector3 baseScale;
	
	private void Start()
	{
		this.baseScale = this.hurt.scale;
		this.baseColor = this.hurt.color;
		// Same hue as authored but fully transparent; this is where each fade-in starts.
		this.startColor = new Color(baseColor.r, baseColor.g, baseColor.b, 0f);
		this.particleID = GameDataManager.PARTICLE_MOSQUITO_HURT;
		
		StartParticle();
	}
	
	public override void setInfo(GameObject targetObjectValue, int type)
	{
		this.targetObject = targetObjectValue;
		
		if(this.targetObject.GetComponent<CharNpcController>() != null)
		{
			transform.position = targetObject.transform.position + new Vector3(0f, 0f, 0.2f);
		}
		else
		{
			transform.position = targetObject.transform.position + new Vector3(0f, 0f, 0.2f);
		}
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
				
				if(this.startFlag == true)
				{
					// With an authored alpha of 1, the fade-in takes about 0.5 s. That leaves
					// about 0.5 s to fade back to near zero before PlayTimeMax.
					if(this.hurt.color.a >= this.baseColor.a)
					{
						this.startFlag = false;
					}
					else
					{
						this.hurt.color += this.changeColor*Time.deltaTime;
					}
				}
				else
				{
					this.hurt.color -= this.changeColor*Time.deltaTime;
				}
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
			this.startFlag = true;
			this.hurt.color = this.startColor;
			this.playTime = 0f;
			break;
		case STATE_COMPLETE: break;
		case STATE_END:
			particleManager.deleteParticle(this.particleID, this.transform);
			break;
		}
	}
}
