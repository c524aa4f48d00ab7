using System;
using UnityEngine;

// Effect when the basic hero character is hurt
public class ParticleHeroHurt : ParticleCommon
{
	// Duration time
    private const float PlayTimeMax = 0.2f;
	// Image
    public tk2dClippedSprite herohurt;
	// Running time
	private float playTime;
	// Color info
	private Color32 baseColor;
	private Vector3 baseScale;
	// Image area
	private Rect startRect = new Rect(0f, 0f, 0f, 1f);
	// Area speed
	private Rect speedRect = new Rect(0f, 0f, 5f, 0f);
	// Change color speed
	private Color changeColor = new Color(0f, 0f, 0f, 2f);

    // Initialize
    private void Start()
    {
		this.baseScale = this.herohurt.scale;
		// Save RGBA values
		this.baseColor = this.herohurt.color;
		this.particleID = GameDataManager.PARTICLE_HERO_HURT;
        // Must run after baseColor is saved, since setState(STATE_ON) writes it into herohurt at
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
            // Alpha drops by changeColor.a (2 per second), so about 0.4 is removed over 0.2 s (1.0
            // to about 0.6). Position is not updated.
            case ParticleController.STATE_ON:
            {
				// If running time is the duration time,
				if (this.playTime >= PlayTimeMax) {
					// Don't show anymore
					this.setState(ParticleController.STATE_END);
				}
				// If not,
				else {
					// Color change
					this.playTime += Time.deltaTime;
					this.herohurt.color -= this.changeColor * Time.deltaTime;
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
        // The state is stored first so the STATE_INIT recursion ends in STATE_ON. The end comes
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
            // The saved color is restored so a reused effect does not start faded.
            case ParticleController.STATE_ON:
            {
				// Set initial value
                this.herohurt.color = this.baseColor;
				if(UnityEngine.Random.Range(0, 2) == 0) {
				}
				
				// Initialize running time
                this.playTime = 0f;
                break;
            }
            case ParticleController.STATE_COMPLETE:
                break;
            case ParticleController.STATE_END:
                // This returns the particle to the manager under PARTICLE_HERO_HURT.
                particleManager.deleteParticle(this.particleID, this.transform);
                break;
        }
    }
}
