/*
 * Registers as the ParticleTommyStar particle and starts it, with no per-frame behavior.
 */
using UnityEngine;

public class ParticleTommyStar : ParticleCommon
{
	private void Start()
	{
		particleID = PARTICLE_ID.ParticleTommyStar;
		
		StartParticle();
	}
	
	private void Update()
	{
	}
}
