/*
 * Buff marker that fades a single sprite while it drifts upward and keeps the target's x position.
 * Start records the sprite's color, sets the particle ID and calls StartParticle, whose setState
 * call lands in the override here. INIT goes straight to ON, ON restores the saved color and
 * clears playTime, and LateUpdate then runs the fade frame by frame until playTime passes 0.8
 * seconds and END returns the particle to the manager.
 */
using System;
using UnityEngine;

// Electric magic attack (buff) effect
public class ParticleElApBuff : ParticleCommon
{
	// Duration time
    private const float PlayTimeMax = 0.8f;
	// Image
    public tk2dSprite shot;
	// Running time
	private float playTime;
	// Color info
	private Color32 baseColor;
	private Vector3 baseScale;
	// Moving speed
    private Vector3 moveUpSpeed = new Vector3(0f, 0.4f, 0f);

	// Particle effect size
	#region Particle Effect Size
    public override int Type {
		get {
			return this.type;
		}
		set {
            // Type picks the sprite scale: 0 and 1 give 0.5, then each step adds 0.1, up to 0.9 at
            // 5; any other value is stored but leaves the scale as it was.
            this.type = value;
			switch (this.type)
			{
	            case 0:
				{
					this.shot.scale = new Vector3(0.5f, 0.5f, 0.5f);
					break;
				}
				case 1:
				{
					this.shot.scale = new Vector3(0.5f, 0.5f, 0.5f);
					break;
				}
				case 2:
		        {
					this.shot.scale = new Vector3(0.6f, 0.6f, 0.6f);
		            break;
		        }
		        case 3:
		        {
					this.shot.scale = new Vector3(0.7f, 0.7f, 0.7f);
					break;
				}
		        case 4:
		        {
					this.shot.scale = new Vector3(0.8f, 0.8f, 0.8f);
					break;
				}
				case 5:
		        {
					this.shot.scale = new Vector3(0.9f, 0.9f, 0.9f);
					break;
				}
			}
        }
	}
	#endregion
	
    // Initialize
    private void Start()
    {
		// Save scale
		this.baseScale = this.shot.scale;
		// Save RGBA values
		this.baseColor = this.shot.color;
		// Particle ID
		this.particleID = GameDataManager.PARTICLE_EL_BUFF_AP;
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
				// If not,
				else {
					// Calculate running time
					this.playTime += Time.deltaTime;
					
					// Blinking (Decrease alpha until it becomes 0)
					this.shot.color -= new Color(0f, 0f, 0f, 1f) * Time.deltaTime;
					
					// Move upward
					this.transform.position += this.moveUpSpeed * Time.deltaTime;
				}
				
				// Change the position according to base object
				if(this.targetObject != null) {
                    // Runs after the upward move, so only x is taken from the target; y keeps the
                    // drift and z keeps the -1.9 set in setInfo. It also runs on the frame that
                    // sets END.
                    this.transform.position = new Vector3(this.targetObject.transform.position.x, this.transform.position.y, this.transform.position.z);
                }
			    break;
            }
			
            case ParticleController.STATE_COMPLETE:
                break;
				
            case ParticleController.STATE_END:
                break;
		}
	}
	
	// Initialize the State
	public override void setState(int indexState)
    {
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
            // Restoring the color and clearing playTime here lets a replay through enableParticle
            // start from full color instead of the faded one.
            case ParticleController.STATE_ON:
            {
				if(UnityEngine.Random.Range(0, 2) == 0) {
				}
				
				// Original color
                this.shot.color = this.baseColor;
				
                // 시간 초기화
                this.playTime = 0f;
                break;
            }
			
            case ParticleController.STATE_COMPLETE:
                break;
				
            case ParticleController.STATE_END:
                particleManager.deleteParticle(this.particleID, this.transform);
                break;
        }
    }
}
