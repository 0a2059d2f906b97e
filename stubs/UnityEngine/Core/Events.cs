// Stand-in for the Unity engine: UnityEngine.Events (UnityAction delegates and UnityEvent, real)
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	[Serializable]
	public abstract class UnityEventBase
	{
		[NonSerialized] internal List<Delegate> m_calls = new List<Delegate>();
		List<Delegate> Calls => m_calls ?? (m_calls = new List<Delegate>());
		internal void Add(Delegate d) { if (d != null) Calls.Add(d); }
		internal void Remove(Delegate d) { int i = Calls.LastIndexOf(d); if (i >= 0) Calls.RemoveAt(i); }
		internal Delegate[] Snapshot() => Calls.ToArray();
		// the inspector's calls (persistent): a method of an object by name, with fixed arguments or the event's; a copy
		// of the object that holds the event calls the copies of the targets (host API, as the editor's UnityEventTools)
		[Serializable] class PersistentCall { public Object target; public string method; public object[] args; }
		[SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
		public void AddPersistentCall(Object target, string method, params object[] args) => m_PersistentCalls.Add(new PersistentCall { target = target, method = method, args = args });
		internal void InvokePersistent(params object[] eventArgs)
		{
			foreach (var c in m_PersistentCalls.ToArray())
			{
				object[] args = c.args.Length > 0 ? c.args : eventArgs;
				var m = c.target.GetType().GetMethod(c.method, Array.ConvertAll(args, a => a.GetType())) ?? c.target.GetType().GetMethod(c.method, Type.EmptyTypes);
				try { m.Invoke(c.target, m.GetParameters().Length == 0 ? null : args); } catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
			}
		}
		public void RemoveAllListeners() => Calls.Clear();
		public int GetPersistentEventCount() => m_PersistentCalls.Count;
		public override string ToString() => base.ToString() + " " + GetType().FullName;
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) => Add(call);
		public void RemoveListener(UnityAction call) => Remove(call);
		public void Invoke()
		{
			foreach (UnityAction d in Snapshot())
			{
				try { d(); } catch (Exception e) { Debug.LogException(e); }
			}
			InvokePersistent();
		}
	}
	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) => Add(call);
		public void RemoveListener(UnityAction<T0> call) => Remove(call);
		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> d in Snapshot())
			{
				try { d(arg0); } catch (Exception e) { Debug.LogException(e); }
			}
			InvokePersistent(arg0);
		}
	}
	[Serializable]
	public abstract class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) => Add(call);
		/// <summary>
		/// Unlike Unity, this stub's two-argument event has no RemoveListener, and its Invoke runs
		/// only the runtime listeners and skips the persistent calls that Unity also invokes.
		/// </summary>
		public void Invoke(T0 arg0, T1 arg1)
		{
			foreach (UnityAction<T0, T1> d in Snapshot())
			{
				try { d(arg0, arg1); } catch (Exception e) { Debug.LogException(e); }
			}
		}
	}
	/// <summary>
	/// Empty in this stub, whereas Unity's three- and four-argument events have AddListener,
	/// RemoveListener and Invoke.
	/// </summary>
	[Serializable]
	public abstract class UnityEvent<T0, T1, T2> : UnityEventBase
	{
	}
	[Serializable]
	public abstract class UnityEvent<T0, T1, T2, T3> : UnityEventBase
	{
	}
}
