// Stand-in for iTween: MoveTo and ScaleTo add a tween component to the target that moves or scales
// it over the frames ("time", or "speed" in units a second; "delay"; "islocal"; scaled time, or
// unscaled with "ignoretimescale"), then sends "oncomplete" with "oncompleteparams" to
// "oncompletetarget" (else the target) and removes itself. A new tween of the same kind on an object
// replaces the old one; Stop removes them all. Keys are read in any letter case. Every ease type
// runs as linear; no paths, rotation, colour, punch, shake or value tweens.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInBack, easeInOutQuart, easeOutBack, easeOutBounce, easeOutElastic, linear }

	enum Kind { Move, Scale }

	Kind kind;
	Hashtable args;
	bool isLocal, ignoreTimeScale, started, done;
	float duration, delay, elapsed;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) t.Finish(false);
	}

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		foreach (iTween old in target.GetComponents<iTween>()) if (old.kind == kind) old.Finish(false);
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry e in args) table[e.Key] = e.Value;
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = table;
		t.isLocal = table["islocal"] is bool l && l;
		t.ignoreTimeScale = table["ignoretimescale"] is bool u && u;
		t.delay = Number(table["delay"], 0f);
	}

	static float Number(object v, float fallback) { return v is IConvertible c ? Convert.ToSingle(c) : fallback; }

	// The end value: a Vector3 or a Transform under the kind's key, or single "x", "y", "z" values.
	Vector3 Target(Vector3 current)
	{
		object v = args[kind == Kind.Move ? "position" : "scale"];
		Vector3 end = current;
		if (v is Vector3 vec) end = vec;
		else if (v is Transform tr) end = kind == Kind.Move ? (isLocal ? tr.localPosition : tr.position) : tr.localScale;
		if (args["x"] != null) end.x = Number(args["x"], end.x);
		if (args["y"] != null) end.y = Number(args["y"], end.y);
		if (args["z"] != null) end.z = Number(args["z"], end.z);
		return end;
	}

	Vector3 Current
	{
		get { return kind == Kind.Scale ? transform.localScale : isLocal ? transform.localPosition : transform.position; }
		set
		{
			if (kind == Kind.Scale) transform.localScale = value;
			else if (isLocal) transform.localPosition = value;
			else transform.position = value;
		}
	}

	void Update()
	{
		if (done) return;
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!started)
		{
			delay -= dt;
			if (delay > 0f) return;
			started = true;
			from = Current;
			to = Target(from);
			duration = args["speed"] != null ? Vector3.Distance(from, to) / Mathf.Max(Number(args["speed"], 1f), 0.0001f) : Number(args["time"], 1f);
			dt = -delay;
		}
		elapsed += dt;
		if (elapsed < duration) { Current = Vector3.Lerp(from, to, elapsed / duration); return; }
		Current = to;
		Finish(true);
	}

	void Finish(bool completed)
	{
		if (done) return;
		done = true;
		Destroy(this);
		string method = args["oncomplete"] as string;
		if (!completed || string.IsNullOrEmpty(method)) return;
		GameObject receiver = args.ContainsKey("oncompletetarget") ? args["oncompletetarget"] as GameObject : gameObject;
		if (receiver != null) receiver.SendMessage(method, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
	}
}
