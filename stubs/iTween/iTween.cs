// Stands in for the iTween animation library: MoveTo, RotateTo and ValueTo run as a component on the
// target object in the frame loop; onstart/onupdate/oncomplete go by SendMessage to their target
// (the "...target" argument or the object). Argument names are not case-sensitive, as in iTween.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
		easeInSine, easeOutSine, easeInOutSine, easeInCirc, easeOutCirc, easeInOutCirc, easeOutExpo, linear
	}

	string type;
	bool running;
	Hashtable args;
	float time = 1f;
	float delay;
	float elapsed;
	bool started;
	bool isLocal;
	EaseType easeType = EaseType.easeOutExpo;
	Vector3[] points;
	float fromValue, toValue;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		// An odd count silently drops the last argument in this stub, whereas iTween logs an error
		// and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }

	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate"); }

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value"); }

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) tween.Finish(false);
	}

	static void Launch(GameObject target, Hashtable args, string type)
	{
		Hashtable clean = new Hashtable();
		foreach (DictionaryEntry e in args)
		{
			object value = e.Value;
			if (value is int || value is double) value = Convert.ToSingle(value);
			clean[e.Key.ToString().ToLowerInvariant()] = value;
		}
		// A new move or rotation replaces the one running on the object; value tweens run side by side.
		if (type != "value")
			foreach (iTween old in target.GetComponents<iTween>())
				if (old.running && old.type == type) old.Finish(false);
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.running = true;
		tween.args = clean;
		if (clean.Contains("time")) tween.time = (float)clean["time"];
		if (clean.Contains("delay")) tween.delay = (float)clean["delay"];
		if (clean.Contains("islocal")) tween.isLocal = (bool)clean["islocal"];
		object ease = clean["easetype"];
		if (ease is EaseType) tween.easeType = (EaseType)ease;
		else if (ease is string) tween.easeType = (EaseType)Enum.Parse(typeof(EaseType), (string)ease, true);
	}

	void Update()
	{
		if (!running) return;
		if (delay > 0f)
		{
			delay -= Time.deltaTime;
			return;
		}
		if (!started)
		{
			started = true;
			Begin();
			Send("onstart", args["onstartparams"]);
		}
		elapsed += Time.deltaTime;
		bool done = elapsed >= time;
		float t = done ? 1f : Ease(easeType, elapsed / time);
		if (type == "value")
		{
			float value = done ? toValue : fromValue + (toValue - fromValue) * t;
			Send("onupdate", value);
		}
		else
		{
			Apply(t);
			Send("onupdate", args["onupdateparams"]);
		}
		if (done) Finish(true);
	}

	// Takes the start from the object as the tween starts, as iTween does.
	void Begin()
	{
		if (type == "value")
		{
			fromValue = (float)args["from"];
			toValue = (float)args["to"];
			return;
		}
		Vector3 start = Current();
		Vector3 end = start;
		if (type == "move" && args["path"] is Vector3[])
		{
			Vector3[] path = (Vector3[])args["path"];
			points = new Vector3[path.Length + 1];
			points[0] = start;
			path.CopyTo(points, 1);
			return;
		}
		object goal = args[type == "move" ? "position" : "rotation"];
		if (goal is Transform) end = type == "move" ? ((Transform)goal).position : ((Transform)goal).eulerAngles;
		else if (goal is Vector3) end = (Vector3)goal;
		if (args.Contains("x")) end.x = (float)args["x"];
		if (args.Contains("y")) end.y = (float)args["y"];
		if (args.Contains("z")) end.z = (float)args["z"];
		points = new Vector3[] { start, end };
	}

	Vector3 Current()
	{
		if (type == "move") return isLocal ? transform.localPosition : transform.position;
		return isLocal ? transform.localEulerAngles : transform.eulerAngles;
	}

	// Places the object at fraction t of the way along its points (a path is walked by length).
	void Apply(float t)
	{
		// A path is walked here along straight segments between its points, while iTween's MoveTo
		// curves through the points as a Catmull-Rom spline.
		float total = 0f;
		for (int i = 1; i < points.Length; i++) total += Vector3.Distance(points[i - 1], points[i]);
		Vector3 value = points[points.Length - 1];
		float want = total * t;
		for (int i = 1; i < points.Length; i++)
		{
			float length = Vector3.Distance(points[i - 1], points[i]);
			if (want < length)
			{
				value = points[i - 1] + (points[i] - points[i - 1]) * (want / length);
				break;
			}
			want -= length;
		}
		if (type == "move")
		{
			if (isLocal) transform.localPosition = value;
			else transform.position = value;
		}
		else if (isLocal) transform.localEulerAngles = value;
		else transform.eulerAngles = value;
	}

	void Finish(bool complete)
	{
		running = false;
		enabled = false;
		Destroy(this);
		if (complete) Send("oncomplete", args["oncompleteparams"]);
	}

	// A missing receiver is logged by SendMessage, as in Unity.
	void Send(string callback, object param)
	{
		string method = args[callback] as string;
		if (string.IsNullOrEmpty(method)) return;
		GameObject target = args[callback + "target"] as GameObject;
		if (target == null) target = gameObject;
		// iTween sends its callbacks with DontRequireReceiver, so a missing method passes silently
		// there, while this stub requires a receiver.
		target.SendMessage(method, param, SendMessageOptions.RequireReceiver);
	}

	static float Ease(EaseType ease, float t)
	{
		switch (ease)
		{
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return t * (2f - t);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeOutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
			case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
			case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
			case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI * 0.5f);
			case EaseType.easeInOutSine: return 0.5f * (1f - Mathf.Cos(t * Mathf.PI));
			case EaseType.easeInCirc: return 1f - Mathf.Sqrt(1f - t * t);
			case EaseType.easeOutCirc: return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
			case EaseType.easeOutExpo: return 1f - Mathf.Pow(2f, -10f * t);
			case EaseType.easeInOutCirc:
				return t < 0.5f ? 0.5f * (1f - Mathf.Sqrt(1f - 4f * t * t)) : 0.5f * (Mathf.Sqrt(1f - (2f * t - 2f) * (2f * t - 2f)) + 1f);
			default: return t;
		}
	}
}
