// The bullet prefabs: bullet_list/<GameDataManager.BULLET_NAME[id]> (the heroes') and <BULLET_NPC_NAME[id]> (the
// enemies'), each carrying its class with the sprites and animators its fields and lookups name (blank art).
using System;
using UnityEngine;

namespace Host
{
	public static class Bullets
	{
		/// <summary>
		/// Entry i is the class for GameDataManager.BULLET_NAME[i], so the order must match. If the
		/// array is shorter than the names, Register throws IndexOutOfRangeException.
		/// </summary>
		static readonly Type[] HeroClasses = {
			typeof(BulletTommyStarController), typeof(BulletToto01Controller), typeof(BulletPilo01Controller),
			typeof(BulletAbu01Controller), typeof(BulletPutty01Controller), typeof(BulletKokomy01Controller),
			typeof(BulletKokomy02Controller), typeof(BulletTommyHero1), typeof(BulletTommyHero2), typeof(BulletTommyHero3),
			typeof(BulletTommyRobotController), typeof(BulletZombieController), typeof(BulletKnightController),
			typeof(BulletDragonController), typeof(BulletToto02Controller), typeof(BulletToto03Controller),
			typeof(BulletSuckController), typeof(BulletPutty02Controller), typeof(BulletPutty03Controller),
			typeof(BulletAbu02Controller), typeof(BulletAbu03Controller), typeof(BulletKokomy03Controller),
			typeof(BulletKokomy04Controller), typeof(BulletKokomy05Controller), typeof(BulletKokomy06Controller)
		};

		/// <summary>
		/// Entry i pairs with BULLET_NPC_NAME[i] in the same way.
		/// </summary>
		static readonly Type[] NpcClasses = {
			typeof(BulletBottle01Controller), typeof(BulletHambugerController), typeof(BulletHambugerBottomController),
			typeof(BulletFlyController), typeof(BulletBossBottleController), typeof(BulletBossCanController),
			typeof(BulletBossMoongchiController), typeof(BulletBossAppleController), typeof(BulletBossHambugerController),
			typeof(BulletBossChickenController), typeof(BulletBossStumbleController)
		};

		// The falling Kokomy bullets look up three sprites by name and pick among their sprite names.
		static readonly string[] KokomyParts = { "sprite_center", "sprite_left", "sprite_right" };

		/// <summary>
		/// Game.Boot invokes this during its scan, before the first scene loads.
		/// </summary>
		[Resources]
		static void Register()
		{
			Register(GameDataManager.BULLET_NAME, HeroClasses);
			Register(GameDataManager.BULLET_NPC_NAME, NpcClasses);
		}

		static void Register(string[] names, Type[] classes)
		{
			for (int i = 0; i < names.Length; i++) {
				// The name and type are copied into per-iteration locals so each builder lambda
				// captures its own pair. The shared loop index would be past the end by the time a
				// lambda runs.
				string name = names[i];
				Type type = classes[i];
				// The prefab path is BulletManager.bulletPath plus the bullet's name, and the
				// builder returns the finished root object.
				Make.Prefab(BulletManager.bulletPath + name, () => {
					GameObject go = Make.Obj(name);
					go.AddComponent<tk2dSprite>().SetSprite(name);
					Component c = Make.Wired(go, type);
					// Only classes that declare spriteNames get the three part sprites, with the
					// field set to those same names.
					if (Make.HasField(c, "spriteNames")) {
						foreach (string part in KokomyParts) Make.Sprite(part, go, part);
						Make.Wire(c, "spriteNames", KokomyParts);
					}
					return go;
				});
			}
		}
	}
}
