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
		case 1:
			break;
		case 2:
			if(sprite.color.a <= 0)
			{
				setState(4);
			}
			else
			{
				sprite.color = sprite.color - new Color(0,0,0, 128 * Time.deltaTime / 255f);
				
			}
			break;
		case 3:
			break;
		case 4:
			break;
		}
	}	
	
	public override void setState(int indexState)
	{
		state = indexState;
		
		switch(state)
		{
		case 0:
			setState(2);
			break;
		case 1:
			break;
		case 2:
			sprite.color = baseColor;
			break;
		case 3:
			break;
		case 4:
			particleManager.deleteParticle(particleID, transform);			
			break;
		}	
	}
	

}
