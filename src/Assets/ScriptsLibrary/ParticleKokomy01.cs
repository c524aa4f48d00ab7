using UnityEngine;

// Kokomi 1 example of the effect (temporary)
public class ParticleKokomy01 : ParticleCommon
{
    // Class name
    private const string className = "ParticleKokomy01";

    // Initialize
    private void Start()
    {
        // Particle ID
        this.particleID = GameDataManager.PARTICLE_KOKOMY_01;
        // setState is not overridden here, so the ParticleCommon coroutine ends this effect after
        // particleTime (0.8 s).
        this.StartParticle();
    }
    
	// Update function
    private void Update()
    {
    }
}
