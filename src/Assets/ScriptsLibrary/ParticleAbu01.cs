using UnityEngine;

/**
 * ParticleAbu01
 * 
 * 3
 */

public class ParticleAbu01 : ParticleCommon
{
	private const string className = "ParticleAbu01";
	
	// Use this for initialization
	void Start ()
	{
		// Sets the id for this effect before StartParticle runs.
		particleID = GameDataManager.PARTICLE_ABU_01;
		StartParticle();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}	
}
