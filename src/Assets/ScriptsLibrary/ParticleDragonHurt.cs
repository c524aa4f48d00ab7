using System;
using UnityEngine;

// Dragon Hurt effect
public class ParticleDragonHurt : ParticleCommon
{
	// Duration time
    private const float PlayTimeMax = 0.5f;
	// Animation
    public tk2dSpriteAnimator hurt;
	// Sprite
	private tk2dSprite hurtSprite;
	// Running time
	private float playTime;
	// Color info
	private Color32 baseColor;
	// Rectangle that doesn't show the area of image
	private Rect startRect = new Rect(0f, 0f, 0f, 1f);
	// Speed to increase or decrease 1 rectangle
	private Rect speedRect = new Rect(0f, 0f, 5f, 0f);
	// Alpha value
	private Color changeColor = new Color(0f, 0f, 0f, 1f);

    // Initialize
    private void Start()
    {
		// Call other objects
		this.hurtSprite = hurt.GetComponent<tk2dSprite>();
		// Save RGBA values
		this.baseColor = this.hurtSprite.color;
		// Particle ID
		this.particleID = GameDataManager.PARTICLE_DRAGON_HURT;
        // Must run after hurtSprite and baseColor are assigned, since the overridden
        // setState(STATE_ON) writes baseColor into hurtSprite.
        this.StartParticle();
    }

	// Change the state
	private void LateUpdate()
	{
		switch (this.state)
        {
            case ParticleController.STATE_INIT:
                break;
			
            case ParticleController.STATE_START:
                break;
			
            // Alpha drops by changeColor.a (1 per second), so over 0.5 s about 0.5 is removed (1.0
            // to about 0.5). targetObject is read here without a null check, so setInfo must have
            // set it.
            case ParticleController.STATE_ON:
                {
					// If running time is the duration time,
					if (this.playTime >= PlayTimeMax) {
						// Inactivate the particle
						this.setState(ParticleController.STATE_END);
					}
					// If not,
					else {
						// Calculate running time
						this.playTime += Time.deltaTime;
						
						// Blinking (Decrease alpha until it becomes 0)
						this.hurtSprite.color -= this.changeColor * Time.deltaTime;
					}
					
					// Change the position
					this.transform.position = targetObject.transform.position;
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
        // Storing the state first lets the nested STATE_ON call from STATE_INIT win. Because
        // setState is overridden, the base timer coroutine is never started, and the end comes
        // from LateUpdate.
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
				// Original color
				this.hurtSprite.color = this.baseColor;
				if(UnityEngine.Random.Range(0, 2) == 0) {
				}
				
				// Initialize running time
				this.playTime = 0f;
				break;
            }
            case ParticleController.STATE_COMPLETE:
                break;
				
			// Inactivate effect
            case ParticleController.STATE_END:
                // This returns the particle to the manager under PARTICLE_DRAGON_HURT.
                particleManager.deleteParticle(this.particleID, this.transform);
                break;
        }
    }
}
