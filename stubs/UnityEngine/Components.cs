// Stand-in for the Unity engine (UnityEngine): renderers, materials, textures, cameras, colliders and raycasts, audio,
// legacy animation with its events, and WWW. Drawing and sound are plain holders of their state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Color color = Color.white;

		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; foreach (var t in source.textures) textures[t.Key] = t.Value; }

		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }
		internal override Object CloneAsset() { return new Material(this); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		// Each copy draws with its own material, as Unity's renderer.material does.
		internal override void CopyFrom(Component source, Func<object, object> map)
		{
			Renderer r = (Renderer)source;
			enabled = r.enabled;
			material = r.material == null ? null : new Material(r.material);
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	// An orthographic camera looking along +z.
	public class Camera : Behaviour
	{
		/// <summary>
		/// A new camera here has size 1, where a camera added in Unity starts at 5.
		/// </summary>
		public float orthographicSize = 1f;

		public static Camera main
		{
			get {
				foreach (Camera c in Engine.Live<Camera>()) if (c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = orthographicSize, w = h * Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * w, c.y + (p.y / Screen.height * 2f - 1f) * h, c.z + p.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>
		/// Colliders other than BoxCollider never report a hit in this stub, where Unity also hits
		/// sphere, capsule and mesh colliders.
		/// </summary>
		internal virtual bool Hit(Ray ray, out float distance) { distance = 0; return false; }
	}

	// An axis-aligned box in world space (scaled, not rotated).
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override bool Hit(Ray ray, out float distance)
		{
			Vector3 c = transform.TransformPoint(center), s = Vector3.Scale(size, transform.lossyScale) * 0.5f;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { c.x - Math.Abs(s.x), c.y - Math.Abs(s.y), c.z - Math.Abs(s.z) }, hi = { c.x + Math.Abs(s.x), c.y + Math.Abs(s.y), c.z + Math.Abs(s.z) };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-9f) {
					if (o[i] < lo[i] || o[i] > hi[i]) { distance = 0; return false; }
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			// A ray that starts inside the box hits it here at distance 0, unlike Unity, whose
			// raycasts do not detect a collider the ray starts inside.
			distance = Math.Max(near, 0f);
			return near <= far && far >= 0;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		// Hits the nearest active collider along the ray within the distance.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			bool found = false;
			foreach (Collider c in Engine.Live<Collider>()) {
				float d;
				if (!c.enabled || !c.Hit(ray, out d) || d > distance || (found && d >= hit.distance)) continue;
				hit.collider = c;
				hit.distance = d;
				found = true;
			}
			return found;
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	// Records what it plays: the clip, the volume, whether it loops.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode = WrapMode.Default;
		public readonly List<AnimationEvent> events = new List<AnimationEvent>();

		public AnimationClip() { }
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }

		public void AddEvent(AnimationEvent e) { events.Add(e); }
	}

	public class AnimationState
	{
		public readonly AnimationClip clip;
		public float speed = 1f;
		public float time;
		public WrapMode wrapMode;
		public bool enabled;
		internal bool fresh;

		internal AnimationState(AnimationClip clip) { this.clip = clip; wrapMode = clip.wrapMode; }

		public string name { get { return clip.name; } }
		public float length { get { return clip.length; } }
	}

	// Legacy animation: clips with a length and events; as a clip plays past an event, the event's function is
	// sent to the animated object.
	public class Animation : Behaviour, IEnumerable
	{
		[EngineState] List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		WrapMode mode = WrapMode.Default;

		// The default for new clips; setting it sets every clip's mode.
		public WrapMode wrapMode { get { return mode; } set { mode = value; foreach (AnimationState s in states) s.wrapMode = value; } }

		public void AddClip(AnimationClip c, string newName)
		{
			if (c.name != newName) { c = new AnimationClip(newName, c.length) { wrapMode = c.wrapMode }; }
			states.Add(new AnimationState(c));
			if (clip == null) clip = c;
		}

		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
		public int GetClipCount() { return states.Count; }
		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
		public bool isPlaying { get { return states.Any(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		// Starts the clip (without rewinding it when it already plays) and stops the others.
		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) { Debug.LogError("Animation " + name + " not found on " + gameObject.name); return false; }
			foreach (AnimationState o in states) if (o != s) o.enabled = false;
			if (!s.enabled) { s.enabled = true; s.time = 0; s.fresh = true; }
			return true;
		}
		public bool Play() { return clip != null && Play(clip.name); }
		/// <summary>
		/// Both overloads switch clips at once with no blending and ignore fadeLength, where Unity
		/// fades the clip in over fadeLength, which is 0.3 seconds by default.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }

		public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0; } }

		internal override void OnEngineEnable() { if (playAutomatically && clip != null) Play(clip.name); }

		internal override void CopyFrom(Component source, Func<object, object> map)
		{
			Animation a = (Animation)source;
			clip = a.clip;
			playAutomatically = a.playAutomatically;
			mode = a.mode;
			foreach (AnimationState s in a.states) states.Add(new AnimationState(s.clip) { speed = s.speed, wrapMode = s.wrapMode });
		}

		WrapMode ModeOf(AnimationState s)
		{
			WrapMode m = s.wrapMode != WrapMode.Default ? s.wrapMode : mode;
			return m == WrapMode.Default ? WrapMode.Once : m;
		}

		// Advances the playing clips and sends the events they pass.
		internal void Tick(float dt)
		{
			foreach (AnimationState s in states.ToArray()) {
				if (!s.enabled || s.length <= 0) continue;
				float from = s.time, to = from + dt * s.speed;
				bool first = s.fresh;
				s.fresh = false;
				WrapMode wrap = ModeOf(s);
				float len = s.length;
				if (wrap == WrapMode.Loop || wrap == WrapMode.PingPong) {
					List<AnimationEvent> passed = new List<AnimationEvent>();
					for (int k = (int)Math.Floor(from / len); k * len < to; k++) {
						float a = Math.Max(from, k * len) - k * len, b = Math.Min(to, (k + 1) * len) - k * len;
						bool back = wrap == WrapMode.PingPong && k % 2 == 1;
						bool start = k * len >= from && (k > 0 || first);
						passed.AddRange(EventsBetween(s, back ? len - b : a, back ? len - a : b, start, back));
					}
					s.time = to;
					Send(passed);
				} else {
					float end = Math.Min(to, len);
					List<AnimationEvent> passed = EventsBetween(s, from, end, first, false);
					if (to >= len) {
						if (wrap == WrapMode.ClampForever) { s.time = len; if (from >= len) passed.Clear(); }
						else { s.enabled = false; s.time = 0; }
					} else {
						s.time = to;
					}
					Send(passed);
				}
			}
		}

		static List<AnimationEvent> EventsBetween(AnimationState s, float a, float b, bool includeStart, bool backward)
		{
			List<AnimationEvent> list = s.clip.events.Where(e => (e.time > a || (includeStart && e.time == a)) && e.time <= b).OrderBy(e => e.time).ToList();
			if (backward) list.Reverse();
			return list;
		}

		void Send(List<AnimationEvent> events) { foreach (AnimationEvent e in events) if (this) gameObject.SendMessage(e.functionName); }
	}

	// Reads a local file named by path or file:// address, done at once; other addresses fail with an error.
	public class WWW : IDisposable
	{
		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }

		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			if (File.Exists(path)) text = File.ReadAllText(path); else { text = ""; error = "cannot read " + url; }
		}

		public void Dispose() { }
	}
}
