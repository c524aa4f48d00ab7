using System.Linq;
using UnityEngine;
using Xunit;

// The game and its engine stand-in are one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Setup
{
	// Boots the host at a scene with saved data in memory only, set up as the test gives it.
	public static void Boot(string scene, params (string key, int value)[] prefs)
	{
		// Booting with no file starts from empty in-memory data. The prefs are set before the
		// target scene loads so that it reads them, and one frame then runs its setup.
		Host.Game.Boot("scene_easteregg", null);
		foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
		Engine.LoadScene(scene);
		Engine.Frame();
	}

	public static T Find<T>(string path) where T : class { return GameObject.Find(path).GetComponent<T>(); }

	public static string Effect() { return Find<GameSoundManager>("sound").effectSource.clip.name; }

	public static void NoErrors() { Assert.Empty(Engine.Errors.Select(e => e.ToString())); }
}
