// Replacement for iTween, written from the game's callers. ValueTo and ScaleTo add an iTween component
// to the target that advances in Update (after an optional delay) over `time` seconds, then removes
// itself. ValueTo sends `onupdate` with the current value (a float for numbers, or a Vector3) each
// frame to the target (or "onupdatetarget"), and at the end `oncomplete` (with "oncompleteparams" if
// given) to the target (or "oncompletetarget"). Only linear easing exists. PutOnPath places an object
// on a polyline; DrawPath is an editor gizmo and does nothing here.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	// What this tween does, its arguments and its clock (readable by tests).
	public string type;
	public Hashtable args;
	public float time = 1f, delay, elapsed;

	object from, to;
	Vector3 scaleFrom;

	// Builds the argument table from name, value pairs.
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	// Tweens a value from "from" to "to", reporting it through "onupdate".
	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, "value", args);
		t.from = args["from"];
		t.to = args["to"];
	}

	// Scales the target's transform to scale over time seconds.
	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		iTween t = Launch(target, "scale", Hash("scale", scale, "time", time));
		t.to = scale;
	}

	// Puts target at percent (0..1) of the path's length, along straight segments between the points.
	public static void PutOnPath(GameObject target, Transform[] path, float percent)
	{
		if (path == null || path.Length == 0) return;
		Vector3[] points = new Vector3[path.Length];
		for (int i = 0; i < path.Length; i++) points[i] = path[i].position;
		target.transform.position = PointOnPath(points, percent);
	}

	// Editor gizmo: draws nothing without the editor.
	public static void DrawPath(Transform[] path, Color color)
	{
	}

	static Vector3 PointOnPath(Vector3[] points, float percent)
	{
		if (points.Length == 1) return points[0];
		float total = 0f;
		for (int i = 1; i < points.Length; i++) total += (points[i] - points[i - 1]).magnitude;
		float left = Clamp01(percent) * total;
		for (int i = 1; i < points.Length; i++)
		{
			float len = (points[i] - points[i - 1]).magnitude;
			if (left <= len && len > 0f) return Vector3.Lerp(points[i - 1], points[i], left / len);
			left -= len;
		}
		return points[points.Length - 1];
	}

	static float Clamp01(float v)
	{
		return v < 0f ? 0f : (v > 1f ? 1f : v);
	}

	static iTween Launch(GameObject target, string type, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.type = type;
		t.args = args;
		if (args.Contains("time")) t.time = Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) t.delay = Convert.ToSingle(args["delay"]);
		return t;
	}

	void Update()
	{
		if (delay > 0f)
		{
			delay -= Time.deltaTime;
			if (delay > 0f) return;
		}
		if (type == "scale" && elapsed == 0f) scaleFrom = transform.localScale;
		elapsed += Time.deltaTime;
		float p = time > 0f ? Clamp01(elapsed / time) : 1f;
		if (type == "scale") transform.localScale = Vector3.Lerp(scaleFrom, (Vector3)to, p);
		else Send("onupdate", Value(p));
		if (p >= 1f)
		{
			if (args.Contains("oncomplete")) Send("oncomplete", args["oncompleteparams"]);
			Destroy(this);
		}
	}

	object Value(float p)
	{
		if (from is Vector3 || to is Vector3) return Vector3.Lerp((Vector3)from, (Vector3)to, p);
		float a = Convert.ToSingle(from), b = Convert.ToSingle(to);
		return a + (b - a) * p;
	}

	void Send(string key, object value)
	{
		string method = args[key] as string;
		if (string.IsNullOrEmpty(method)) return;
		GameObject receiver = args[key + "target"] as GameObject;
		if (receiver == null) receiver = gameObject;
		if (value == null) receiver.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		else receiver.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
	}
}
