using System;
using UnityEngine;

// Script for electric magic attack effect
public class ParticleElApShot : ParticleCommon
{
	// Duration time
    private const float PlayTimeMax = 0.8f;
	// Group
	public GameObject groupObj;
	// Image
	public tk2dSprite [] shot;
	// Scale value
	private Vector3 [] baseScale;
	// Move speed
	public Vector3 [] moveSpeeds;
	// Scaling speed
	public Vector3 [] scaleSpeeds;
	// Rotating speed
	public Vector3 [] rotateSpeeds;
	// Running time
	private float playTime;
	// Color info
	private Color32 baseColor = Color.white;
	/// <summary>
	/// The group turns 180 degrees per second about z, which is about 144 degrees over the 0.8 s
	/// run.
	/// </summary>
	private Vector3 rotateSpeed = new Vector3(0f, 0f, 180f);

	// Particle effect size
	#region Particle Effect Size
    public override int Type {
		get {
			return this.type;
		}
		set {
            this.type = value;
			// Types 0 to 5 scale the whole group from 1.0 to 1.5 in steps of 0.1. Other values
			// keep the current scale. groupObj must be assigned.
			switch (this.type)
			{
	            case 0:
				{
					this.groupObj.transform.localScale = new Vector3(1f, 1f, 1f);
					break;
				}
				case 1:
				{
					this.groupObj.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
					break;
				}
				case 2:
		        {
					this.groupObj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		            break;
		        }
		        case 3:
		        {
					this.groupObj.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
					break;
				}
		        case 4:
		        {
					this.groupObj.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
					break;
				}
				case 5:
		        {
					this.groupObj.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
					break;
				}
			}
        }
	}
	#endregion
	
    // Initialize
    private void Start()
    {
		// Particle ID
		this.particleID = GameDataManager.PARTICLE_EL_SHOT_AP;
		
		// 이미지 개수만큼 저장
		this.baseScale = new Vector3[shot.Length];
		// 각 이미지의 값을 저장
		for(int i = 0; i < shot.Length; i++) {
			// moveSpeeds, scaleSpeeds and rotateSpeeds are indexed with the same i as shot in
			// LateUpdate, so each needs at least shot.Length entries.
			this.baseScale[i] = shot[i].scale;
		}
		
        // Must follow the baseScale fill, because setState(STATE_ON) reads baseScale[i] at once.
        this.StartParticle();
    }

	// Change state
	private void LateUpdate()
	{
		switch (this.state)
        {
            case ParticleController.STATE_INIT:
                break;
			
            case ParticleController.STATE_START:
                break;
			
            case ParticleController.STATE_ON:
            {
				// If running time is the duration time,
				if (this.playTime >= PlayTimeMax) {
					// Inactivate the effect
					this.setState(ParticleController.STATE_END);
				}
				// if not,
				else {
					// Calculate running time
					this.playTime += Time.deltaTime;
					
					// Alpha drops by PlayTimeMax (0.8) per second, so about 0.64 is removed over
					// 0.8 s, taking white from 1.0 to about 0.36.
					for(int i = 0; i < shot.Length; i++) {
						// Blinking (decrease alpha until it becomes 0)
						this.shot[i].color -= new Color(0f, 0f, 0f, PlayTimeMax) * Time.deltaTime;
						// Scale-up
						this.shot[i].scale += scaleSpeeds[i] * Time.deltaTime;
						// Move
						this.shot[i].transform.position += moveSpeeds[i] * Time.deltaTime;
						// Rotate
						this.shot[i].transform.Rotate(rotateSpeeds[i] * Time.deltaTime);
					}
					// Rotate group
					this.groupObj.transform.Rotate(rotateSpeed * Time.deltaTime);
				}
				
				// Change the position according to base object
				if(this.targetObject != null) {
                    // The whole effect follows the target's full position, z included, unlike the
                    // buff effects, which follow only x.
                    this.transform.position = targetObject.transform.position;
                }
			    break;
            }
			
            case ParticleController.STATE_COMPLETE:
                break;
				
            case ParticleController.STATE_END:
                break;
		}
	}
	
	// Initialize the state
	public override void setState(int indexState)
    {
        // The nested STATE_INIT call leaves state at STATE_ON, and LateUpdate drives the end.
        this.state = indexState;
        switch (this.state)
        {
            case ParticleController.STATE_INIT:
            {
                this.setState(ParticleController.STATE_ON);
                break;
            }
			
            case ParticleController.STATE_START:
            {
                break;
            }
			
            case ParticleController.STATE_ON:
            {
				if(UnityEngine.Random.Range(0, 2) == 0) {
				}
				
				// Set initial value of each image's scale and color
				for(int i = 0; i < shot.Length; i++) {
	                // Each image gets its saved scale and full white again, and snaps back to the
	                // group position, undoing the last run's drift.
	                this.shot[i].scale = this.baseScale[i];
	                this.shot[i].color = Color.white;
					// Set the position
	                this.shot[i].transform.position = groupObj.transform.position;
				}
				
				// Initialize running time
                this.playTime = 0f;
                break;
            }
			
            case ParticleController.STATE_COMPLETE:
                break;
				
            case ParticleController.STATE_END:
                // This returns the particle to the manager under PARTICLE_EL_SHOT_AP.
                particleManager.deleteParticle(this.particleID, this.transform);
                break;
        }
    }
}
