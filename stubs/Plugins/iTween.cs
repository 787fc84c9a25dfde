// Stand-in for the iTween tweening plug-in: Hash, MoveTo (x/y/z or a path) and FadeTo (a GUITexture's
// or GUIText's alpha), with time, delay, easetype and oncomplete. Each tween is a component on the
// object that runs in Update and goes when done; a new tween of the same kind replaces the old one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInOutSine, easeOutSine, easeOutCirc }

	Hashtable args;
	bool move, begun;
	float elapsed, fromAlpha;
	Vector3[] points;

	// Keys are read without regard to case
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, true); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, false); }

	static void Launch(GameObject target, Hashtable args, bool move)
	{
		foreach (Component c in target.components.ToArray())
		{
			iTween old = c as iTween;
			if (old != null && old.move == move) { old.enabled = false; Destroy(old); }
		}
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.move = move;
	}

	float Number(string key, float fallback) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback; }

	void Update()
	{
		elapsed += Time.deltaTime;
		float delay = Number("delay", 0), time = Number("time", 1);
		if (elapsed < delay) return;
		if (!begun) Begin();
		float t = time <= 0 ? 1 : Mathf.Clamp01((elapsed - delay) / time);
		float e = Ease(t);
		if (move) transform.position = Along(e);
		else SetAlpha(Mathf.Lerp(fromAlpha, Number("alpha", 0), e));
		if (t < 1) return;
		Destroy(this);
		if (args.ContainsKey("oncomplete"))
		{
			GameObject target = args["oncompletetarget"] as GameObject;
			(target != null ? target : gameObject).SendMessage((string)args["oncomplete"]);
		}
	}

	// The path starts where the object is
	void Begin()
	{
		begun = true;
		Vector3 from = transform.position;
		Vector3[] path = args["path"] as Vector3[];
		if (path != null)
		{
			points = new Vector3[path.Length + 1];
			points[0] = from;
			path.CopyTo(points, 1);
		}
		else points = new[] { from, new Vector3(Number("x", from.x), Number("y", from.y), Number("z", from.z)) };
		GUITexture texture = GetComponent<GUITexture>();
		GUIText text = GetComponent<GUIText>();
		fromAlpha = texture != null ? texture.color.a : text != null ? text.color.a : 0;
	}

	// The point at fraction e of the path's length
	Vector3 Along(float e)
	{
		float total = 0;
		for (int i = 1; i < points.Length; i++) total += Vector3.Distance(points[i - 1], points[i]);
		float left = e * total;
		for (int i = 1; i < points.Length; i++)
		{
			float length = Vector3.Distance(points[i - 1], points[i]);
			if (left <= length && length > 0) return Vector3.Lerp(points[i - 1], points[i], left / length);
			left -= length;
		}
		return points[points.Length - 1];
	}

	void SetAlpha(float alpha)
	{
		GUITexture texture = GetComponent<GUITexture>();
		GUIText text = GetComponent<GUIText>();
		if (texture != null) texture.color = new Color(texture.color.r, texture.color.g, texture.color.b, alpha);
		if (text != null) text.color = new Color(text.color.r, text.color.g, text.color.b, alpha);
	}

	float Ease(float t)
	{
		if (!args.ContainsKey("easetype")) return t;
		switch ((EaseType)args["easetype"])
		{
			case EaseType.easeInOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1);
			case EaseType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
			default: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
		}
	}
}
