// Stand-in for iTween: a component added to the tweened object moves, scales, rotates, shakes or counts a value on the engine clock and calls back by method name
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc, linear,
	}

	public enum LoopType { none, loop, pingPong }

	string m_Type;
	Hashtable m_Args;
	float m_Time = 1f, m_Delay, m_Elapsed;
	EaseType m_Ease = EaseType.easeOutExpo;
	LoopType m_Loop = LoopType.none;
	bool m_Started, m_Reverse, m_Paused;
	Action<float> m_Apply;

	public static Hashtable Hash(params object[] args)
	{
		var ht = new Hashtable();
		// An odd last key is dropped without warning in this stub, where iTween logs an error and
		// returns null.
		for (int i = 0; i + 1 < args.Length; i += 2)
			ht[args[i]] = args[i + 1];
		return ht;
	}

	/// <summary>
	/// Empty in this stub, where iTween warms up the object with a zero-length tween so that the
	/// first real tween starts without a hitch.
	/// </summary>
	public static void Init(GameObject target) { }

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, "move", true); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "moveby"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale"); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, "scale", true); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, "color"); }
	public static void ColorFrom(GameObject target, Hashtable args) { Launch(target, args, "color", true); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, "rotateadd"); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value"); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "shake"); }

	public static void Stop(GameObject target) { Stop(target, string.Empty); }

	public static void Stop(GameObject target, string type)
	{
		foreach (var tween in target.GetComponents<iTween>())
		{
			if (tween.m_Type.StartsWith(type.ToLowerInvariant()))
				tween.Dispose();
		}
	}

	public static void Pause(GameObject target)
	{
		foreach (var tween in target.GetComponents<iTween>())
			tween.m_Paused = true;
	}

	static void Launch(GameObject target, Hashtable args, string type, bool from = false)
	{
		var clean = new Hashtable();
		foreach (DictionaryEntry e in args)
			clean[e.Key.ToString().ToLowerInvariant()] = e.Value;
		// A new tween takes over from an older one of the same kind on the object
		foreach (var old in target.GetComponents<iTween>())
		{
			if (old.m_Type == type)
				old.Dispose();
		}
		var tween = target.AddComponent<iTween>();
		tween.m_Type = type;
		tween.m_Args = clean;
		if (clean["time"] != null)
			tween.m_Time = Convert.ToSingle(clean["time"]);
		if (clean["delay"] != null)
			tween.m_Delay = Convert.ToSingle(clean["delay"]);
		if (clean["easetype"] != null)
			tween.m_Ease = clean["easetype"] is EaseType et ? et : (EaseType)Enum.Parse(typeof(EaseType), clean["easetype"].ToString());
		if (clean["looptype"] != null)
			tween.m_Loop = clean["looptype"] is LoopType lt ? lt : (LoopType)Enum.Parse(typeof(LoopType), clean["looptype"].ToString());
		// A "from" tween jumps to the given values now and runs back to where the object was
		if (from)
			tween.Setup(true);
	}

	bool Has(string key) { return m_Args[key] != null; }
	float F(string key) { return Convert.ToSingle(m_Args[key]); }
	bool B(string key) { return Has(key) && Convert.ToBoolean(m_Args[key]); }

	Vector3 Target(Vector3 current, string vectorKey)
	{
		Vector3 v = current;
		if (m_Args[vectorKey] is Vector3 p)
			v = p;
		if (Has("x")) v.x = F("x");
		if (Has("y")) v.y = F("y");
		if (Has("z")) v.z = F("z");
		return v;
	}

	// Builds the setter for an eased 0..1; with i_From the object is put at the given values first
	void Setup(bool i_From)
	{
		Transform tr = transform;
		bool local = B("islocal");
		bool anchored = B("isanchoredposition") && tr is RectTransform;
		RectTransform rt = tr as RectTransform;
		Func<Vector3> get;
		Action<Vector3> set;
		if (m_Type == "scale")
		{
			get = () => tr.localScale;
			set = v => tr.localScale = v;
		}
		else if (anchored)
		{
			get = () => (Vector3)rt.anchoredPosition;
			set = v => rt.anchoredPosition = new Vector2(v.x, v.y);
		}
		else if (local)
		{
			get = () => tr.localPosition;
			set = v => tr.localPosition = v;
		}
		else
		{
			get = () => tr.position;
			set = v => tr.position = v;
		}

		Vector3 start = get();
		Vector3 end;
		switch (m_Type)
		{
			case "move":
				if (m_Args["path"] is Vector3[] path && path.Length > 0)
				{
					// The path is followed here in straight segments of equal time, where iTween
					// moves along a curved spline through the points. Speed is also judged here by
					// the straight distance to the last point.
					m_Apply = t => set(OnPath(start, path, t));
					TimeBySpeed(Vector3.Distance(start, path[path.Length - 1]));
					return;
				}
				end = Target(start, "position");
				break;
			case "scale":
				end = Target(start, "scale");
				break;
			case "moveby":
				end = start + (m_Args["amount"] is Vector3 a ? a : new Vector3(Has("x") ? F("x") : 0f, Has("y") ? F("y") : 0f, Has("z") ? F("z") : 0f));
				break;
			case "rotateadd":
			{
				Vector3 from = local ? tr.localEulerAngles : tr.eulerAngles;
				Vector3 add = m_Args["amount"] is Vector3 ra ? ra : new Vector3(Has("x") ? F("x") : 0f, Has("y") ? F("y") : 0f, Has("z") ? F("z") : 0f);
				m_Apply = t => { if (local) tr.localEulerAngles = from + add * t; else tr.eulerAngles = from + add * t; };
				return;
			}
			case "shake":
			{
				Vector3 amount = m_Args["amount"] is Vector3 sa ? sa : new Vector3(Has("x") ? F("x") : 0f, Has("y") ? F("y") : 0f, Has("z") ? F("z") : 0f);
				m_Apply = t =>
				{
					float k = 1f - t;
					set(t >= 1f ? start : start + new Vector3(UnityEngine.Random.Range(-amount.x, amount.x) * k, UnityEngine.Random.Range(-amount.y, amount.y) * k, UnityEngine.Random.Range(-amount.z, amount.z) * k));
				};
				return;
			}
			case "value":
			{
				// Only numbers are counted in this stub, where iTween's ValueTo also runs Vector2,
				// Vector3, Color and Rect values, which Convert.ToSingle cannot take.
				float from = Has("from") ? F("from") : 0f, to = Has("to") ? F("to") : 0f;
				m_Apply = t => Callback("onupdate", from + (to - from) * t);
				return;
			}
			default:
				// Colours are drawn by a renderer; here only the time passes
				m_Apply = t => { };
				return;
		}
		if (i_From)
		{
			set(end);
			Vector3 back = start;
			start = end;
			end = back;
		}
		TimeBySpeed(Vector3.Distance(start, end));
		m_Apply = t => set(start + (end - start) * t);
	}

	void TimeBySpeed(float distance)
	{
		if (Has("speed") && F("speed") > 0f)
			m_Time = distance / F("speed");
	}

	static Vector3 OnPath(Vector3 start, Vector3[] path, float t)
	{
		int segments = path.Length;
		float f = t * segments;
		int i = Math.Min((int)f, segments - 1);
		Vector3 a = i == 0 ? start : path[i - 1];
		return a + (path[i] - a) * (f - i);
	}

	/// <summary>
	/// Time.deltaTime is always used, so the ignoretimescale argument has no effect here, where
	/// iTween would then run on real time.
	/// </summary>
	void Update()
	{
		if (m_Paused)
			return;
		if (m_Delay > 0f)
		{
			m_Delay -= Time.deltaTime;
			return;
		}
		if (!m_Started)
		{
			m_Started = true;
			if (m_Apply == null)
				Setup(false);
			// The onstartparams argument is ignored in this stub, where iTween passes it to the
			// onstart method.
			Callback("onstart", null);
		}
		else
			m_Elapsed += Time.deltaTime;

		float p = m_Time <= 0f ? 1f : Math.Min(m_Elapsed / m_Time, 1f);
		m_Apply(Ease(m_Reverse ? 1f - p : p));
		if (m_Type != "value")
			Callback("onupdate", null);
		if (p < 1f)
			return;

		Callback("oncomplete", m_Args["oncompleteparams"]);
		switch (m_Loop)
		{
			case LoopType.loop:
				m_Elapsed = 0f;
				break;
			case LoopType.pingPong:
				m_Elapsed = 0f;
				m_Reverse = !m_Reverse;
				break;
			default:
				Dispose();
				break;
		}
	}

	void Dispose()
	{
		m_Paused = true;
		Destroy(this);
	}

	// Calls the named method on the callback target's behaviours, as iTween does with SendMessage
	void Callback(string i_Name, object i_Arg)
	{
		if (!(m_Args[i_Name] is string method))
			return;
		GameObject target = m_Args[i_Name + "target"] as GameObject ?? gameObject;
		if (target != null)
			target.SendMessage(method, i_Arg, SendMessageOptions.DontRequireReceiver);
	}

	float Ease(float t)
	{
		if (m_Ease == EaseType.linear)
			return t;
		int family = (int)m_Ease / 3, kind = (int)m_Ease % 3;
		Func<float, float> easeIn;
		switch (family)
		{
			case 0: case 1: case 2: case 3: easeIn = x => (float)Math.Pow(x, family + 2); break;
			case 4: easeIn = x => 1f - (float)Math.Cos(x * Math.PI / 2); break;
			case 5: easeIn = x => x == 0f ? 0f : (float)Math.Pow(2, 10 * (x - 1)); break;
			default: easeIn = x => 1f - (float)Math.Sqrt(1 - x * x); break;
		}
		if (kind == 0)
			return easeIn(t);
		if (kind == 1)
			return 1f - easeIn(1f - t);
		return t < 0.5f ? easeIn(t * 2f) / 2f : 1f - easeIn((1f - t) * 2f) / 2f;
	}
}
