// Stand-in for the Unity engine: coroutines, yield instructions, Invoke timers
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_done;
		internal float m_progress;
		internal virtual void Poll() { }
		public bool isDone { get { Poll(); return m_done; } }
		public float progress { get { Poll(); return m_progress; } }
		public bool allowSceneActivation { get; set; } = true;
		public event Action<AsyncOperation> completed;
		internal void Complete()
		{
			if (m_done) return;
			m_done = true; m_progress = 1f;
			try { completed?.Invoke(this); } catch (Exception e) { Debug.LogException(e); }
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_root;
		internal string m_method;
		internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal bool m_done;
		internal object m_wait;
		internal int m_waitFrame;
		internal float m_waitUntil;
	}

	internal static class Coroutines
	{
		internal enum Phase { Update, Fixed, EndOfFrame }
		static readonly List<Coroutine> s_list = new List<Coroutine>();
		internal static void Clear() => s_list.Clear();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) return null;
			if (owner.m_destroyed || !owner.m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { m_owner = owner, m_root = routine, m_method = method };
			co.m_stack.Push(routine);
			s_list.Add(co);
			Advance(co);
			return co;
		}
		internal static void Stop(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (var c in s_list) if (c.m_owner == (object)owner && c.m_root == routine) c.m_done = true;
		}
		/// <summary>
		/// The owner argument is ignored here, so any behaviour can stop the coroutine, while Unity
		/// stops a Coroutine handle only when StopCoroutine is called on the behaviour that started
		/// it.
		/// </summary>
		internal static void Stop(MonoBehaviour owner, Coroutine co) { if (co != null) co.m_done = true; }
		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (var c in s_list) if (c.m_owner == (object)owner) c.m_done = true;
		}

		// runs the routine until it yields something to wait for
		static void Advance(Coroutine co)
		{
			co.m_wait = null;
			while (!co.m_done && co.m_stack.Count > 0)
			{
				var e = co.m_stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex, co.m_owner); co.m_done = true; break; }
				if (co.m_done) break;
				if (!more) { co.m_stack.Pop(); continue; }
				var y = e.Current;
				if (y is IEnumerator inner) { co.m_stack.Push(inner); continue; }
				if (y is Coroutine other && (other.m_done || other == co)) continue;
				co.m_wait = y; co.m_waitFrame = Time.frameCount;
				if (y is WaitForSeconds w) co.m_waitUntil = Time.time + w.m_Seconds;
				return;
			}
			co.m_done = true;
		}

		static bool Ready(Coroutine co, Phase phase)
		{
			var w = co.m_wait;
			switch (w)
			{
				case WaitForEndOfFrame _: return phase == Phase.EndOfFrame;
				case WaitForFixedUpdate _: return phase == Phase.Fixed;
				case WaitForSeconds _: return phase == Phase.Update && Time.time >= co.m_waitUntil;
				case Coroutine other: return phase == Phase.Update && other.m_done;
				case AsyncOperation op: return phase == Phase.Update && op.isDone;
				default: return phase == Phase.Update && Time.frameCount > co.m_waitFrame;
			}
		}

		internal static void Run(Phase phase)
		{
			foreach (var co in s_list.ToArray())
			{
				if (co.m_done) continue;
				var o = co.m_owner;
				if (o.m_destroyed || o.m_gameObject == null || !o.m_gameObject.activeInHierarchy) { co.m_done = true; continue; }
				if (Ready(co, phase)) Advance(co);
			}
			s_list.RemoveAll(c => c.m_done);
		}
	}

	internal static class Invokes
	{
		class Entry { public MonoBehaviour target; public string name; public float at, rate; public bool dead; }
		static readonly List<Entry> s_list = new List<Entry>();
		internal static void Clear() => s_list.Clear();
		internal static void Cancel(MonoBehaviour mb, string name)
		{
			foreach (var e in s_list) if (e.target == (object)mb && (name == null || e.name == name)) e.dead = true;
			s_list.RemoveAll(e => e.dead);
		}
		internal static void Run()
		{
			foreach (var e in s_list.ToArray())
			{
				if (e.dead) continue;
				if (e.target.m_destroyed) { e.dead = true; continue; }
				if (Time.time < e.at) continue;
				if (e.rate > 0f) e.at += e.rate; else e.dead = true;
				if (e.rate > 0f && !e.target.isActiveAndEnabled) continue;
				var m = Engine.FindMethod(e.target.GetType(), e.name, null);
				if (m == null) { Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.name + " couldn't be called."); continue; }
				try { Engine.Invoke(e.target, m, null); }
				catch (Exception ex) { Debug.LogException(ex, e.target); }
			}
			s_list.RemoveAll(e => e.dead);
		}
	}
}
