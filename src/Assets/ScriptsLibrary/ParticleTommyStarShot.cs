/*
 * Registers as the ParticleTommyStarShot particle and starts it, with no per-frame behavior.
 */
using UnityEngine;

public class ParticleTommyStarShot : ParticleCommon
{
	private void Start()
	{
		particleID = PARTICLE_ID.ParticleTommyStarShot;
		
		StartParticle();
	}
	
	private void Update()
	{
	}
}
