// What every scene shares: the persistent "bgm" and "sound" prefabs (blank clips) and the cameras.
using UnityEngine;

namespace Host
{
	public static class Common
	{
		/// <summary>
		/// Length of the effect list: blank clips effect_0 through effect_65.
		/// </summary>
		public const int EffectCount = 66;

		[Resources]
		static void Register()
		{
			Engine.RegisterResource("bgm", () => Engine.MakePrefab(() => {
				GameObject go = Make.Obj("bgm");
				go.AddComponent<AudioSource>();
				// Two blank 60-second tracks, bgm_0 and bgm_1.
				go.AddComponent<BgmController>().bgmList = Make.Array(2, i => Make.Audio("bgm_" + i, 60f));
				return go;
			}));
			Engine.RegisterResource("sound", () => Engine.MakePrefab(() => {
				GameObject go = Make.Obj("sound");
				GameSoundManager sound = go.AddComponent<GameSoundManager>();
				sound.effectList = Make.Array(EffectCount, i => Make.Audio("effect_" + i));
				// One voice clip per letter, named from ALPHABET_BIG_NAME, so that table needs at
				// least ALPHABET_NUM entries.
				sound.alphabetList = Make.Array(GameDataManager.ALPHABET_NUM, i => Make.Audio("voice_" + GameDataManager.ALPHABET_BIG_NAME[i]));
				sound.effectSource = Make.Obj("effect", go).AddComponent<AudioSource>();
				sound.loopSource = Make.Obj("loop", go).AddComponent<AudioSource>();
				sound.voiceSource = Make.Obj("voice", go).AddComponent<AudioSource>();
				return go;
			}));
			foreach (WordInfo word in GameDataManager.getWordInfoList()) {
				string name = word.Word;
				// Word voices are registered as plain clips, not prefabs, and each lambda builds
				// the clip for its own word.
				Engine.RegisterResource(GameSoundManager.wordPath + name, () => Make.Audio("voice_" + name));
			}
		}

		// The main camera and the UI camera that the scripts look up.
		public static Camera Cameras()
		{
			// Both cameras sit at z -10 with an orthographic half-height of 1.6; only the main one
			// carries the MainCamera tag, and the UI camera is returned to the caller.
			Make.Camera("Main Camera", "MainCamera", 1.6f);
			return Make.Camera("UI_Camera", "Untagged", 1.6f);
		}
	}
}
