/*
 * A group of pulsing sprites that follows its target for three seconds. Each sprite in shot pulses
 * on its own: it grows by its entry in scaleSpeeds until its x scale reaches 0.8, then shrinks
 * back to zero. It gains alpha while growing and loses it while shrinking, and shotFlag holds
 * which phase each sprite is in. setInfo puts the group at the target offset by gapZ on z and sets
 * Type, which scales the whole group. LateUpdate keeps x and y on the target each frame, and END
 * returns the object via deleteParticle.
 */
using System;
using UnityEngine;

public class ParticlePipiShot : ParticleCommon
{
	private const string className = "ParticlePipiShot";
	
	public GameObject groupObj;
	
	/// <summary>
	/// Paired by index with baseScale, shotFlag and scaleSpeeds.
	/// </summary>
	public tk2dSprite[] shot;
	private Vector3[] baseScale;
	
	private const float PlayTimeMax = 3f;
	private float playTime;
	
	private Color32 baseColor = Color.white;
	private Vector3 rotateSpeed = new Vector3(0f, 0f, 180f);
	
	/// <summary>
	/// Indexed by the same i as shot, so it needs at least as many entries as shot.
	/// </summary>
	public Vector3[] scaleSpeeds;
	
	/// <summary>
	/// Per sprite: false while growing, true while shrinking.
	/// </summary>
	private bool[] shotFlag;
	
	private const float gapZ = -0.4f;
	
	public override int Type
	{
		get
		{
			return this.type;
		}
		set
		{
			this.type = value;
			
			// Types 0 to 5 scale the parent group uniformly from 1.0 to 1.5 in steps of 0.1; any
			// other value leaves it as it is.
			switch(this.type)
			{
			case 0:
				this.groupObj.transform.localScale = new Vector3(1f, 1f, 1f);
				break;
			case 1:
				this.groupObj.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
				break;
			case 2:
				this.groupObj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
				break;
			case 3:
				this.groupObj.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
				break;
			case 4:
				this.groupObj.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
				break;
			case 5:
				this.groupObj.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
				break;
			}
		}
	}
	
	private void Start()
	{
		this.particleID = GameDataManager.PARTICLE_PIPI_SHOT;
		
		// Sized from shot when Start runs, so the loops below rely on shot keeping that length.
		this.baseScale = new Vector3[this.shot.Length];
		this.shotFlag = new bool[this.shot.Length];
		for(int i = 0; i < this.shot.Length; i++)
		{
			this.baseScale[i] = this.shot[i].scale;
			this.shotFlag[i] = false;
		}
		
		StartParticle();
	}
	
	public override void setInfo(GameObject targetObjectValue, int type)
	{
		this.targetObject = targetObjectValue;
		
		if(this.targetObject.GetComponent<CharNpcController>() != null)
		{
			transform.position = new Vector3(targetObject.transform.position.x, targetObject.transform.position.y, targetObject.transform.position.z + gapZ);
		}
		else
		{
			transform.position = new Vector3(targetObject.transform.position.x, targetObject.transform.position.y, targetObject.transform.position.z + gapZ);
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
				for(int i = 0; i < this.shot.Length; i++)
				{
					if(this.shotFlag[i] == false)
					{
						// Example: a sprite at x scale 0 with a speed of 1.6 reaches 0.8 after 0.5
						// s, then takes another 0.5 s to shrink back to zero, giving a one-second
						// pulse.
						if(this.shot[i].scale.x >= 0.8f)
						{
							this.shotFlag[i] = true;
						}
						else
						{
							// Sprites start opaque white, so alpha only climbs here after an
							// earlier shrink phase has lowered it.
							if(this.shot[i].color.a < 1f)
							{
								this.shot[i].color += new Color(0, 0, 0, 0.5f*Time.deltaTime);
							}
							this.shot[i].scale += this.scaleSpeeds[i]*Time.deltaTime;
						}
					}
					else
					{
						if(this.shot[i].scale.x <= 0)
						{
							this.shotFlag[i] = false;
						}
						else
						{
							if(this.shot[i].color.a > 0)
							{
								this.shot[i].color -= new Color(0, 0, 0, 0.5f*Time.deltaTime);
							}
							// The shrink phase ends once x reaches zero or below. That flips the
							// sprite back to growing from wherever it overshot.
							this.shot[i].scale -= this.scaleSpeeds[i]*Time.deltaTime;
						}
					}
				}
			}
			
			if(this.targetObject != null)
			{
				// z is kept from setInfo so the gapZ offset survives while x and y follow the
				// target. This runs even on the frame that triggers END, and the null check stops
				// the following once the target is gone.
				transform.position = new Vector3(targetObject.transform.position.x, targetObject.transform.position.y, transform.position.z);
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
			
			for(int i = 0; i < this.shot.Length; i++)
			{
				this.shot[i].scale = this.baseScale[i];
				// Reset to opaque white rather than to a captured color.
				this.shot[i].color = Color.white;
				this.shotFlag[i] = false;
			}
			this.playTime = 0f;
			break;
		case STATE_COMPLETE: break;
		case STATE_END:
			particleManager.deleteParticle(this.particleID, this.transform);
			break;
		}
	}
}
