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
		case 1:
			break;
		case 2:
			if(particleTime >= particleTimeMax)
			{
				setState(4);
			}
			else
			{
				particleTime += Time.deltaTime;
			}

			sprite.scale += scaleSpeed * Time.deltaTime;
			sprite.transform.Rotate(rotateSpeed* Time.deltaTime);
			transform.position = targetObject.transform.position + addPosit;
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
			particleTime = 0;
			sprite.scale = baseScale;
			break;
		case 3:
			break;
		case 4:
			particleManager.deleteParticle(particleID, transform);			
			break;
		}	
	}

}
