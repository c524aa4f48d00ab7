// Stand-in for 2D Toolkit (tk2d): sprites, clipped and sliced sprites, text meshes and the sprite animator.
// The art is blank: a collection knows every sprite name it is asked for.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData : Object
{
	readonly List<string> names = new List<string>();

	public int GetSpriteIdByName(string spriteName)
	{
		int id = names.IndexOf(spriteName);
		if (id < 0) { names.Add(spriteName); id = names.Count - 1; }
		return id;
	}

	public string GetSpriteName(int id) { return id >= 0 && id < names.Count ? names[id] : null; }

	public static readonly tk2dSpriteCollectionData Blank = new tk2dSpriteCollectionData { name = "blank" };
}

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData Collection = tk2dSpriteCollectionData.Blank;
	public string spriteName = "";
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	public int spriteId
	{
		get { return Collection.GetSpriteIdByName(spriteName); }
		set { spriteName = Collection.GetSpriteName(value); }
	}

	public int GetSpriteIdByName(string name) { return Collection.GetSpriteIdByName(name); }
	public void SetSprite(string name) { spriteName = name; }
	public void SetSprite(tk2dSpriteCollectionData collection, string name) { Collection = collection; spriteName = name; }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dClippedSprite : tk2dBaseSprite
{
	public Rect ClipRect = new Rect(0, 0, 1, 1);
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions = new Vector2(100, 100);
}

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	public void Commit() { }
}

// Plays its sprite's frames (blank art): nothing to draw.
public class tk2dSpriteAnimator : MonoBehaviour
{
	public void Play() { }
	public void Stop() { }
}
