/*
 * Burst of several sprites that each move, grow and spin at their own per-index speeds while the
 * whole group turns and fades, following the target for 0.8 seconds. Start captures each sprite's
 * starting scale and calls StartParticle. The overridden setState turns INIT into ON, where every
 * sprite is reset to its saved scale, white and the group's position. LateUpdate animates until
 * playTime passes 0.8 seconds, when END hands the effect to the manager. Type sets the size of the
 * whole group.
 */
using System;
using UnityEngine;

// Darkness magic attack effect
public class ParticleElDpShot : ParticleCommon
{
	// Duration time
    private const float PlayTimeMax = 0.8f;
	// Image
	public GameObject groupObj;
	/// <summary>
	/// shot and the three speed arrays are read by the same index, so each speed array needs at
	/// least as many entries as shot, or LateUpdate throws IndexOutOfRangeException.
	/// </summary>
	public tk2dSprite [] shot;
	// Scale value
	private Vector3 [] baseScale;
	public Vector3 [] moveSpeeds;
	public Vector3 [] scaleSpeeds;
	public Vector3 [] rotateSpeeds;
	// Running time
	private float playTime;
	private Color32 baseColor = Color.white;
	/// <summary>
	/// 180 degrees per second about z; over the 0.8 second run the group turns about 144 degrees.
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
			// Group scale is 1 plus 0.1 per type step from 0 to 5, for example type 3 gives 1.3;
			// other values are stored but leave the scale unchanged. Scaling the group leaves each
			// sprite's own scale free for the reset in ON.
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
		this.particleID = GameDataManager.PARTICLE_EL_SHOT_DP;
		
		// Save the scale for each image according to the number of images
		this.baseScale = new Vector3[shot.Length];
		// Captured once, before any growth, so each ON reset returns the sprites to their starting
		// size.
		for(int i = 0; i < shot.Length; i++) {
			this.baseScale[i] = shot[i].scale;
		}
		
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
					// 이펙트를 비활성화 시킴
					this.setState(ParticleController.STATE_END);
				}
				// If not,
				else {
					// Calculate running time
                    this.playTime += Time.deltaTime;
					
					// Alpha drops by 0.8 per second here, so over the 0.8 second run a white
					// sprite falls from 1 to about 0.36 before it is removed.
					for(int i = 0; i < shot.Length; i++) {
						// Blinking (decrease alpha until it becomes 0)
						this.shot[i].color -= new Color(0f, 0f, 0f, PlayTimeMax) * Time.deltaTime;
						// Scaling-up
						this.shot[i].scale += scaleSpeeds[i] * Time.deltaTime;
						// Move
						this.shot[i].transform.position += moveSpeeds[i] * Time.deltaTime;
						// Rotate
						this.shot[i].transform.Rotate(rotateSpeeds[i] * Time.deltaTime);
					}
					// Rotate group
					this.groupObj.transform.Rotate(rotateSpeed * Time.deltaTime);
				}
				
				// Position according to the base object
				if(this.targetObject != null) {
                    // The whole position, z included, is copied from the target each frame,
                    // replacing the -1.9 depth set in setInfo.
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
				
				// Initialize the scale and color for each image
				for(int i = 0; i < shot.Length; i++) {
	                // LateUpdate changed each sprite's scale, color and position, so all three are
	                // put back here; this is what lets enableParticle replay the effect.
	                this.shot[i].scale = this.baseScale[i];
	                this.shot[i].color = Color.white;
	                this.shot[i].transform.position = groupObj.transform.position;
				}
				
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
