// Stand-in for the Unity engine (UnityEngine): the player loop that the host drives (frames, lifecycle, scenes,
// resources, instantiation, destruction), and the static services the game calls (Time, Application, Input, Screen,
// PlayerPrefs, Resources, Debug).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame lasts exactly this long, so Time.deltaTime is always 1/30 s times timeScale.
		/// In Unity, deltaTime is the measured length of the last frame.
		/// </summary>
		public const float FrameTime = 1f / 30f;

		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<Object>> resourceMakers = new Dictionary<string, Func<Object>>();
		static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		static int deferDepth;
		internal static int prefabDepth;
		static string pendingLevel;

		public static bool QuitRequested { get; internal set; }
		public static readonly List<Exception> Errors = new List<Exception>();

		// --- what the host sets up -----------------------------------------------------------------------------

		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

		// A prefab or asset that Resources.Load returns under this path; made once, when first asked for.
		public static void RegisterResource(string path, Func<Object> maker) { resourceMakers[path] = maker; resources.Remove(path); }

		// Builds a prefab: objects made inside are assets, outside the scene, and run no scripts.
		public static GameObject MakePrefab(Func<GameObject> build)
		{
			prefabDepth++;
			try { return build(); } finally { prefabDepth--; }
		}

		// Forgets every object, the time, the input and the settings (tests start each from nothing).
		public static void Reset()
		{
			roots.Clear();
			behaviours.Clear();
			destroyQueue.Clear();
			resources.Clear();
			Errors.Clear();
			pendingLevel = null;
			deferDepth = prefabDepth = 0;
			QuitRequested = false;
			Time.Reset();
			Input.Clear();
			PlayerPrefs.Reset();
			GoogleIAB.Reset();
			Application.loadedLevelName = "";
		}

		// Loads a scene at once (the host's first scene).
		public static void LoadScene(string name) { pendingLevel = name; LoadPendingLevel(); }

		// Runs one frame: Start, Update, coroutines, animations, LateUpdate, then destruction and scene loading.
		public static void Frame()
		{
			// No FixedUpdate, physics or rendering step runs here, unlike Unity's player loop.
			// Scripts get only Start, Update, coroutines, LateUpdate and the lifecycle messages.
			Time.Advance(FrameTime);
			RunStarts();
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.started && IsLive(b)) Call(b, "Update");
			foreach (MonoBehaviour b in behaviours.ToArray())
				foreach (Coroutine c in b.coroutines.ToArray()) if (c.Ready && !b.destroyed) c.Step();
			foreach (Animation a in Live<Animation>()) a.Tick(Time.deltaTime);
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.started && IsLive(b)) Call(b, "LateUpdate");
			foreach (KeyValuePair<float, Object> d in destroyQueue.ToArray())
				if (d.Key <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.Value); }
			Input.Clear();
			LoadPendingLevel();
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames && !QuitRequested; i++) Frame();
		}

		public static IEnumerable<GameObject> Roots() { return roots.Where(r => !r.destroyed).ToArray(); }

		public static IEnumerable<T> Live<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject r in Roots())
				foreach (Transform t in r.transform.SelfAndDescendants())
					if (t.gameObject.activeInHierarchy)
						foreach (Component c in t.gameObject.components.ToArray())
							if (c is T && !c.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled)) list.Add((T)c);
			return list;
		}

		// --- lifecycle --------------------------------------------------------------------------------------------

		internal static bool IsLive(Behaviour b) { return !b.destroyed && b.enabled && !b.go.isPrefab && deferDepth == 0 && b.go.activeInHierarchy; }

		internal static void AddRoot(GameObject go) { if (!go.isPrefab && !roots.Contains(go)) roots.Add(go); }
		internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

		internal static void ComponentAdded(Component c)
		{
			if (c.go.isPrefab) return;
			if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
			if (deferDepth == 0 && c.go.activeInHierarchy) Activate(c);
		}

		static void Activate(Component c)
		{
			MonoBehaviour m = c as MonoBehaviour;
			if (m != null && !m.awoken) { m.awoken = true; Call(m, "Awake"); }
			Behaviour b = c as Behaviour;
			if (b != null && b.enabled && !b.destroyed) Enable(b);
		}

		static void Enable(Behaviour b) { if (b is MonoBehaviour) Call((MonoBehaviour)b, "OnEnable"); else b.OnEngineEnable(); }

		static void Disable(Behaviour b)
		{
			if (b is MonoBehaviour) Call((MonoBehaviour)b, "OnDisable"); else b.OnEngineDisable();
		}

		internal static void EnabledChanged(Behaviour b, bool wasLive)
		{
			bool live = IsLive(b);
			if (live && !wasLive) Enable(b);
			if (!live && wasLive) Disable(b);
		}

		// Runs a change of activity or parent, then tells the components whose object turned on or off.
		internal static void ChangeActive(GameObject root, Action change)
		{
			if (root.isPrefab || deferDepth > 0) { change(); return; }
			List<Transform> nodes = root.transform.SelfAndDescendants().ToList();
			bool[] before = nodes.Select(n => n.gameObject.activeInHierarchy).ToArray();
			change();
			for (int i = 0; i < nodes.Count; i++) {
				GameObject go = nodes[i].gameObject;
				if (go.activeInHierarchy == before[i]) continue;
				foreach (Component c in go.components.ToArray()) {
					if (go.activeInHierarchy) { Activate(c); continue; }
					Behaviour b = c as Behaviour;
					if (b == null || !b.enabled) continue;
					Disable(b);
					if (b is MonoBehaviour) ((MonoBehaviour)b).StopAllCoroutines();
				}
			}
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 10; pass++) {
				MonoBehaviour[] pending = behaviours.Where(b => !b.started && b.awoken && IsLive(b)).ToArray();
				if (pending.Length == 0) return;
				foreach (MonoBehaviour b in pending) {
					if (b.started || !IsLive(b)) continue;
					b.started = true;
					Call(b, "Start");
				}
			}
		}

		static void Call(MonoBehaviour b, string method)
		{
			MethodInfo m = FindMessage(b.GetType(), method, null);
			if (m == null || m.GetParameters().Length != 0) return;
			try {
				object ret = m.Invoke(b, null);
				if (ret is IEnumerator) b.StartCoroutine((IEnumerator)ret);
			} catch (TargetInvocationException e) {
				ReportException(e.InnerException);
			}
		}

		internal static MethodInfo FindMessage(Type type, string name, object value)
		{
			string key = type.FullName + ":" + name + ":" + (value != null);
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found)) return found;
			MethodInfo none = null, one = null;
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name) continue;
					int n = m.GetParameters().Length;
					if (n == 0 && none == null) none = m;
					if (n == 1 && one == null) one = m;
				}
			found = value != null ? (one ?? none) : (none ?? one);
			methodCache[key] = found;
			return found;
		}

		internal static object Convert(object value, Type type)
		{
			if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value)) return value;
			return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		public static void ReportException(Exception e)
		{
			Errors.Add(e);
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// --- instantiation ----------------------------------------------------------------------------------------

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (source == null) return original.CloneAsset();
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy;
			deferDepth++;
			int savedPrefab = prefabDepth;
			prefabDepth = 0;
			try {
				copy = CopyTree(source, null, map);
				copy.name = source.name + "(Clone)";
				Transform t = copy.transform;
				foreach (KeyValuePair<object, object> pair in map)
					if (pair.Key is Component) ((Component)pair.Value).CopyFrom((Component)pair.Key, v => MapValue(v, map));
				t.localPosition = position ?? source.transform.position;
				t.localRotation = rotation ?? source.transform.rotation;
			} finally {
				deferDepth--;
				prefabDepth = savedPrefab;
			}
			if (copy.activeInHierarchy)
				foreach (Transform n in copy.transform.SelfAndDescendants())
					if (n.gameObject.activeInHierarchy)
						foreach (Component c in n.gameObject.components.ToArray()) Activate(c);
			return original is Component ? map[original] as Object : copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.activeSelfFlag = source.activeSelfFlag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null) copy.transform.SetParent(parent, false);
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed) map[c] = copy.AddComponent(c.GetType(), false);
			foreach (Transform child in source.transform.children)
				if (!child.destroyed) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		// A field value of an instantiated copy: references into the copied tree point at the copies.
		static object MapValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object m;
			if (map.TryGetValue(v, out m)) return m;
			Array a = v as Array;
			if (a != null) {
				Array na = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsPrimitive)
					for (int i = 0; i < a.Length; i++) na.SetValue(MapValue(a.GetValue(i), map), i);
				return na;
			}
			if (v is ArrayList) return new ArrayList(((ArrayList)v).Cast<object>().Select(o => MapValue(o, map)).ToArray());
			return v;
		}

		// --- destruction and scenes -------------------------------------------------------------------------------

		internal static void Destroy(Object obj, float t) { destroyQueue.Add(new KeyValuePair<float, Object>(Time.time + t, obj)); }

		static void DestroyNow(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (comp is Transform) go = comp.gameObject;
			if (go != null) {
				if (go.activeInHierarchy) ChangeActive(go, delegate { go.activeSelfFlag = false; });
				foreach (Transform n in go.transform.SelfAndDescendants().ToArray())
					foreach (Component c in n.gameObject.components.ToArray()) DestroyComponent(c);
				foreach (Transform n in go.transform.SelfAndDescendants().ToArray()) n.gameObject.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				roots.Remove(go);
			} else if (comp != null) {
				Behaviour b = comp as Behaviour;
				if (b != null && IsLive(b)) Disable(b);
				DestroyComponent(comp);
				comp.gameObject.components.Remove(comp);
			} else {
				obj.destroyed = true;
			}
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour m = c as MonoBehaviour;
			if (m != null) {
				if (m.awoken) Call(m, "OnDestroy");
				m.StopAllCoroutines();
				behaviours.Remove(m);
			}
			c.destroyed = true;
		}

		internal static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go != null) go.transform.SelfAndDescendants().ToList().ForEach(t => t.gameObject.keep = true);
		}

		internal static void RequestLevel(string name)
		{
			if (!scenes.ContainsKey(name)) { Debug.LogError("Level '" + name + "' couldn't be loaded: no such scene"); return; }
			pendingLevel = name;
		}

		static void LoadPendingLevel()
		{
			if (pendingLevel == null) return;
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject root in Roots()) if (!root.keep) DestroyNow(root);
			destroyQueue.RemoveAll(d => !d.Value);
			Application.loadedLevelName = name;
			Debug.Log("[scene] " + name);
			GameObject[] kept = Roots().ToArray();
			deferDepth++;
			try { scenes[name](); } finally { deferDepth--; }
			foreach (GameObject root in Roots())
				if (!kept.Contains(root))
					foreach (Transform n in root.transform.SelfAndDescendants())
						if (n.gameObject.activeInHierarchy)
							foreach (Component c in n.gameObject.components.ToArray()) Activate(c);
		}

		internal static Object LoadResource(string path)
		{
			Object found;
			if (resources.TryGetValue(path, out found)) return found;
			Func<Object> maker;
			if (resourceMakers.TryGetValue(path, out maker)) {
				found = maker();
			} else {
				// A path with no registered maker is read only as a .txt file under a Resources
				// folder beside the program, and comes back as a TextAsset. Unity loads any asset
				// type that is packed into the build.
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
				if (File.Exists(file)) found = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			}
			if (found != null) resources[path] = found;
			return found;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		/// <summary>
		/// Here fixedTime simply equals time. In Unity it is the time of the last fixed step.
		/// </summary>
		public static float fixedTime { get { return time; } }
		public static float timeScale = 1f;

		internal static void Advance(float frame) { deltaTime = frame * timeScale; time += deltaTime; }
		internal static void Reset() { deltaTime = time = 0; timeScale = 1f; }
	}

	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }
	/// <summary>
	/// Only three languages, and three platforms above, exist here, and systemLanguage is a
	/// settable field that defaults to English. Unity's enums list many more values, and its
	/// systemLanguage reads the device.
	/// </summary>
	public enum SystemLanguage { Korean, Chinese, English }

	public sealed class AsyncOperation : YieldInstruction { }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		// A desktop player, so the mouse paths of the game run.
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static SystemLanguage systemLanguage = SystemLanguage.English;

		/// <summary>
		/// The level loads all at once at the end of the current Frame, and the returned
		/// AsyncOperation has no progress or isDone, unlike Unity's.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string name) { Engine.RequestLevel(name); return new AsyncOperation(); }
		public static void Quit() { Debug.Log("[application] quit"); Engine.QuitRequested = true; }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Screen
	{
		/// <summary>
		/// These sizes are fixed, writable fields here. In Unity, width and height are read-only
		/// and come from the display.
		/// </summary>
		public static int width = 1280;
		public static int height = 800;
		public static int sleepTimeout;
	}

	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// Key, mouse and touch state that the host sets for one frame.
	public static class Input
	{
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static bool mouseDown;
		static readonly List<Touch> touchList = new List<Touch>();

		public static Vector3 mousePosition { get; private set; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		/// <summary>
		/// Only button 0 can report a press here, while Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }

		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static void Click(float x, float y) { mouseDown = true; mousePosition = new Vector3(x, y, 0); }
		internal static void Clear() { keysDown.Clear(); mouseDown = false; touchList.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogError(object message) { Console.Out.WriteLine("ERROR " + message); }
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.LoadResource(path); }
	}

	// Kept in a file that the host names (tests: memory only).
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
		static string file;

		public static void UseFile(string path)
		{
			file = path;
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path)) {
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				string v = string.Join("\t", p.Skip(2));
				values[p[1]] = p[0] == "int" ? (object)int.Parse(v, CultureInfo.InvariantCulture)
					: p[0] == "float" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
			}
		}

		internal static void Reset() { file = null; values.Clear(); }

		static T Get<T>(string key, T fallback) { object v; return values.TryGetValue(key, out v) && v is T ? (T)v : fallback; }
		/// <summary>
		/// Each change is written to the file at once. Unity keeps changes in memory until Save is
		/// called or the application quits.
		/// </summary>
		static void Set(string key, object value) { values[key] = value; Save(); }

		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); Save(); }

		public static void Save()
		{
			if (file == null) return;
			File.WriteAllLines(file, Describe());
		}

		// One line a key: type, key, value.
		public static IEnumerable<string> Describe()
		{
			return values.Select(p => (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" + p.Key + "\t"
				+ System.Convert.ToString(p.Value, CultureInfo.InvariantCulture)).ToArray();
		}
	}
}
