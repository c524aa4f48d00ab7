/*
 * Brief hit flash that fades a single sprite out over 0.2 seconds. Start records the sprite's
 * color, sets the particle ID and calls StartParticle, which reaches the overridden setState. INIT
 * moves straight to ON, ON restores the saved color and clears playTime, and LateUpdate fades
 * alpha each frame until the time is up, when END passes the effect to the manager. Type sets the
 * sprite scale from CharInfo size types.
 */
using System;
using UnityEngine;

// Effect for Hamburger thief's attack
public class ParticleHambugerShot : ParticleCommon
{
	// Duration time
	private const float PlayTimeMax = 0.2f;
    // Image
    public tk2dSprite shot;
	// Running time
	private float playTime;
	// Color info
	private Color32 baseColor;
	private Vector3 baseScale;
	
	// Particle size
	#region Particle Effect Size
    public override int Type {
		get {
			return this.type;
		}
		set {
            this.type = value;
			switch (this.type)
			{
	            // TYPE_SMALL and TYPE_MIDDLE_STRIPE both give 1.5, then each case adds 0.2 up to
	            // 2.3 for TYPE_BIG_CHECK; any other value is stored without changing the scale.
	            case CharInfo.TYPE_SMALL:
				{
					this.shot.scale = new Vector3(1.5f, 1.5f, 1.5f);
					break;
				}
				case CharInfo.TYPE_MIDDLE_STRIPE:
				{
					this.shot.scale = new Vector3(1.5f, 1.5f, 1.5f);
					break;
				}
				case CharInfo.TYPE_MIDDLE_CHECK:
		        {
					this.shot.scale = new Vector3(1.7f, 1.7f, 1.7f);
		            break;
		        }
		        case CharInfo.TYPE_BIG_STRIPE1:
		        {
					this.shot.scale = new Vector3(1.9f, 1.9f, 1.9f);
					break;
				}
		        case CharInfo.TYPE_BIG_STRIPE2:
		        {
					this.shot.scale = new Vector3(2.1f, 2.1f, 2.1f);
					break;
				}
				case CharInfo.TYPE_BIG_CHECK:
		        {
					this.shot.scale = new Vector3(2.3f, 2.3f, 2.3f);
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
		this.particleID = GameDataManager.PARTICLE_HAMBUGER_SHOT;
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
					// Alpha drops 2 per second, so in the 0.2 second run a sprite starting at
					// alpha 1 falls to about 0.6 before removal.
					this.shot.color -= new Color(0f, 0f, 0f, 2f) * Time.deltaTime;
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
            // Putting the color back and zeroing playTime in ON lets enableParticle replay the
            // flash from its saved color.
            case ParticleController.STATE_ON:
            {
				if(UnityEngine.Random.Range(0, 2) == 0) {
				}
				
				// Original color
                this.shot.color = this.baseColor;
				
                // Initialize running time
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
