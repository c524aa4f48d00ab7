// Helpers that build what a Unity scene or prefab would hold: objects, sprites, texts, cameras, colliders, clips and blank art.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static class Make
	{
		/// <summary>
		/// Position is local: x, y, z are relative to the parent, or world coordinates when there
		/// is no parent.
		/// </summary>
		public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
		{
			GameObject go = new GameObject(name);
			// Parenting comes before the position, so the coordinates are taken in the parent's
			// space.
			if (parent != null) go.transform.parent = parent.transform;
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		public static tk2dSprite Sprite(string name, GameObject parent, string spriteName, float x = 0, float y = 0)
		{
			tk2dSprite s = Obj(name, parent, x, y).AddComponent<tk2dSprite>();
			s.SetSprite(spriteName);
			return s;
		}

		public static tk2dTextMesh Text(string name, GameObject parent, string text, float x = 0, float y = 0)
		{
			tk2dTextMesh t = Obj(name, parent, x, y).AddComponent<tk2dTextMesh>();
			t.text = text;
			return t;
		}

		public static Camera Camera(string name, string tag, float size)
		{
			// At z -10 the camera sits in front of objects placed at z 0.
			GameObject go = Obj(name, null, 0, 0, -10);
			go.tag = tag;
			Camera c = go.AddComponent<Camera>();
			c.orthographicSize = size;
			return c;
		}

		// A box the player's click can hit (Physics.Raycast), with the tag the game tests.
		public static BoxCollider Collider(GameObject go, float width, float height, string tag = null)
		{
			BoxCollider b = go.AddComponent<BoxCollider>();
			// A depth of 0.1 gives the box thickness so a ray can hit it.
			b.size = new Vector3(width, height, 0.1f);
			if (tag != null) go.tag = tag;
			return b;
		}

		// A clip with its events: pairs of (time, function name).
		public static AnimationClip Clip(string name, float length, params object[] events)
		{
			AnimationClip clip = new AnimationClip(name, length);
			// Values are read in pairs, so an odd trailing value is ignored. Times may be any
			// number type because Convert.ToSingle converts them. A name slot that is not a string
			// throws on the cast.
			for (int i = 0; i + 1 < events.Length; i += 2)
				clip.AddEvent(new AnimationEvent { time = Convert.ToSingle(events[i]), functionName = (string)events[i + 1] });
			return clip;
		}

		public static Animation Animation(GameObject go, params AnimationClip[] clips)
		{
			Animation a = go.AddComponent<Animation>();
			// Each clip is registered under its own name, so it can be played by that name.
			foreach (AnimationClip c in clips) a.AddClip(c, c.name);
			return a;
		}

		// Blank art: a texture, a material or a sound that has only its name.
		public static Texture2D Texture(string name) { return new Texture2D { name = name }; }
		public static Material Material(string name) { return new Material { name = name }; }
		public static AudioClip Audio(string name, float length = 1f) { return new AudioClip { name = name, length = length }; }

		// Sets an inspector field by name (for table-driven builders).
		public static void Wire(object component, string field, object value)
		{
			// Finds public and non-public instance fields. A missing field throws and names both
			// the type and the field.
			FieldInfo f = component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f == null) throw new MissingFieldException(component.GetType().Name, field);
			f.SetValue(component, value);
		}

		public static bool HasField(object component, string field)
		{
			return component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null;
		}

		/// <summary>
		/// make receives the indexes 0..count-1. A count of 0 gives an empty array.
		/// </summary>
		public static T[] Array<T>(int count, Func<int, T> make) { return Enumerable.Range(0, count).Select(make).ToArray(); }

		// A prefab at this path, built once as an asset when Resources.Load first asks for it.
		public static void Prefab(string path, Func<GameObject> build) { Engine.RegisterResource(path, () => Engine.MakePrefab(build)); }

		// An object with the component T whose inspector fields get blank parts: each field that T itself declares
		// (or each one named, "name*n" for an array of n) gets a child named after it with the field's component
		// (a sprite, text, animator, renderer, or a plain object), a blank material or texture; an array of vectors
		// (speeds of the parts) is as long as the others, at zero.
		public static Component Wired(GameObject go, Type type, params string[] fields)
		{
			Component c = go.AddComponent(type);
			// With no names given, T's declared public fields are taken if Part can supply their
			// type (or their element type), plus Vector3 arrays. Probing with an empty name
			// creates no objects.
			string[] names = fields.Length > 0 ? fields : type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)
				.Where(f => f.FieldType == typeof(Vector3[]) || Part(f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType, "", go) != null)
				.Select(f => f.Name).ToArray();
			foreach (string spec in names) {
				string[] p = spec.Split('*');
				FieldInfo f = type.GetField(p[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (f == null) throw new MissingFieldException(type.Name, p[0]);
				// A field type that Part does not know gets null.
				if (!f.FieldType.IsArray) { f.SetValue(c, Part(f.FieldType, p[0], go)); continue; }
				Type e = f.FieldType.GetElementType();
				// Without "*n" an array gets 3 elements; for example "eyes*2" makes eyes0 and
				// eyes1.
				System.Array a = System.Array.CreateInstance(e, p.Length > 1 ? int.Parse(p[1]) : 3);
				// Vector3 arrays stay at their default of zero.
				if (e != typeof(Vector3)) for (int i = 0; i < a.Length; i++) a.SetValue(Part(e, p[0] + i, go), i);
				f.SetValue(c, a);
			}
			return c;
		}

		static object Part(Type t, string name, GameObject parent)
		{
			if (t == typeof(Material)) return Material(name);
			if (t == typeof(Texture2D)) return Texture(name);
			// Any other type has no blank part and gets null.
			if (t != typeof(GameObject) && t != typeof(Transform) && !typeof(Behaviour).IsAssignableFrom(t) && !typeof(Renderer).IsAssignableFrom(t)) return null;
			// An empty name is only a probe: it returns non-null and makes no child.
			if (name == "") return t;
			GameObject child = Obj(name, parent);
			if (t == typeof(GameObject)) return child;
			if (t == typeof(Transform)) return child.transform;
			// The sprite goes on before the animator, so the animator's object already has one.
			if (t == typeof(tk2dSpriteAnimator)) child.AddComponent<tk2dSprite>();
			return child.AddComponent(t);
		}

		// Children along a path "a/b/c" (made where missing); returns the last.
		public static GameObject Path(GameObject root, string path)
		{
			Transform t = root.transform;
			// Existing children are reused, so asking for the same path twice builds nothing new.
			foreach (string part in path.Split('/')) t = t.Find(part) ?? Obj(part, t.gameObject).transform;
			return t.gameObject;
		}
	}
}
