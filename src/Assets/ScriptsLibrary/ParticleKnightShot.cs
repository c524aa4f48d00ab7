using System;
using UnityEngine;

// Boss 1 stage attack effect (temporary effect)
public class ParticleKnightShot : ParticleCommon
{
	// Duration time
    private const float PlayTimeMax = 0.5f;
	// Image
    public tk2dClippedSprite robotshot;
	// Running time
	private float playTime;
	// Color info
	private Color32 baseColor;
	private Vector3 baseScale;
	// Image area
	private Rect startRect = new Rect(0f, 1f , 1f, 1f);
	// Position change speed
	private Rect speedRect = new Rect(0f, 0f , 5f, 0f);
	// Color info
	private Color32 colorRed = new Color32(255, 0, 0, 116);

    // Initialize
    private void Start()
    {
		this.baseColor = this.robotshot.color;
        // Speed
        this.moveSpeed = new Vector3(.3f, 0, 0);
		// Save scale
		this.baseScale = this.robotshot.scale;
		// Save RGBA values
		this.baseColor = this.robotshot.color;
		// Particle ID
		this.particleID = GameDataManager.PARTICLE_KNIGHT_SHOT;
        // Must run after moveSpeed and baseColor are set, since setState(STATE_ON) uses baseColor
        // at once.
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
            // The effect moves 0.3 units per second in x on every STATE_ON frame, including the
            // one that ends it, so about 0.15 over 0.5 s. The clip y falls 8 per second from 1,
            // opening in about 0.125 s. Then alpha falls 4 per second, from 1.0 to 0 about 0.25 s
            // later.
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
				}
				// Move
				this.transform.position += moveSpeed * Time.deltaTime;
				
				// If the image area has fully opened,
				if(this.robotshot.ClipRect.y <= 0) {
					// Blinking (Decrease alpha until it becomes 0)
					this.robotshot.color -= new Color(0f, 0f, 0f, 4f) * Time.deltaTime;
				}
				// If not,
				else {
					// Change the image area
					this.robotshot.ClipRect = new Rect(0f, this.robotshot.ClipRect.y - 8f * Time.deltaTime, 1f, 1f);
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
        // The state is stored first so the STATE_INIT recursion ends in STATE_ON. The base
        // coroutine does not run here.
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
				
				// Set initial value
				this.robotshot.color = this.baseColor;
				// startRect is a struct with y = 1, so assigning it copies the closed area, and
				// each activation replays the reveal.
				this.robotshot.ClipRect = startRect;
				
                // Initialize running time
                this.playTime = 0f;
                break;
            }
            case ParticleController.STATE_COMPLETE:
                break;
            case ParticleController.STATE_END:
                // This returns the particle to the manager under PARTICLE_KNIGHT_SHOT.
                particleManager.deleteParticle(this.particleID, this.transform);
                break;
        }
    }
}
