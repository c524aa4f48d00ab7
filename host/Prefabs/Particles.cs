// The particle prefabs: particle_list/<GameDataManager.PARTICLE_NAME[id]>, each carrying the class whose particleID
// is that id, with the sprites, texts and animators its fields name (blank art); and the hero effects that
// CharHeroController and the enemies load themselves.
using System;
using UnityEngine;

namespace Host
{
	public static class Particles
	{
		// The class of each particle id (5, moongchi_01, has no class of its own: the common particle).
		static readonly Type[] Classes = {
			typeof(ParticleTommyStar), typeof(ParticleTommyStarShot), typeof(ParticleToto01), typeof(ParticleAbu01),
			typeof(ParticleKokomy01), typeof(ParticleCommon), typeof(ParticleTommyRobotShot), typeof(ParticleTommyRobotHurt),
			typeof(ParticleZombieBulletEnd), typeof(ParticleZombieBulletStart), typeof(ParticleHeroHurt), typeof(ParticleKnightShot),
			typeof(ParticleKnightHurt), typeof(ParticleDragonShot), typeof(ParticleDragonHurt), typeof(ParticleCanShot),
			typeof(ParticleBottleShot), typeof(ParticleBottleHurt), typeof(ParticleMoonchiShot), typeof(ParticleAppleHurt),
			typeof(ParticleHambugerShot), typeof(ParticleChickenHurt), typeof(ParticleRoachHurt), typeof(ParticleFlyShot),
			typeof(ParticleMosquitoHurt), typeof(ParticleRoachEgg), typeof(ParticleBossShot), typeof(ParticlePuttyShot),
			typeof(ParticlePutty01Hurt), typeof(ParticlePutty02Hurt), typeof(ParticlePutty03Hurt), typeof(ParticleAbuShot),
			typeof(ParticleAbuHurt), typeof(ParticlePiloShot01), typeof(ParticlePiloShot02), typeof(ParticlePiloShot03),
			typeof(ParticleKokomyShot), typeof(ParticleKokomyShot2), typeof(ParticleElApBuff), typeof(ParticleElDpBuff),
			typeof(ParticleElApShot), typeof(ParticleElDpShot), typeof(ParticlePipiShot), typeof(ParticlePipiHealing),
			typeof(ParticleNumber), typeof(ParticleNumberHero), typeof(ParticleLetsgo), typeof(ParticleHand)
		};

		// Effects that are not pooled: shown on a hero or an enemy, or copied where they happen.
		static readonly string[] Effects = { "particle_healing", "particle_upgrade_01", "particle_buff", "particle_toto_poison" };

		[Resources]
		static void Register()
		{
			for (int i = 0; i < Classes.Length; i++) {
				string name = GameDataManager.PARTICLE_NAME[i];
				Type type = Classes[i];
				Make.Prefab(ParticleManager.particlePath + name, () => {
					GameObject go = Make.Obj(name);
					Group(Make.Wired(go, type));
					return go;
				});
			}
			foreach (string name in Effects)
				Make.Prefab(ParticleManager.particlePath + name, () => Make.Sprite(name, null, name).gameObject);
		}

		// The rings and sparks of a group effect (Pipi's aura, El's shots) sit in the group that is sized by type and
		// turns, and each grows (and moves and turns) at its own speed.
		static void Group(Component c)
		{
			if (!Make.HasField(c, "groupObj")) return;
			Transform root = c.transform, group = root.Find("groupObj");
			for (int s = 0; s < 3; s++) root.Find("shot" + s).parent = group;
			Make.Wire(c, "scaleSpeeds", Make.Array(3, s => Vector3.one * 0.5f * (s + 1)));
			if (!Make.HasField(c, "moveSpeeds")) return;
			Make.Wire(c, "moveSpeeds", Make.Array(3, s => new Vector3(Mathf.Cos(2.1f * s), Mathf.Sin(2.1f * s), 0) * 0.5f));
			Make.Wire(c, "rotateSpeeds", Make.Array(3, s => new Vector3(0, 0, 180f)));
		}
	}
}
