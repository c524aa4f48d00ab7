using System;
using UnityEngine;

// Base for all particle scripts
public abstract class ParticleController : MonoBehaviour
{
	// Class name
    private const string className = "ParticleController";
	
	#region State Constants
    /// <summary>
    /// The states run 0 to 4 in order. STATE_INIT is only passed through, because setState moves it
    /// on to STATE_ON at once.
    /// </summary>
    public const int STATE_INIT = 0;
    public const int STATE_START = 1;
    public const int STATE_ON = 2;
    public const int STATE_COMPLETE = 3;
    public const int STATE_END = 4;
	#endregion

    /// <summary>
    /// These are aliases of GameDataManager IDs, and several local names differ from the source
    /// names (PARTICLE_DUNG is PARTICLE_FLY_SHOT), so match on the value.
    /// </summary>
    public const int PARTICLE_DAMAGE_TEXT = GameDataManager.PARTICLE_NUMBER;
    public const int PARTICLE_CAN = GameDataManager.PARTICLE_CAN_SHOT;
    public const int PARTICLE_HAMBUGER = GameDataManager.PARTICLE_HAMBUGER_SHOT;
    public const int PARTICLE_DUNG = GameDataManager.PARTICLE_FLY_SHOT;
    public const int PARTICLE_COCKROACH = GameDataManager.PARTICLE_ROACH_HURT;
    public const int PARTICLE_CHICKEN1_STUMBLE = GameDataManager.PARTICLE_CHICKEN_HURT;
    public const int PARTICLE_MOONGCHI_SPLASH = GameDataManager.PARTICLE_MOONGCHI_SHOT;
    public const int PARTICLE_BOSS_ATTACK7 = GameDataManager.PARTICLE_BOSS_SHOT;
    public const int PARTICLE_BOSS_APPLE = GameDataManager.PARTICLE_ROACH_EGG;

	// Particle ID
    protected int particleID;
	// Particle base object
    protected GameObject targetObject;
	// Moving speed of particle
    protected Vector3 moveSpeed;
	// Duration time
    protected float particleTime;
	// Animation type of particle (use other effect)
    protected int type;
	// Particle manager
    protected ParticleManager particleManager;
	
	// State
    protected int state;
	/// <summary>
	/// setState is abstract, so the call in ParticleCommon.StartParticle runs the most derived
	/// override.
	/// </summary>
	public abstract int getState();
	public abstract void setState(int indexState);

	// Functions to access various variables
	#region Access variables
	
	// Particle ID (Particle ID)
	public int ParticleID
	{
		// Subclasses assign particleID in Start, which overwrites any value set here before the
		// first frame.
		set { this.particleID = value; }
		get { return particleID; }
	}
	
	// Base object (Target Object)
	public GameObject TargetObject
	{
		set { this.targetObject = value; }
		get { return targetObject; }
	}
	
	// Moving speed (Move Speed)
	public Vector3 MoveSpeed
	{
		set { this.moveSpeed = value; }
		get { return moveSpeed; }
	}
	
	// Running time (Particle Time)
	public float ParticleTime
	{
		// StartParticle resets this to 0.8, so a value set before Start is replaced.
		set { this.particleTime = value; }
		get { return particleTime; }
	}
	#endregion
	
	// Particle effect
	#region Particle Effect
	// Set initial values
    public abstract void setInfo(GameObject targetObjectValue, int type);
	
	// Activate the effect
	public abstract void enableParticle();

	// Inactivate the effect
	public abstract void disableParticle();
	#endregion
}
