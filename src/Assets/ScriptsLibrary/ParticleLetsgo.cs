/*
 * A blinking banner sprite that starts fully transparent and fades in and out three times at three
 * alpha units per second. It plays sound effect 6 at each full opacity and then returns itself to
 * the particle manager. Start caches the sound manager after StartParticle. The ON state resets
 * count and the fade direction, and LateUpdate flips colorFlag at each end of a fade.
 */
using System;
using UnityEngine;

public class ParticleLetsgo : ParticleCommon
{
	public tk2dSprite shot;
	
	private const float PlayTimeMax = 1f;
	private float playTime;
	
	private Color32 baseColor;
	private Vector3 baseScale;
	
	private GameSoundManager soundManager;
	
	private int count;
	private bool colorFlag = true;
	
	private void Start()
	{
		this.baseScale = this.shot.scale;
		// Alpha 0, so every run begins invisible and its first phase is a fade-in.
		this.baseColor = new Color32(255, 255, 255, 0);
		this.particleID = GameDataManager.PARTICLE_LETSGO;
		
		StartParticle();
		this.getSoundManager();
	}
	
	private void getSoundManager()
	{
		if(this.soundManager == null)
		{
			// Found by object name once. If no object is named "sound", Find returns null and this
			// line throws.
			this.soundManager = GameObject.Find("sound").GetComponent<GameSoundManager>();
		}
	}
	
	private void LateUpdate()
	{
		switch(this.state)
		{
		case STATE_START: break;
		case STATE_ON:
			if(this.colorFlag == true)
			{
				if(this.shot.color.a <= 0)
				{
					this.colorFlag = false;
					// count only rises at full opacity, so the third fade back to zero ends the
					// effect, after about two seconds at a third of a second per fade.
					if(this.count >= 3)
					{
						this.setState(STATE_END);
					}
				}
				else
				{
					this.shot.color -= new Color(0, 0, 0, 3f*Time.deltaTime);
				}
			}
			else
			{
				if(this.shot.color.a >= 1f)
				{
					this.colorFlag = true;
					this.soundManager.playEffect(6);
					this.count++;
				}
				else
				{
					this.shot.color += new Color(0, 0, 0, 3f*Time.deltaTime);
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
			this.count = 0;
			// false selects the fade-in branch in LateUpdate.
			this.colorFlag = false;
			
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
