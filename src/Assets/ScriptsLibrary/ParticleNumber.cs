/*
 * A floating number. Setting Type writes the value into the text mesh and picks the plus color for
 * positive values and the minus color otherwise. STATE_ON restores scale and that color.
 * LateUpdate then raises the text 0.2 units per second and fades it for half a second, committing
 * the mesh each frame, and END hands it back through deleteParticle.
 */
using System;
using UnityEngine;

public class ParticleNumber : ParticleCommon
{
	private const string className = "ParticleNumber";
	
	public tk2dTextMesh number;
	
	private const float PlayTimeMax = 0.5f;
	private float playTime;
	
	private Color32 baseColor;
	private Color32 baseColorMinus = new Color32(255, 70, 84, 255);
	private Color32 baseColorPlus = new Color32(58, 201, 255, 255);
	private Vector3 baseScale;
	
	private bool first = true;
	
	private Vector3 speed = new Vector3(0f, 0.2f, 0f);
	
	public override int Type
	{
		get
		{
			return this.type;
		}
		set
		{
			this.type = value;
			this.number.text = this.type.ToString();
			// The tk2d text mesh rebuilds only when committed, so the new digits show only after
			// this call.
			number.Commit();
			// Zero falls to the minus color along with negative values.
			if(value > 0)
			{
				this.baseColor = this.baseColorPlus;
			}
			else
			{
				this.baseColor = this.baseColorMinus;
			}
		}
	}
	
	private void Start()
	{
		this.baseScale = this.number.scale;
		this.particleID = GameDataManager.PARTICLE_NUMBER;
		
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
				this.transform.position += (this.speed*Time.deltaTime);
				// Over 0.5 s alpha falls by 0.75 and the text rises 0.1 units.
				this.number.color -= new Color(0, 0, 0, 1.5f*Time.deltaTime);
				number.Commit();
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
			this.number.scale = this.baseScale;
			this.number.color = this.baseColor;
			this.playTime = 0f;
			break;
		case STATE_COMPLETE: break;
		case STATE_END:
			particleManager.deleteParticle(this.particleID, this.transform);
			// Restored after handing back, so the mesh is left opaque in baseColor rather than
			// faded.
			this.number.color = this.baseColor;
			break;
		}
	}
}
