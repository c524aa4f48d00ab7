/*
 * Grows, spins and follows a target with a bullet-launch sprite for half a second, then hands it
 * back to the particle manager. Awake caches scale, color and ID, and entering ON resets the timer
 * and the scale. Each LateUpdate in ON adds 1 per second to the scale, rotates 720° per second and
 * places the effect at the target plus a small fixed offset.
 */
using UnityEngine;

public class ParticleZombieBulletStart : ParticleCommon
{
	private const string className = "ParticleZombieBulletStart";

	private const float particleTimeMax = 0.5f;
	
	public tk2dSprite sprite;
	
	private Color32 baseColor;	
	private Vector3 baseScale;
	private Vector3 rotateSpeed = new Vector3(0,0,720);
	private Vector3 addPosit = new Vector3(0.02f, -0.05f, 0.05f);
	private Vector3 scaleSpeed = new Vector3(1,1,1);
	
	private void Awake()
	{
		baseColor = sprite.color;
		baseScale = sprite.scale;
		
		particleID = PARTICLE_ID.ParticleZombieBulletStart;
	}
	
	private void Start()
	{
		StartParticle ();
	}
	
	void LateUpdate()
	{
		switch(state)
		{
		case STATE_START:
			break;
		case STATE_ON:
			// targetObject must be set before ON because it is read every frame. Over the 0.5 s
			// run, the scale grows by about 0.5 on each axis.
			if(particleTime >= particleTimeMax)
			{
				setState(STATE_END);
			}
			else
			{
				particleTime += Time.deltaTime;
			}

			sprite.scale += scaleSpeed * Time.deltaTime;
			sprite.transform.Rotate(rotateSpeed* Time.deltaTime);
			transform.position = targetObject.transform.position + addPosit;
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
			particleTime = 0;
			sprite.scale = baseScale;
			break;
		case STATE_COMPLETE:
			break;
		case STATE_END:
			particleManager.deleteParticle(particleID, transform);			
			break;
		}	
	}

}
