// Stand-in for the iTween animation asset (classic API): MoveTo, ScaleTo, ValueTo and ShakePosition run
// over "time" after "delay" on the player's frame clock, with linear easing and an exact final value, and
// send "onupdate"/"oncomplete" by SendMessage. Keys are case-insensitive; one component per call.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour, ITick
{
	/// <summary>
	/// The easetype argument is never read, so every tween moves linearly, whereas iTween eases
	/// with easeOutExpo unless told otherwise.
	/// </summary>
	public enum EaseType { easeInCubic, easeOutCubic, easeInOutQuart, easeOutElastic, linear }

	Hashtable args;
	char kind;
	float time = 1f, delay, elapsed, vfrom, vto;
	bool begun, local;
	Vector3 from, to;
	int shakes;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, 'm'); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, 's'); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, 'v'); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, 'k'); }

	static void Launch(GameObject target, Hashtable h, char kind)
	{
		Hashtable a = new Hashtable();
		foreach (DictionaryEntry e in h) a[e.Key.ToString().ToLowerInvariant()] = e.Value;
		iTween it = target.AddComponent<iTween>();
		it.args = a;
		it.kind = kind;
		if (a["time"] != null) it.time = Convert.ToSingle(a["time"]);
		if (a["delay"] != null) it.delay = Convert.ToSingle(a["delay"]);
	}

	void ITick.Tick()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay - 1e-4f) return;
		if (!begun) Begin();
		float p = time > 0f ? Math.Min(1f, (elapsed - delay) / time) : 1f;
		if (p > 1f - 1e-5f) p = 1f;
		Vector3 v = Vector3.Lerp(from, to, p);
		// A shake here flips the sign of the amount on each frame and shrinks it linearly to zero,
		// whereas iTween shakes by random offsets within the amount.
		if (kind == 'm' && local) transform.localPosition = v;
		else if (kind == 'm') transform.position = v;
		else if (kind == 's') transform.localScale = v;
		else if (kind == 'k') transform.localPosition = p >= 1f ? from : from + to * ((1f - p) * (shakes++ % 2 == 0 ? 1f : -1f));
		if (kind == 'v') Callback("onupdate", true, p >= 1f ? vto : vfrom + (vto - vfrom) * p);
		else if (args.ContainsKey("onupdateparams")) Callback("onupdate", true, args["onupdateparams"]);
		else Callback("onupdate", false, null);
		if (p < 1f) return;
		Destroy(this);
		Callback("oncomplete", args.ContainsKey("oncompleteparams"), args["oncompleteparams"]);
	}

	void Begin()
	{
		begun = true;
		foreach (iTween other in gameObject.GetComponents<iTween>())
			if (other != this && other && other.begun && other.kind == kind) Destroy(other);
		local = args["islocal"] is bool && (bool)args["islocal"];
		if (kind == 'm') from = local ? transform.localPosition : transform.position;
		if (kind == 's') from = transform.localScale;
		if (kind == 'k') { from = transform.localPosition; to = Vector3.zero; }
		if (kind != 'k') to = from;
		object target = args[kind == 'm' ? "position" : kind == 's' ? "scale" : "amount"];
		if (target is Vector3) to = (Vector3)target;
		else if (target is Transform) to = kind == 's' ? ((Transform)target).localScale : local ? ((Transform)target).localPosition : ((Transform)target).position;
		if (args["x"] != null) to.x = Convert.ToSingle(args["x"]);
		if (args["y"] != null) to.y = Convert.ToSingle(args["y"]);
		if (args["z"] != null) to.z = Convert.ToSingle(args["z"]);
		if (kind == 'v') { vfrom = Convert.ToSingle(args["from"]); vto = Convert.ToSingle(args["to"]); }
	}

	void Callback(string key, bool hasArg, object arg)
	{
		string method = args[key] as string;
		if (method == null) return;
		object t = args[key + "target"];
		GameObject target = t is GameObject ? (GameObject)t : t is string ? Host.Find((string)t) : gameObject;
		Player.Send(target, method, hasArg, arg);
	}
}
