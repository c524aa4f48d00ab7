// The enemy prefabs: npclist/<GameDataManager.NPC_NAME[id]>, each carrying its class, its model (aniObj: the clips
// walk with its steps, attack, falldown and the boss's attack2, whose events reach the enemy through
// AnimationNpcAction), its top and front, and the parts its fields name (blank art).
using System;
using System.Linq;
using UnityEngine;

namespace Host
{
	public static class Enemies
	{
		public const string NpcPath = "npclist/";

		// Each enemy's class and the fields its class declares (an array as "name*count").
		static readonly object[][] Table = {
			new object[] { typeof(CharCanController), "frontSizePosit*5" },
			new object[] { typeof(CharMoongchiController), "effectAni", "bulletPositObj", "frontSizePosit*5" },
			new object[] { typeof(CharBottleController), "attackPositObj", "frontSizePosit*5" },
			new object[] { typeof(CharAppleController), "attackPositObj", "frontSizePosit*5" },
			new object[] { typeof(CharHambugerController), "attackPositObj", "shotPositObj", "frontSizePosit*5" },
			new object[] { typeof(CharChickenController), "frontSizePosit*5" },
			new object[] { typeof(CharDungController), "frontSizePosit*5", "attackPositObj" },
			new object[] { typeof(CharMosquitoController), "targetSprite", "frontSizePosit*5" },
			new object[] { typeof(CharCockroachController), "frontSizePosit*6" },
			new object[] { typeof(CharBossController), "particle_coin", "attackPositList*6", "attack2Posit" },
		};

		[Resources]
		static void Register()
		{
			for (int i = 0; i < Table.Length; i++) {
				string name = GameDataManager.NPC_NAME[i];
				object[] row = Table[i];
				Make.Prefab(NpcPath + name, () => {
					GameObject go = Make.Obj(name);
					Type type = (Type)row[0];
					GameObject model = Model(go, type == typeof(CharBossController));
					Component c = Make.Wired(go, type, row.Skip(1).Cast<string>().ToArray());
					Make.Wire(c, "aniObj", model);
					Make.Wire(c, "topObj", Make.Obj("top", go, 0, 0.4f));
					Make.Wire(c, "front", Make.Obj("npc_front", go, -0.1f, 0));
					return go;
				});
			}
		}

		static GameObject Model(GameObject npc, bool boss)
		{
			GameObject model = Make.Obj("model", npc);
			model.AddComponent<SkinnedMeshRenderer>();
			Make.Animation(model, Make.Clip("walk", 1f, 0.25f, "eventMoveLeft", 0.75f, "eventMoveRight"), Make.Clip("attack", 0.8f, 0.4f, "eventAttack"), Make.Clip("falldown", 1f));
			if (boss) model.animation.AddClip(Make.Clip("attack2", 1f, 0.5f, "eventAttack2"), "attack2");
			model.AddComponent<AnimationNpcAction>();
			return model;
		}
	}
}
