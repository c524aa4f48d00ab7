// The heroes' prefabs: Tommy's six forms (tommy/tommy01..06: the bones CharTSController looks up and the clips idle,
// move, attack, victory, die, in the order of the hero clips (3 jump, 4 falldown), whose events reach TS through
// AnimationAction) and Pilo's umbrella textures (friendmap/);
// and the models of the friends that scene_game places (blank art). The props (probs/) are Friend.Probs.
using UnityEngine;

namespace Host
{
	public static class Heroes
	{
		// The bones under a Tommy model that CharTSController looks up.
		static readonly string[] Bones = {
			"Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 Head/Bip001 HeadNub",
			"Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Bip001 L Hand",
			"Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 Head/Bone001"
		};

		[Resources]
		static void Register()
		{
			foreach (string path in GameDataManager.TOMMY_PREFEB_NAME)
				Make.Prefab(path, () => {
					GameObject go = Model(path.Substring(path.IndexOf('/') + 1), null,
						Make.Clip("idle", 1f), Make.Clip("move", 0.6f, 0.15f, "eventMoveLeft", 0.45f, "eventMoveRight"),
						Make.Clip("attack", 0.6f, 0.15f, "eventHeroAttackAniPause", 0.3f, "eventAttack", 0.6f, "eventHeroAttackAniComplete"),
						Make.Clip("victory", 1f), Make.Clip("die", 1f));
					foreach (string bone in Bones) Make.Path(go, bone);
					return go;
				});
			for (int open = 1; open <= 2; open++)
				for (int level = 1; level <= 3; level++) {
					string name = "Pilo_umbrella_0" + open + "_0" + level;
					Engine.RegisterResource("friendmap/" + name, () => Make.Texture(name));
				}
		}

		// A model: its clips, AnimationAction to pass their events to the hero above it, and its "top".
		public static GameObject Model(string name, GameObject parent, params AnimationClip[] clips)
		{
			GameObject go = Make.Obj(name, parent);
			go.AddComponent<SkinnedMeshRenderer>();
			Make.Animation(go, clips);
			go.AddComponent<AnimationAction>();
			Make.Obj("top", go, 0, 0.5f);
			return go;
		}

		// A friend's model: idle, walk, attack (its fire event; Putty fires from both hands), jump, falldown.
		public static GameObject FriendModel(GameObject parent, bool twoHands)
		{
			AnimationClip attack = twoHands ? Make.Clip("attack", 0.8f, 0.3f, "eventAttack", 0.5f, "eventAttack2")
				: Make.Clip("attack", 0.8f, 0.4f, "eventAttack");
			return Model("model", parent, Make.Clip("idle", 1f), Make.Clip("walk", 0.8f), attack, Make.Clip("jump", 0.6f), Make.Clip("falldown", 1f));
		}
	}
}
