// Stand-in for the iTween tweening library: only the calls this game makes.
// A tween is an iTween component on its target object, advanced in its own Update, so it pauses
// while the object is inactive.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutExpo, easeOutBack }
	public enum LoopType { none, loop }

	enum Kind { Value, Scale, MoveTo, MoveBy, Rotate, Punch }

	static List<iTween> running = new List<iTween>();

	GameObject target;
	Hashtable args;
	Kind kind;
	EaseType ease;
	bool loop, realTime, started, stopped, isColor;
	float time, delay, elapsed;
	Vector3 from, to;
	Color fromColor, toColor;

	public static Hashtable Hash(params object[] pairs)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < pairs.Length; i += 2)
			h[pairs[i]] = pairs[i + 1];
		return h;
	}

	// Stops and removes every tween running on target.
	public static void Init(GameObject target)
	{
		for (int i = running.Count - 1; i >= 0; i--)
		{
			iTween t = running[i];
			if (t == null) running.RemoveAt(i);
			else if (t.target == target) t.Stop();
		}
	}

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveTo); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveBy); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }

	// Shakes the scale by up to amount, dying away back to the start scale.
	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Hash("amount", amount, "time", time), Kind.Punch);
	}

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		iTween t = target.AddComponent<iTween>();
		t.target = target;
		t.args = args;
		t.kind = kind;
		t.time = Num(args, "time", 1);
		t.delay = Num(args, "delay", 0);
		t.ease = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		t.loop = args.Contains("looptype") && (LoopType)args["looptype"] == LoopType.loop;
		t.realTime = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		running.Add(t);
	}

	static float Num(Hashtable args, string key, float fallback)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	void Stop()
	{
		stopped = true;
		running.Remove(this);
		Destroy(this);
	}

	void Update()
	{
		if (stopped) return;
		elapsed += realTime ? Time.s_FrameTime : Time.deltaTime;
		if (elapsed < delay) return;
		if (!started) Capture();
		float p = time > 0 ? (elapsed - delay) / time : 1;
		bool end = p >= 1;
		object value = Apply(p, end);
		Call("onupdate", value);
		if (!end || stopped) return;
		if (loop) elapsed -= time;
		else Stop();
		Call("oncomplete", value);
	}

	// Reads the start value once the delay has passed, and works out the end value.
	void Capture()
	{
		started = true;
		if (kind == Kind.Value)
		{
			isColor = args["from"] is Color;
			if (isColor)
			{
				fromColor = (Color)args["from"];
				toColor = (Color)args["to"];
			}
			else
			{
				from.x = Num(args, "from", 0);
				to.x = Num(args, "to", 0);
			}
			return;
		}
		Transform tr = target.transform;
		if (kind == Kind.Scale || kind == Kind.Punch) from = tr.localScale;
		else if (kind == Kind.Rotate) from = tr.localEulerAngles;
		else from = tr.position;
		to = from;
		if (args.Contains("scale")) to = (Vector3)args["scale"];
		if (args.Contains("position")) to = (Vector3)args["position"];
		if (kind == Kind.MoveBy) to += (Vector3)args["amount"];
		to.x = Num(args, "x", to.x);
		to.y = Num(args, "y", to.y);
		to.z = Num(args, "z", to.z);
	}

	// Sets the value at progress p (the exact end value when end) and returns it.
	object Apply(float p, bool end)
	{
		float e = end ? 1 : Ease(p);
		if (kind == Kind.Value)
		{
			if (isColor) return end ? toColor : Color.Lerp(fromColor, toColor, e);
			return end ? to.x : from.x + (to.x - from.x) * e;
		}
		Vector3 v = end ? to : from + (to - from) * e;
		if (kind == Kind.Punch && !end)
			v = from + (Vector3)args["amount"] * (Mathf.Sin(p * Mathf.PI * 4) * (1 - p));
		Transform tr = target.transform;
		if (kind == Kind.Scale || kind == Kind.Punch) tr.localScale = v;
		else if (kind == Kind.Rotate) tr.localEulerAngles = v;
		else tr.position = v;
		return v;
	}

	float Ease(float p)
	{
		if (ease == EaseType.linear) return p;
		if (ease == EaseType.easeOutBack)
		{
			p -= 1;
			return p * p * (2.70158f * p + 1.70158f) + 1;
		}
		return 1 - Mathf.Pow(2, -10 * p);
	}

	// A callback is an Action, an Action taking the value, or a method name sent to the target.
	void Call(string key, object value)
	{
		object cb = args[key];
		if (cb is Action) ((Action)cb)();
		else if (cb is Action<float>) ((Action<float>)cb)((float)value);
		else if (cb is Action<Color>) ((Action<Color>)cb)((Color)value);
		else if (cb is string) target.SendMessage((string)cb, value);
	}
}
