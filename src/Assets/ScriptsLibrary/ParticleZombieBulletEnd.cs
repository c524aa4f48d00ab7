/*
 * Fades a bullet-impact sprite out and then returns it to the particle manager. Awake caches the
 * color and ID before Start begins the particle. ON restores that color, and LateUpdate subtracts
 * alpha until it reaches zero, which triggers END and deleteParticle.
 */
using UnityEngine;

public class ParticleZombieBulletEnd : ParticleCommon
{
	private const string className = "ParticleZombieBulletEnd";

	public tk2dSprite sprite;
	
	private Color32 baseColor;	
	
	private void Awake()
	{
		baseColor = sprite.color;
		
		particleID = PARTICLE_ID.ParticleZombieBulletEnd;
	}
	
	private void Start()
	{
		StartParticle();
	}
	
	void LateUpdate()
	{
		switch(state)
		{
		case STATE_START:
			break;
		case STATE_ON:
			if(sprite.color.a <= 0)
			{
				setState(STATE_END);
			}
			else
			{
				// Alpha drops by 128/255 per second, so a fully opaque sprite takes about 2 s to
				// vanish.
				sprite.color = sprite.color - new Color(0,0,0, 128 * Time.deltaTime / 255f);
				
			}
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
			sprite.color = baseColor;
			break;
		case STATE_COMPLETE:
			break;
		case STATE_END:
			particleManager.deleteParticle(particleID, transform);			
			break;
		}	
	}
	

}
