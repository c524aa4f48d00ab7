/*
 * Registers as the ParticleToto01 particle and starts it, with no per-frame behavior.
 */
using UnityEngine;

public class ParticleToto01 : ParticleCommon
{
	private const string className = "ParticleToto01";

	
	private void Start()
	{
		particleID = PARTICLE_ID.ParticleToto01;
		
		StartParticle();
	}
	
	private void Update()
	{
	}

}
