using System;
using UnityEngine;

// Damage effect when basic character is damaged
public class ParticleKnightHurt : ParticleCommon
{
	// Duration time
    private const float PlayTimeMax = 0.4f;
	// Image
    public tk2dClippedSprite robothurt;
	// Running time
	private float playTime;
	// Color info
	private Color32 baseColor;
	private Vector3 baseScale;
	// Image area
	private Rect startRect = new Rect(0f, 0f , 0f, 1f);
	// Area change speed
	private Rect speedRect = new Rect(0f, 0f , 5f, 0f);
	// Color info
	private Color32 colorRed = new Color32(255, 0, 0, 116);
	// Scale change speed
	private Vector3 scaleSpeed = new Vector3(0.1f, 0.1f, 0.1f);

    // Initialize
    private void Start()
    {
		// Save scale
		this.baseScale = this.robothurt.scale;
		// Save RGBA values
		this.baseColor = this.robothurt.color;
		// Particle ID
		this.particleID = GameDataManager.PARTICLE_KNIGHT_HURT;
        // Must follow the saved scale and color, since setState(STATE_ON) writes both back at
        // once.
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
            // Alpha falls 2 per second while each scale axis grows 0.1 per second. Over 0.4 s,
            // about 0.8 alpha is removed and the scale gains about 0.04.
            case ParticleController.STATE_ON:
            {
				// If running time is the duration time,
				if (this.playTime >= PlayTimeMax) {
					// Inactivate particle
					this.setState(ParticleController.STATE_END);
				}
				// If not,
				else {
					// Change color
					this.playTime += Time.deltaTime;
					this.robothurt.color -= new Color(0f, 0f, 0f, 2f) * Time.deltaTime;
					// Change scale
					this.robothurt.scale += scaleSpeed * Time.deltaTime;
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
        // The state is stored first so STATE_INIT's nested call leaves STATE_ON. LateUpdate ends
        // the effect.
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
            // Both color and scale drift during STATE_ON, so both are reset for a reused effect.
            case ParticleController.STATE_ON:
            {
				if(UnityEngine.Random.Range(0, 2) == 0) {
				}
				
				// Set initial values
                this.robothurt.color = this.baseColor;
                this.robothurt.scale = this.baseScale;
				
                // Initialize running time
                this.playTime = 0f;
                break;
            }
            case ParticleController.STATE_COMPLETE:
                break;
            case ParticleController.STATE_END:
                // This returns the particle to the manager under PARTICLE_KNIGHT_HURT.
                particleManager.deleteParticle(this.particleID, this.transform);
                break;
        }
    }
}
