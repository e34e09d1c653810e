// Replacement for iTween (Hash, MoveTo, RotateTo, ScaleTo, Stop) with the hash keys the game passes.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One running tween: MoveTo/RotateTo/ScaleTo add it to the target, its Update advances it by
/// Time.deltaTime, and it removes itself when done. Keys (any case): "position"/"rotation"/"scale"
/// (Vector3), "x"/"y"/"z" (one axis), "path" (Vector3[], a curve through the points), "movetopath",
/// "islocal", "time" or "speed" (units or degrees per second), "easetype", "looptype", "oncomplete"
/// and "oncompletetarget" (default: the moved object).
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeOutSine,
		easeInOutSine
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong
	}

	enum Kind { Move, Rotate, Scale }

	Kind kind;
	Hashtable args;
	bool started;
	bool isLocal;
	float duration;
	float elapsed;
	bool reverse;
	EaseType easeType;
	LoopType loopType;
	Vector3 from;
	Vector3 to;
	Vector3[] path;

	/// <summary>Pairs of key and value; keys are kept lower-case.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Move);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Rotate);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Scale);
	}

	/// <summary>Ends every tween on target where it stands, without its oncomplete.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
			DestroyImmediate(tween);
	}

	/// <summary>A new tween replaces a running one of the same kind on the same object.</summary>
	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		foreach (iTween running in target.GetComponents<iTween>())
			if (running.kind == kind)
				DestroyImmediate(running);
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
	}

	void Update()
	{
		if (!started)
		{
			Begin();
			started = true;
		}
		elapsed += Time.deltaTime;
		float percent = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
		Apply(reverse ? 1f - percent : percent);
		if (elapsed >= duration)
			Complete();
	}

	/// <summary>Reads the start values where the object stands at the tween's first frame.</summary>
	void Begin()
	{
		isLocal = args.Contains("islocal") && (bool)args["islocal"];
		easeType = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		loopType = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none;

		from = Current();
		to = from;
		string key = kind == Kind.Move ? "position" : kind == Kind.Rotate ? "rotation" : "scale";
		if (args.Contains(key))
			to = (Vector3)args[key];
		if (args.Contains("x"))
			to.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y"))
			to.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z"))
			to.z = Convert.ToSingle(args["z"]);
		if (kind == Kind.Rotate)
		{
			// Each axis turns the short way round.
			to = new Vector3(from.x + ShortAngle(from.x, to.x), from.y + ShortAngle(from.y, to.y), from.z + ShortAngle(from.z, to.z));
		}

		float distance = Vector3.Distance(from, to);
		if (kind == Kind.Move && args.Contains("path"))
		{
			Vector3[] points = (Vector3[])args["path"];
			bool moveToPath = !args.Contains("movetopath") || (bool)args["movetopath"];
			// With movetopath (the default) the curve starts where the object stands.
			path = new Vector3[points.Length + (moveToPath ? 1 : 0) + 2];
			if (moveToPath)
				path[1] = from;
			Array.Copy(points, 0, path, moveToPath ? 2 : 1, points.Length);
			// The end points are repeated so the curve passes through every given point.
			path[0] = path[1];
			path[path.Length - 1] = path[path.Length - 2];
			distance = PathLength();
		}

		if (args.Contains("time"))
			duration = Convert.ToSingle(args["time"]);
		else if (args.Contains("speed"))
			duration = distance / Convert.ToSingle(args["speed"]);
		else
			duration = 1f;
	}

	static float ShortAngle(float a, float b)
	{
		float d = Mathf.Repeat(b - a, 360f);
		return d > 180f ? d - 360f : d;
	}

	Vector3 Current()
	{
		switch (kind)
		{
		case Kind.Move:
			return isLocal ? transform.localPosition : transform.position;
		case Kind.Rotate:
			return isLocal ? transform.localEulerAngles : transform.eulerAngles;
		default:
			return transform.localScale;
		}
	}

	void Apply(float percent)
	{
		float t = Ease(percent);
		Vector3 value = path != null ? PathPoint(t) : Vector3.Lerp(from, to, t);
		switch (kind)
		{
		case Kind.Move:
			if (isLocal)
				transform.localPosition = value;
			else
				transform.position = value;
			break;
		case Kind.Rotate:
			if (isLocal)
				transform.localEulerAngles = value;
			else
				transform.eulerAngles = value;
			break;
		default:
			transform.localScale = value;
			break;
		}
	}

	float Ease(float t)
	{
		switch (easeType)
		{
		case EaseType.easeOutSine:
			return Mathf.Sin(t * Mathf.PI / 2f);
		case EaseType.easeInOutSine:
			return (1f - Mathf.Cos(t * Mathf.PI)) / 2f;
		default:
			return t;
		}
	}

	/// <summary>A Catmull-Rom curve through the path points; t in 0..1 spreads evenly over the sections.</summary>
	Vector3 PathPoint(float t)
	{
		int sections = path.Length - 3;
		if (sections < 1)
			return path[1];
		int i = Mathf.Min(Mathf.FloorToInt(t * sections), sections - 1);
		float u = t * sections - i;
		Vector3 a = path[i], b = path[i + 1], c = path[i + 2], d = path[i + 3];
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u)
			+ (2f * a - 5f * b + 4f * c - d) * (u * u)
			+ (-a + c) * u
			+ 2f * b);
	}

	float PathLength()
	{
		const int samples = 20;
		int sections = Mathf.Max(path.Length - 3, 1);
		float length = 0f;
		Vector3 previous = PathPoint(0f);
		for (int i = 1; i <= sections * samples; i++)
		{
			Vector3 point = PathPoint((float)i / (sections * samples));
			length += Vector3.Distance(previous, point);
			previous = point;
		}
		return length;
	}

	/// <summary>
	/// A run has ended: "loop" starts over, "pingPong" turns back, otherwise the tween is removed. Then
	/// oncomplete is sent, so it may start a new tween on the same object.
	/// </summary>
	void Complete()
	{
		if (loopType == LoopType.none)
		{
			DestroyImmediate(this);
		}
		else
		{
			elapsed -= duration;
			if (loopType == LoopType.pingPong)
				reverse = !reverse;
		}
		if (args.Contains("oncomplete"))
		{
			GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			target.SendMessage((string)args["oncomplete"], SendMessageOptions.DontRequireReceiver);
		}
	}
}
