using System;
using UnityEngine;

// Effect shooting dragon
public class ParticleDragonShot : ParticleCommon
{
	// Duration time
    private const float PlayTimeMax = 0.3f;
	// Image
    public tk2dClippedSprite robotshot;
	// Running time
	private float playTime;
	// Color info
	private Color32 baseColor;
	private Vector3 baseScale;
	// Rectangle that doesn't show the area of image
	private Rect startRect = new Rect(0f, 0f , 0f, 1f);
	// Speed to increase or decrease 1 rectangle
	private Rect speedRect = new Rect(0f, 0f , 5f, 0f);
	// Color info
	private Color32 colorRed = new Color32(255, 0, 0, 116);

    // Initialize
    private void Start()
    {
		// Save scale
        this.baseScale = this.robotshot.scale;
        // Save RGBA values
        this.baseColor = this.robotshot.color;
		// Particle ID
		this.particleID = GameDataManager.PARTICLE_DRAGON_SHOT;
        // Must run after the saved scale and color, since the overridden setState(STATE_ON) resets
        // the clip rect at once.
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
			
            // The clip width grows 4 per second from 0. It reaches 1 after about 0.25 s (about 15
            // frames at 60 fps), and that width check is what ends the effect.
            case ParticleController.STATE_ON:
                {
					// Change size
					this.robotshot.ClipRect = new Rect(0f, 0f, this.robotshot.ClipRect.width + 4f * Time.deltaTime, 1f);
					
					// Finish the effect if size became 1 (original size of the rectangle)
					if(this.robotshot.ClipRect.width >= 1f) {
						// Inactivate the effect
						this.setState(ParticleController.STATE_END);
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
        // The state is stored before the switch so the STATE_INIT to STATE_ON recursion leaves
        // STATE_ON. The base coroutine is not started because this override replaces it.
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
			
            // startRect is a Rect struct, so assigning it copies the zero width, and each
            // activation redraws from nothing.
            case ParticleController.STATE_ON:
            {
				if(UnityEngine.Random.Range(0, 2) == 0) {
				}
				
				// Set initial size
				this.robotshot.ClipRect = startRect;
				
                // Initialize running time
                this.playTime = 0f;
                break;
            }
			
            case ParticleController.STATE_COMPLETE:
                break;
				
            case ParticleController.STATE_END:
                // This returns the particle to the manager under PARTICLE_DRAGON_SHOT.
                particleManager.deleteParticle(this.particleID, this.transform);
                break;
        }
    }
}
