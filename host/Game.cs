// The host's engine side: boots a scene, runs frames and takes the player's input. Tests drive the game through it too.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Host
{
	// Marks a static method that builds the scene of this name.
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class SceneAttribute : Attribute
	{
		/// <summary>
		/// Boot registers the marked method under this key, which is the key Engine.LoadScene is
		/// later given.
		/// </summary>
		public readonly string Name;
		public SceneAttribute(string name) { Name = name; }
	}

	// Marks a static method that registers prefabs and assets for Resources.Load.
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ResourcesAttribute : Attribute { }

	public static class Game
	{
		public const string FirstScene = "scene_intro";

		/// <summary>
		/// Program's read loop checks this before each line and stops reading commands once the
		/// engine has asked to quit.
		/// </summary>
		public static bool Quit { get { return Engine.QuitRequested; } }

		/// <summary>
		/// The order matters. The culture is fixed first so every later parse and format is
		/// invariant. The engine is reset before anything is registered. The prefs file is chosen
		/// before any scene code can read it, and all scenes and resources are registered before
		/// LoadScene builds the first scene. A null prefsFile leaves PlayerPrefs on its default
		/// store.
		/// </summary>
		public static void Boot(string scene, string prefsFile)
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			Engine.Reset();
			if (prefsFile != null) PlayerPrefs.UseFile(prefsFile);
			// A fixed seed gives every boot the same random sequence, so a scripted run repeats
			// exactly.
			UnityEngine.Random.seed = 1;
			// Every static method of every type in the assembly is checked, public or not. A
			// method may carry both marks, and a Resources method runs as soon as it is found.
			foreach (MethodInfo m in typeof(Game).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))) {
				SceneAttribute s = m.GetCustomAttribute<SceneAttribute>();
				// Delegate.CreateDelegate throws if the marked method does not match Action, which
				// means it must take no parameters and return void.
				if (s != null) Engine.RegisterScene(s.Name, (Action)Delegate.CreateDelegate(typeof(Action), m));
				if (m.IsDefined(typeof(ResourcesAttribute))) m.Invoke(null, null);
			}
			Engine.LoadScene(scene);
		}

		// Runs one command line; returns what it prints.
		public static string Do(string line)
		{
			// A null separator splits on any whitespace, and RemoveEmptyEntries drops the gaps.
			// For example, "  click  10 20 " becomes ["click", "10", "20"].
			string[] p = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # print nothing.
			if (p.Length == 0 || p[0].StartsWith("#")) return "";
			// A missing argument raises IndexOutOfRangeException, a bad number raises
			// FormatException, and an unknown key name makes Enum.Parse throw ArgumentException.
			// All three become "bad command"; any other exception is not caught.
			try {
				switch (p[0]) {
				case "wait": Wait(float.Parse(p[1], CultureInfo.InvariantCulture)); return "";
				case "press": return Press(p[1], p[2], p.Length > 3 ? p[3] : null) ? "" : "no active object " + p[1] + "\n";
				case "click": Click(float.Parse(p[1], CultureInfo.InvariantCulture), float.Parse(p[2], CultureInfo.InvariantCulture)); return "";
				case "key": Key(p[1]); return "";
				case "show": return Show(p.Length > 1 ? p[1] : null);
				case "prefs": return string.Concat(PlayerPrefs.Describe().Select(l => l + "\n"));
				}
			} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException) {
				return "bad command: " + line + "\n";
			}
			// This is reached only when no case matched the first word.
			return "unknown command: " + p[0] + " (wait S, press PATH METHOD [ARG], click X Y, key NAME, show [PATH], prefs)\n";
		}

		public static void Wait(float seconds) { Engine.Run(seconds); }

		// Sends METHOD to the object at PATH, as a 2D Toolkit button does, then runs a frame.
		public static bool Press(string path, string method, string arg = null)
		{
			// GameObject.Find returns only active objects, so an inactive target reports "no
			// active object".
			GameObject go = GameObject.Find(path);
			if (go == null) return false;
			if (arg == null) go.SendMessage(method); else go.SendMessage(method, arg);
			// One frame runs after the message so its effects show up in a following "show".
			Engine.Frame();
			return true;
		}

		public static void Click(float x, float y) { Input.Click(x, y); Engine.Frame(); }

		/// <summary>
		/// Enum.Parse here is case-sensitive, so NAME must spell a KeyCode member exactly.
		/// </summary>
		public static void Key(string name) { Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), name)); Engine.Frame(); }

		// The active objects under PATH (or the whole scene) with their positions, texts, sprites, bars, textures and playing clips.
		public static string Show(string path = null)
		{
			StringBuilder sb = new StringBuilder();
			if (path == null) {
				// Inactive roots are skipped here, and Describe skips inactive children.
				foreach (GameObject root in Engine.Roots()) if (root.activeInHierarchy) Describe(root.transform, 0, sb);
			} else {
				GameObject go = GameObject.Find(path);
				if (go == null) return "no active object " + path + "\n";
				Describe(go.transform, 0, sb);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Opaque values add nothing; 0.5 gives " alpha 0.50".
		/// </summary>
		static string Alpha(float a) { return a < 1f ? string.Format(CultureInfo.InvariantCulture, " alpha {0:F2}", a) : ""; }

		// The screen pixel whose click reaches this point through the camera that the game's taps use.
		static string ClickAt(Vector3 p)
		{
			// When no UI_Camera is found, Camera.main is used instead.
			GameObject ui = GameObject.Find("UI_Camera");
			Camera cam = ui != null ? ui.camera : Camera.main;
			// orthographicSize is the half-height in world units, and w is the half-width scaled
			// by the screen's aspect ratio.
			float h = cam.orthographicSize, w = h * Screen.width / Screen.height;
			Vector3 c = cam.transform.position;
			// The offset from the camera centre is mapped from -1..1 to 0..Screen size. For
			// example, with size 1 on an 800x600 screen, w is 1.333, and a point 0.5 right of the
			// camera gives ((0.375 + 1) / 2) * 800 = 550.
			return string.Format(CultureInfo.InvariantCulture, " (click {0:F0} {1:F0})", ((p.x - c.x) / w + 1) / 2 * Screen.width, ((p.y - c.y) / h + 1) / 2 * Screen.height);
		}

		static void Describe(Transform t, int depth, StringBuilder sb)
		{
			GameObject go = t.gameObject;
			// Each depth level is indented by two spaces.
			sb.Append(' ', depth * 2).Append(go.name).Append(string.Format(CultureInfo.InvariantCulture, " ({0:F2}, {1:F2})", t.position.x, t.position.y));
			tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
			if (text != null) sb.Append(" \"").Append(text.text).Append('"').Append(Alpha(text.color.a));
			tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
			// A sprite with an empty name prints nothing here.
			if (sprite != null && sprite.spriteName != "") sb.Append(" [").Append(sprite.spriteName).Append(']').Append(Alpha(sprite.color.a));
			tk2dSlicedSprite sliced = go.GetComponent<tk2dSlicedSprite>();
			if (sliced != null) sb.Append(string.Format(CultureInfo.InvariantCulture, " <{0:F1} x {1:F1}>", sliced.dimensions.x, sliced.dimensions.y));
			Animation anim = go.GetComponent<Animation>();
			// Each enabled state, meaning a clip that is running, is listed with a ~ prefix.
			if (anim != null) foreach (AnimationState s in anim) if (s.enabled) sb.Append(" ~").Append(s.name);
			Renderer r = go.GetComponent<Renderer>();
			if (r != null && r.material != null && r.material.GetTexture("_MainTex") != null) sb.Append(" {").Append(r.material.GetTexture("_MainTex").name).Append('}');
			if (r != null && !r.enabled) sb.Append(" (hidden)");
			// Only the x scale is checked, and a scale of exactly 1 prints nothing.
			if (t.localScale.x != 1f) sb.Append(string.Format(CultureInfo.InvariantCulture, " scale {0:F2}", t.localScale.x));
			tk2dClippedSprite clipped = go.GetComponent<tk2dClippedSprite>();
			if (clipped != null && clipped.ClipRect.width < 1f) sb.Append(string.Format(CultureInfo.InvariantCulture, " clip {0:F2}", clipped.ClipRect.width));
			if (clipped != null && clipped.ClipRect.height < 1f) sb.Append(string.Format(CultureInfo.InvariantCulture, " clip height {0:F2}", clipped.ClipRect.height));
			// Objects with a BoxCollider get the pixel that a "click X Y" command needs to reach
			// them.
			if (go.GetComponent<BoxCollider>() != null) sb.Append(ClickAt(t.position));
			AudioSource a = go.GetComponent<AudioSource>();
			if (a != null && a.isPlaying) sb.Append(string.Format(CultureInfo.InvariantCulture, " <{0} volume {1:F1}>", a.clip.name, a.volume));
			sb.Append('\n');
			// Only children active in themselves are walked, so a hidden branch and everything
			// under it is left out.
			foreach (Transform c in t) if (c.gameObject.activeSelf) Describe(c, depth + 1, sb);
		}
	}
}
