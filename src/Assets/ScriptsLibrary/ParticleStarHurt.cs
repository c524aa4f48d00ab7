using UnityEngine;

public class ParticleStarHurt : ParticleCommon
{
	private const float PlayTimeMax = 0.2f;
	
	/* 변수 */
	public tk2dClippedSprite hurt;
	
	private float playTime;
	private Color32 baseColor;	
	private Vector3 baseScale;	
	
	private Rect startRect = new Rect(0f,0f,0f,1f);
	private Rect speedRect =  new Rect(0f,0f,5f,0f);
	private Color32 colorRed = new Color32(255, 0, 0, 116);

	private void Start()
	{
		baseScale = hurt.scale;
		baseColor = hurt.color;
		
		particleID = PARTICLE_ID.ParticleTommyStar;
		
		StartParticle();
	}
	
 void LateUpdate()
	{
		switch(state)
		{
		case 1:
			break;
		case 2:
			if(playTime >= PlayTimeMax)
			{
				setState(4);
				return;
			}
			
			playTime += Time.deltaTime;
			hurt.color = hurt.color - new Color(0f,0f,0f,2f* Time.deltaTime);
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
			if(Random.Range(0,2) == 0)	
			{
			}	
			hurt.color = baseColor;
			
			playTime = 0f;
			break;
		case 3:
			break;
		case 4:
			particleManager.deleteParticle(particleID, transform);			
			break;
		}	
	}
	
}
