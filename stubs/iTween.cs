// Stand-in for the iTween tweening library, written from what the game's scripts ask of it: each
// tween is a component on the object that it moves, turns, scales or shakes, and advances with the
// frame loop while that object is active.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutBounce, spring }

	public enum LoopType { none, loop, pingPong }

	string kind;
	Action<float> apply;
	float time, elapsed;
	EaseType easetype;
	LoopType looptype;
	string oncomplete;
	GameObject oncompletetarget;
	bool paused, backwards, removed;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table [args [i]] = args [i + 1];
		return table;
	}

	/// <summary>
	/// To x, y, z or position, or through the points of path; islocal moves the local position.
	/// </summary>
	public static void MoveTo (GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		bool local = args ["islocal"] is bool islocal && islocal;
		List<Vector3> line = new List<Vector3> { local ? t.localPosition : t.position };
		if (args ["path"] is Vector3[] path)
			line.AddRange (path);
		else
			line.Add (Set (args ["position"] is Vector3 position ? position : line [0], args));
		Along (target, args, "move", line.ToArray (), v => {
			if (local)
				t.localPosition = v;
			else
				t.position = v;
		});
	}

	/// <summary>
	/// z is in whole turns, added to the rotation; speed is in degrees a second.
	/// </summary>
	public static void RotateBy (GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Vector3 start = t.localEulerAngles;
		Along (target, args, "rotate", new[] { start, start + new Vector3 (0, 0, Number (args ["z"]) * 360) }, v => t.localEulerAngles = v);
	}

	public static void RotateTo (GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Along (target, args, "rotate", new[] { t.localEulerAngles, Set (t.localEulerAngles, args) }, v => t.localEulerAngles = v);
	}

	public static void ScaleTo (GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Along (target, args, "scale", new[] { t.localScale, Set (t.localScale, args) }, v => t.localScale = v);
	}

	/// <summary>
	/// Shakes about the start rotation, less and less, and ends back at it.
	/// </summary>
	public static void ShakeRotation (GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Vector3 start = t.localEulerAngles;
		float amount = Number (args ["z"]);
		Add (target, args, "shake", 0, f => t.localEulerAngles = start + new Vector3 (0, 0, amount * (1 - f) * (float) Math.Sin (f * 40)));
	}

	public static void Pause (GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween> ())
			tween.paused = true;
	}

	public static void Resume (GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween> ())
			tween.paused = false;
	}

	public static void Stop (GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween> ())
			tween.Remove ();
	}

	static float Number (object value)
	{
		return value == null ? 0 : Convert.ToSingle (value);
	}

	static Vector3 Set (Vector3 v, Hashtable args)
	{
		if (args.Contains ("x"))
			v.x = Number (args ["x"]);
		if (args.Contains ("y"))
			v.y = Number (args ["y"]);
		if (args.Contains ("z"))
			v.z = Number (args ["z"]);
		return v;
	}

	/// <summary>
	/// A tween through the points in turn: f is the share of the way, and may pass 1 or fall below
	/// 0 with the springing eases.
	/// </summary>
	static void Along (GameObject target, Hashtable args, string kind, Vector3[] line, Action<Vector3> set)
	{
		float length = 0;
		for (int i = 1; i < line.Length; i++)
			length += (line [i] - line [i - 1]).magnitude;
		Add (target, args, kind, length, f => {
			float d = f * length;
			for (int i = 1; i < line.Length; i++) {
				float part = (line [i] - line [i - 1]).magnitude;
				if (d <= part || i == line.Length - 1) {
					set (line [i - 1] + (line [i] - line [i - 1]) * (part > 0 ? d / part : 1));
					return;
				}
				d -= part;
			}
		});
	}

	/// <summary>
	/// The new tween replaces the object's tween of the same kind; time comes from time, or from the
	/// length over speed.
	/// </summary>
	static void Add (GameObject target, Hashtable args, string kind, float length, Action<float> apply)
	{
		foreach (iTween old in target.GetComponents<iTween> ())
			if (old.kind == kind)
				old.Remove ();
		iTween tween = target.AddComponent<iTween> ();
		tween.kind = kind;
		tween.apply = apply;
		tween.time = args.Contains ("time") ? Number (args ["time"]) : args.Contains ("speed") ? length / Number (args ["speed"]) : 1;
		tween.easetype = args ["easetype"] is EaseType ease ? ease : EaseType.linear;
		tween.looptype = args ["looptype"] is LoopType loop ? loop : LoopType.none;
		tween.oncomplete = args ["oncomplete"] as string;
		tween.oncompletetarget = args ["oncompletetarget"] as GameObject ?? target;
	}

	void Remove ()
	{
		removed = true;
		Destroy (this);
	}

	void Update ()
	{
		if (paused || removed)
			return;
		elapsed += Time.deltaTime;
		bool done = elapsed >= time - 0.0001f;
		float f = done ? 1 : elapsed / time;
		apply (Ease (backwards ? 1 - f : f));
		if (!done)
			return;
		if (looptype == LoopType.none) {
			Remove ();
			if (oncomplete != null)
				oncompletetarget.SendMessage (oncomplete);
		} else {
			elapsed = 0;
			backwards = looptype == LoopType.pingPong && !backwards;
		}
	}

	float Ease (float t)
	{
		if (easetype == EaseType.spring)
			return 1 - (float) (Math.Pow (1 - t, 3) * Math.Cos (5 * Math.PI * t));
		if (easetype != EaseType.easeOutBounce)
			return t;
		if (t < 1 / 2.75f)
			return 7.5625f * t * t;
		if (t < 2 / 2.75f)
			return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
		if (t < 2.5f / 2.75f)
			return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
		return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
	}
}

/// <summary>
/// Names a path: its nodes, in order.
/// </summary>
public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3> ();

	public static Vector3[] GetPath (string requestedName)
	{
		foreach (GameObject obj in Engine.objects)
			foreach (iTweenPath path in obj.GetComponents<iTweenPath> ())
				if (path.pathName == requestedName && obj.activeInHierarchy)
					return path.nodes.ToArray ();
		return null;
	}
}
