// Stand-in for iTween: MoveTo (position, path, x/y/z) and RotateBy move the object over their time (after their delay,
// in scaled time, eased), then send oncomplete to oncompletetarget (default: the moved object) with oncompleteparams.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Hashtable args;
	bool rotate;
	float elapsed;
	bool begun;
	Vector3[] points;
	Vector3 startEuler, turn;

	public static Hashtable Hash(params object[] pairs)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i].ToString().ToLowerInvariant()] = pairs[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, true); }

	// A new tween of the same kind replaces the one running on the object.
	static void Launch(GameObject target, Hashtable args, bool rotate)
	{
		foreach (Component old in target.components)
			if (old is iTween && ((iTween)old).rotate == rotate) Destroy(old);
		Hashtable lower = new Hashtable();
		foreach (DictionaryEntry e in args) lower[e.Key.ToString().ToLowerInvariant()] = e.Value;
		iTween t = target.AddComponent<iTween>();
		t.args = lower;
		t.rotate = rotate;
	}

	float Number(string key, float fallback) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback; }

	void Update()
	{
		if (args == null) return;
		elapsed += Time.deltaTime;
		// Keys such as looptype, islocal, orienttopath and ignoretimescale are not read in this
		// stub, so a tween plays once, in world position and scaled time, while iTween honours
		// them.
		float delay = Number("delay", 0f), time = Number("time", 1f);
		if (elapsed < delay) return;
		if (!begun) Begin();
		float t = time <= 0 ? 1f : Mathf.Clamp01((elapsed - delay) / time);
		float k = Ease(args.ContainsKey("easetype") ? args["easetype"].ToString() : "easeOutExpo", t);
		if (rotate) transform.localRotation = Quaternion.Euler(startEuler + turn * k);
		else transform.position = PointOnPath(k);
		if (t < 1f) return;
		Hashtable finished = args;
		args = null;
		Destroy(this);
		if (finished.ContainsKey("oncomplete")) {
			GameObject receiver = finished.ContainsKey("oncompletetarget") ? (GameObject)finished["oncompletetarget"] : gameObject;
			receiver.SendMessage(finished["oncomplete"].ToString(), finished["oncompleteparams"]);
		}
	}

	void Begin()
	{
		begun = true;
		Vector3 from = transform.position;
		if (rotate) {
			startEuler = transform.localEulerAngles;
			turn = new Vector3(Number("x", 0), Number("y", 0), Number("z", 0)) * 360f;
			return;
		}
		List<Vector3> list = new List<Vector3> { from };
		if (args.ContainsKey("path")) list.AddRange((Vector3[])args["path"]);
		else if (args.ContainsKey("position")) list.Add(args["position"] is Transform ? ((Transform)args["position"]).position : (Vector3)args["position"]);
		else list.Add(new Vector3(Number("x", from.x), Number("y", from.y), Number("z", from.z)));
		points = list.ToArray();
	}

	// A Catmull-Rom curve through the points, at fraction k of its segments.
	Vector3 PointOnPath(float k)
	{
		int n = points.Length - 1;
		if (n == 1) return points[0] + (points[1] - points[0]) * k;
		float f = Mathf.Clamp(k, 0f, 1f) * n;
		int i = Math.Min((int)f, n - 1);
		float u = f - i;
		Vector3 p0 = points[Math.Max(i - 1, 0)], p1 = points[i], p2 = points[i + 1], p3 = points[Math.Min(i + 2, n)];
		return 0.5f * ((2f * p1) + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
	}

	static float Ease(string name, float t)
	{
		switch (name) {
		case "linear": return t;
		case "easeInQuad": return t * t;
		case "easeInSine": return 1f - Mathf.Cos(t * Mathf.PI / 2f);
		case "easeOutCubic": return 1f - Mathf.Pow(1f - t, 3f);
		case "easeInExpo": return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
		// Any other ease name, such as easeInOutQuad, falls back to easeOutExpo in this stub,
		// whereas iTween has its own curve for each of its ease types.
		default: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
		}
	}
}
