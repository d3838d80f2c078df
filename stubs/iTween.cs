// Stand-in for iTween, the tweening library: the calls the game makes, driven by the engine's frames, with linear easing.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutQuad, easeOutQuint, easeInOutQuad, easeOutBack }
	public enum LoopType { pingPong }

	string kind;
	Hashtable args;
	Vector3 from, to;
	float clock, time;
	bool running, back, local;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, "MoveTo");
	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, "ScaleTo");
	public static void RotateTo(GameObject target, Hashtable args) => Launch(target, args, "RotateTo");
	public static void PunchScale(GameObject target, Hashtable args) => Launch(target, args, "PunchScale");
	public static void ValueTo(GameObject target, Hashtable args) => Launch(target, args, "ValueTo");

	// As iTween does, the From forms put the target at the given values at once and tween back.
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		var tr = target.transform;
		bool local = args["islocal"] is true;
		var cur = local ? tr.localPosition : tr.position;
		var v = Given(args, cur, "position");
		if (local) tr.localPosition = v; else tr.position = v;
		args["position"] = cur;
		MoveTo(target, args);
	}

	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		var cur = target.transform.localScale;
		target.transform.localScale = Given(args, cur, "scale");
		args["scale"] = cur;
		ScaleTo(target, args);
	}

	// As iTween does: an identical tween already running is kept and the new one dropped (calls made every
	// frame), any other tween of the same kind on the target is replaced.
	static void Launch(GameObject target, Hashtable args, string kind)
	{
		if (kind != "ValueTo")
			foreach (var t in target.GetComponents<iTween>())
			{
				if (!t.enabled || t.kind != kind) continue;
				if (Same(t.args, args)) return;
				t.enabled = false;
				Destroy(t);
			}
		var tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
	}

	static bool Same(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count) return false;
		foreach (DictionaryEntry e in b) if (!a.ContainsKey(e.Key) || !Equals(a[e.Key], e.Value)) return false;
		return true;
	}

	static float F(Hashtable args, string key, float otherwise) => args[key] == null ? otherwise : Convert.ToSingle(args[key]);

	static Vector3 Given(Hashtable args, Vector3 cur, string key) =>
		args[key] is Vector3 v ? v : new Vector3(F(args, "x", cur.x), F(args, "y", cur.y), F(args, "z", cur.z));

	static float Punch(float p) => p <= 0 || p >= 1 ? 0 : (float)Math.Pow(2, -10 * p) * Mathf.Sin(p * 2 * Mathf.PI / 0.3f);

	void Update()
	{
		clock += Time.deltaTime;
		if (!running)
		{
			float delay = F(args, "delay", 0);
			if (clock < delay) return;
			clock -= delay;
			running = true;
			Begin();
		}
		float t = time > 0 ? Mathf.Clamp01(clock / time) : 1;
		Apply(back ? 1 - t : t);
		if (t < 1) return;
		if (args["looptype"] is LoopType)
		{
			back = !back;
			clock -= time;
			return;
		}
		enabled = false;
		Destroy(this);
		// The completion message always carries no value here, whereas iTween passes any
		// oncompleteparams entry.
		Send("oncompletetarget", "oncomplete", null);
	}

	void Begin()
	{
		var tr = transform;
		local = args["islocal"] is true;
		switch (kind)
		{
			case "MoveTo": from = local ? tr.localPosition : tr.position; to = Given(args, from, "position"); break;
			case "ScaleTo": from = tr.localScale; to = Given(args, from, "scale"); break;
			case "RotateTo":
				from = local ? tr.localEulerAngles : tr.eulerAngles;
				to = Given(args, from, "rotation");
				to = from + new Vector3(Turn(from.x, to.x), Turn(from.y, to.y), Turn(from.z, to.z));
				break;
			case "PunchScale": from = tr.localScale; to = Given(args, Vector3.zero, "amount"); break;
			default: from = new Vector3(F(args, "from", 0), 0, 0); to = new Vector3(F(args, "to", 0), 0, 0); break;
		}
		time = args["speed"] != null ? Vector3.Distance(from, to) / F(args, "speed", 1) : F(args, "time", 1);
	}

	// The shortest way round, as iTween rotates.
	static float Turn(float a, float b) => Mathf.Repeat(b - a + 180, 360) - 180;

	void Apply(float p)
	{
		var v = Vector3.LerpUnclamped(from, to, p);
		switch (kind)
		{
			case "MoveTo": if (local) transform.localPosition = v; else transform.position = v; break;
			case "ScaleTo": transform.localScale = v; break;
			case "RotateTo": if (local) transform.localEulerAngles = v; else transform.eulerAngles = v; break;
			case "PunchScale": transform.localScale = from + to * Punch(p); break;
			default: Send("onupdatetarget", "onupdate", p >= 1 ? args["to"] : v.x); break;
		}
	}

	void Send(string target, string method, object value)
	{
		if (args[method] is string name) ((args[target] as GameObject) ?? gameObject).SendMessage(name, value, SendMessageOptions.DontRequireReceiver);
	}
}
