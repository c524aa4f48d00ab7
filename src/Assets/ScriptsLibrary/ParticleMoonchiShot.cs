/*
 * A shot burst with a smoke puff. The shot sprite fades and spins, and once it has faded below a
 * threshold the smog sprite grows from zero scale, then keeps growing more slowly while it fades.
 * The ON state restores both captured colors and collapses the smog to startScale. LateUpdate
 * drives both sprites for one second, and END then returns the object through deleteParticle.
 */
using System;
using UnityEngine;

public class ParticleMoonchiShot : ParticleCommon
{
	public tk2dSprite shot;
	public tk2dSprite smog;
	
	private const float PlayTimeMax = 1f;
	private float playTime;
	
	private Color baseColorShot;
	private Color baseColorSmog;
	private Vector3 baseScale;
	private Vector3 startScale = new Vector3(0f, 0f, 0f);
	private Vector3 scaleSpeed = new Vector3(4f, 4f, 4f);
	private Vector3 rotateSpeed = new Vector3(0f, 0f, 720f);
	
	private void Start()
	{
		this.baseColorShot = this.shot.color;
		this.baseColorSmog = this.smog.color;
		// The smog's authored scale is the size its fast growth aims for; STATE_ON then shrinks it
		// to startScale.
		this.baseScale = this.smog.scale;
		this.particleID = GameDataManager.PARTICLE_MOONGCHI_SHOT;
		
		StartParticle();
	}
	
	private void LateUpdate()
	{
		switch(this.state)
		{
		case STATE_START: break;
		case STATE_ON:
			// Unlike the timer step, the sprite animation below runs on every ON frame, including
			// the one that triggers END.
			if(this.playTime >= PlayTimeMax)
			{
				this.setState(STATE_END);
			}
			else
			{
				this.playTime += Time.deltaTime;
			}
			if(this.shot.color.a > 0)
			{
				this.shot.color -= new Color(0, 0, 0, 2f*Time.deltaTime);
				this.shot.transform.Rotate(this.rotateSpeed*Time.deltaTime);
			}
			
			// 150/255 is about 0.59. From full opacity at 2 per second, the shot gets there after
			// about 0.2 s.
			if(this.shot.color.a < 150/255f)
			{
				// Example: with a base x of 1, the smog reaches it after 0.25 s at 4 per second.
				// It then grows at 1 per second while its alpha drops 3 per second.
				if(this.smog.scale.x >= this.baseScale.x)
				{
					this.smog.color -= new Color(0, 0, 0, 3f*Time.deltaTime);
					this.smog.scale += this.scaleSpeed/4f*Time.deltaTime;
				}
				else
				{
					this.smog.scale += this.scaleSpeed*Time.deltaTime;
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
			if(UnityEngine.Random.Range(0, 2) != 0)
			{
				
			}
			this.shot.color = this.baseColorShot;
			this.smog.color = this.baseColorSmog;
			this.smog.scale = this.startScale;
			this.playTime = 0f;
			break;
		case STATE_COMPLETE: break;
		case STATE_END:
			particleManager.deleteParticle(this.particleID, this.transform);
			break;
		}
	}
}
