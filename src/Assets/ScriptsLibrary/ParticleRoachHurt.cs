/*
 * Shows a hit flash on a sprite whose size depends on the type, fades it out and returns it to the
 * particle manager. INIT leads straight to ON, which restores the cached color and resets the
 * timer. LateUpdate lowers alpha by 2 per second and switches to END once 0.2 s have passed, where
 * deleteParticle removes it.
 */
using UnityEngine;

public class ParticleRoachHurt : ParticleCommon
{
	private const float PlayTimeMax = 0.2f;
	
	/* 변수 */
	public tk2dSprite shot;
	private float playTime;
	private Color32 baseColor;	
	private Vector3 baseScale;	
	

	/// <summary>
	/// Types 0 and 1 share 0.75, then each step up to 5 adds 0.15 (0.9, 1.05, 1.2, 1.35); other
	/// values leave the scale unchanged.
	/// </summary>
	public override int Type
	{
		get {return type;}
		set
		{
			type = value;
			
			switch(type){
				case 0:
					shot.scale = new Vector3(0.75f,0.75f,0.75f);
					break;
				case 1:
					shot.scale = new Vector3(0.75f,0.75f,0.75f);
					break;
				case 2:
					shot.scale =new Vector3(0.9f,0.9f,0.9f);
					break;
				case 3:
					shot.scale = new Vector3(1.05f,1.05f,1.05f);
					break;
				case 4:
					shot.scale = new Vector3(1.2f,1.2f,1.2f);
					break;
				case 5:
					shot.scale = new Vector3(1.35f,1.35f,1.35f);
					break;
				}
		}
	}
	
	private void Start()
	{
		baseScale = shot.scale;
		baseColor = shot.color;
		
		particleID = PARTICLE_ID.ParticleRoachHurt;
		
		StartParticle();
	}
	
	void LateUpdate()
	{		switch(state)
		{
		case STATE_START:
			break;
		case STATE_ON:
			// Checked before the increment, so alpha has fallen by at least 0.4 when END is
			// reached.
			if(playTime >= PlayTimeMax)
			{
				setState(STATE_END);
				return;
			}
			
			playTime += Time.deltaTime;
			shot.color = shot.color - new Color(0f,0f,0f,2f* Time.deltaTime);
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
				if(Random.Range(0,2) == 0)	
			{
			}				
			
			shot.color = baseColor;
			
			playTime = 0f;
			break;
		case STATE_COMPLETE:
			break;
		case STATE_END:
			particleManager.deleteParticle(particleID, transform);			
			break;
		}	
	}
	
}
