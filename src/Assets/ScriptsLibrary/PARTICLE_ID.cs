/*
 * Gives GameDataManager's particle ids class-style names, one constant each. Every value is taken
 * from GameDataManager, so the two sets of ids cannot drift apart.
 */
using UnityEngine;

// the ids of the particles (GameDataManager.PARTICLE_*) by class name
public class PARTICLE_ID
{
	public const int ParticleTommyStar = GameDataManager.PARTICLE_TOMMY_STAR;
	public const int ParticleTommyStarShot = GameDataManager.PARTICLE_TOMMY_STAR_SHOT;
	public const int ParticleToto01 = GameDataManager.PARTICLE_TOTO_01;
	public const int ParticleTommyRobotShot = GameDataManager.PARTICLE_ROBOT_SHOT;
	public const int ParticleTommyRobotHurt = GameDataManager.PARTICLE_ROBOT_HURT;
	/// <summary>
	/// A zombie bullet's end is the hurt particle, and its start is the shot particle.
	/// </summary>
	public const int ParticleZombieBulletEnd = GameDataManager.PARTICLE_ZOMBIE_HURT;
	public const int ParticleZombieBulletStart = GameDataManager.PARTICLE_ZOMBIE_SHOT;
	public const int ParticleRoachHurt = GameDataManager.PARTICLE_ROACH_HURT;
	public const int ParticleRoachEgg = GameDataManager.PARTICLE_ROACH_EGG;
	public const int ParticlePuttyShot = GameDataManager.PARTICLE_PUTTY_SHOT;
	public const int ParticlePutty03Hurt = GameDataManager.PARTICLE_PUTTY03_HURT;
}
