using System;
using UnityEngine;

// Boss 1 Stage hand particle
public class ParticleHand : ParticleCommon
{
	// Duration time
    private const float PlayTimeMax = 1f;
	// Image
    public tk2dSprite shot;
	// Running time
	private float playTime;
	// Color info
	private Color32 baseColor;
	private Vector3 baseScale;
	// Sound manager
	private GameSoundManager soundManager;
	private int count;
	private bool colorFlag = true;

    // Initalize
    private void Start()
    {
		// Scale info
		this.baseScale = this.shot.scale;
		// Color info
		this.baseColor = new Color32(255, 255, 255, 0);
		// Particle ID
		this.particleID = GameDataManager.PARTICLE_HAND;
        // baseColor has alpha 0, so STATE_ON starts invisible and fades in first.
        this.StartParticle();
        // The scene must contain an active object named "sound" with a GameSoundManager, or this
        // lookup throws.
        this.getSoundManager();
    }
    
	// Call sound manager
    private void getSoundManager()
    {
		// The null check means only the first call searches the scene.
		if (this.soundManager == null) {
			this.soundManager = GameObject.Find("sound").GetComponent<GameSoundManager>();
		}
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
            // The effect fades in at 3 per second (about 0.33 s) and out again. count rises at
            // each full fade-in, and the end comes after the second fade-out, so two blinks take
            // about 1.33 s.
            case ParticleController.STATE_ON:
            {
				// If it's blinking,
				if(this.colorFlag) {
					// If alpha value is less than 0,
					if(this.shot.color.a <= 0) {
						// Switch to appearing
						this.colorFlag = false;
						// Calculate the number of time
						if(this.count >= 2) {
							// Inactivate the effect
							this.setState(ParticleController.STATE_END);
						}
					}
					// If not,
					else {
						// Decrease alpha
						this.shot.color -= new Color(0f, 0f, 0f, 3f) * Time.deltaTime;
					}
				}
				// If not,
				else {
					// If alpha value is over 1,
					if(this.shot.color.a >= 1) {
						// Switch to blinking
						this.colorFlag = true;
						// Calculate the number of time
						this.count++;
					}
					// If not,
					else {
						// Increase alpha
						this.shot.color += new Color(0f, 0f, 0f, 3f) * Time.deltaTime;
					}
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
            case ParticleController.STATE_ON:
            {
				// count and colorFlag are reset so a reused effect replays two full blinks,
				// starting with a fade-in.
				this.count = 0;
				// Not blinking
				this.colorFlag = false;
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
                // This returns the particle to the manager under PARTICLE_HAND.
                particleManager.deleteParticle(this.particleID, this.transform);
                break;
        }
    }
}
