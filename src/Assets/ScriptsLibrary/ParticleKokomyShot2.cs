/*
 * A spinning shot sprite that fades out above a target and then hands itself back to the particle
 * manager. setInfo copies the target's x and z but fixes the height, then stores the type.
 * setState moves INIT on to ON, where the color captured in Start is restored and the timer reset.
 * LateUpdate fades and turns the sprite for 0.8 s, and END returns it through deleteParticle.
 */
using System;
using UnityEngine;

public class ParticleKokomyShot2 : ParticleCommon
{
	private const string className = "ParticleKokomyShot2";
	
	public tk2dSprite shot;
	
	private const float PlayTimeMax = 0.8f;
	private float playTime;
	
	private Color32 baseColor;
	private Vector3 baseScale;
	private Vector3 rotateSpeed = new Vector3(0f, 0f, -720f);
	
	private void Start()
	{
		this.baseScale = this.shot.scale;
		this.baseColor = this.shot.color;
		this.particleID = GameDataManager.PARTICLE_KOKOMY_SHOT2;
		
		StartParticle();
	}
	
	public override void setInfo(GameObject targetObjectValue, int type)
	{
		this.targetObject = targetObjectValue;
		
		if(this.targetObject.GetComponent<CharNpcController>() != null)
		{
			// The height is pinned to a world y of 0.7 rather than taken from the target, so the
			// effect shows at one level whatever the target's height.
			transform.position = new Vector3(targetObject.transform.position.x, 0.7f, targetObject.transform.position.z);
		}
		else
		{
			transform.position = new Vector3(targetObject.transform.position.x, 0.7f, targetObject.transform.position.z);
		}
		this.Type = type;
	}
	
	private void LateUpdate()
	{
		switch(this.state)
		{
		case STATE_START: break;
		case STATE_ON:
			// The end check comes before the step, so the frame that crosses 0.8 s still animates
			// and the following frame ends the effect.
			if(this.playTime >= PlayTimeMax)
			{
				this.setState(STATE_END);
			}
			else
			{
				this.playTime += Time.deltaTime;
				this.shot.color -= new Color(0, 0, 0, 1f*Time.deltaTime);
				this.shot.transform.Rotate(this.rotateSpeed*Time.deltaTime);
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
