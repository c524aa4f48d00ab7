/*
 * Short shot flash that plays a sprite animation and fades its sprite out over 0.2 seconds. Start
 * takes the tk2dSprite from the animator's object, records its color, sets the particle ID and
 * calls StartParticle. The overridden setState turns INIT into ON, which restarts the animation,
 * restores the color and clears playTime, and LateUpdate fades alpha until the time is up and END
 * hands the effect to the manager. Type sets the sprite's scale from CharInfo size types.
 */
using System;
using UnityEngine;

// Flying shooter attack effect
public class ParticleFlyShot : ParticleCommon
{
	// Duration time
    private const float PlayTimeMax = 0.2f;
	// Animation
    public tk2dSpriteAnimator shotani;
	// Image
	private tk2dSprite shot;
	// Running time
	private float playTime;
	// Color info
	private Color32 baseColor;
	private Vector3 baseScale;

	// Particle Effect Size
	#region Particle Effect Size
    public override int Type {
		get {
            return this.type;
		}
		set {
			// Type may be assigned through setInfo before Start has looked up the sprite, so the
			// setter fetches it itself while it is still null.
			if(this.shot == null) {
				this.shot = shotani.GetComponent<tk2dSprite>();
			}
			this.type = value;
			switch (this.type)
			{
	            // TYPE_SMALL and TYPE_MIDDLE_STRIPE both give 0.6, rising by 0.1 per case to 1.0
	            // for TYPE_BIG_CHECK; a value matching no case is stored but leaves the scale
	            // alone.
	            case CharInfo.TYPE_SMALL:
				{
					this.shot.scale = new Vector3(0.6f, 0.6f, 0.6f);
					break;
				}
				case CharInfo.TYPE_MIDDLE_STRIPE:
				{
					this.shot.scale = new Vector3(0.6f, 0.6f, 0.6f);
					break;
				}
				case CharInfo.TYPE_MIDDLE_CHECK:
		        {
					this.shot.scale = new Vector3(0.7f, 0.7f, 0.7f);
		            break;
		        }
		        case CharInfo.TYPE_BIG_STRIPE1:
		        {
					this.shot.scale = new Vector3(0.8f, 0.8f, 0.8f);
					break;
				}
		        case CharInfo.TYPE_BIG_STRIPE2:
		        {
					this.shot.scale = new Vector3(0.9f, 0.9f, 0.9f);
					break;
				}
				case CharInfo.TYPE_BIG_CHECK:
		        {
					this.shot.scale = new Vector3(1f, 1f, 1f);
					break;
				}
			}
        }
	}
	#endregion
	
    // Initialize
    private void Start()
    {
		// Call other objects
        this.shot = this.shotani.GetComponent<tk2dSprite>();
		// Save the scale
        this.baseScale = this.shot.scale;
        // Save RGBA value
        this.baseColor = this.shot.color;
		// Particle ID
		this.particleID = GameDataManager.PARTICLE_FLY_SHOT;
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
					// Don't show
					this.setState(ParticleController.STATE_END);
				}
				// If not,
				else {
					// Color change
					this.playTime += Time.deltaTime;
					// Alpha falls 2 per second for about 0.2 seconds, so a sprite starting at
					// alpha 1 is near 0.6 when END is set.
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
	
	// Initialize state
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
			
            case ParticleController.STATE_ON:
            {
				if(UnityEngine.Random.Range(0, 2) == 0) {
				}
				
				// Play animation and restore original color
				this.shotani.Play();
                // Restored here so a replay does not start from the previous run's faded alpha.
                this.shot.color = this.baseColor;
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
