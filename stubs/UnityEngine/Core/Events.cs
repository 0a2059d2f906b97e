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
		// the calls that a scene or prefab file holds (an object's method, with an object argument or none): kept with
		// the event, so that a copy of the object calls its copies (Instantiate maps them), invoked before the others
		[SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
		List<Delegate> Calls => m_calls ?? (m_calls = new List<Delegate>());
		// as the editor's UnityEventTools.AddVoidPersistentListener / AddObjectPersistentListener
		public void AddPersistentListener(Object target, string method, Object argument = null) => m_PersistentCalls.Add(new PersistentCall { m_Target = target, m_Method = method, m_Argument = argument });
		internal void InvokePersistent()
		{
			foreach (var c in m_PersistentCalls.ToArray())
			{
				if (c.m_Target == null) continue;
				var m = c.m_Target.GetType().GetMethod(c.m_Method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
				try { m.Invoke(c.m_Target, m.GetParameters().Length == 0 ? null : new object[] { c.m_Argument }); }
				catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
			}
		}
		internal void Add(Delegate d) { if (d != null) Calls.Add(d); }
		internal void Remove(Delegate d) { int i = Calls.LastIndexOf(d); if (i >= 0) Calls.RemoveAt(i); }
		internal Delegate[] Snapshot() => Calls.ToArray();
		public void RemoveAllListeners() => Calls.Clear();
		public int GetPersistentEventCount() => 0;
		public override string ToString() => base.ToString() + " " + GetType().FullName;
	}

	[Serializable]
	public sealed class PersistentCall
	{
		public Object m_Target;
		public string m_Method;
		public Object m_Argument;
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) => Add(call);
		public void RemoveListener(UnityAction call) => Remove(call);
		public void Invoke()
		{
			InvokePersistent();
			foreach (UnityAction d in Snapshot())
			{
				try { d(); } catch (Exception e) { Debug.LogException(e); }
			}
		}
	}
	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) => Add(call);
		public void RemoveListener(UnityAction<T0> call) => Remove(call);
		public void Invoke(T0 arg0)
		{
			InvokePersistent();
			foreach (UnityAction<T0> d in Snapshot())
			{
				try { d(arg0); } catch (Exception e) { Debug.LogException(e); }
			}
		}
	}
	[Serializable]
	public abstract class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) => Add(call);
		public void Invoke(T0 arg0, T1 arg1)
		{
			foreach (UnityAction<T0, T1> d in Snapshot())
			{
				try { d(arg0, arg1); } catch (Exception e) { Debug.LogException(e); }
			}
		}
	}
	[Serializable]
	public abstract class UnityEvent<T0, T1, T2> : UnityEventBase
	{
	}
	[Serializable]
	public abstract class UnityEvent<T0, T1, T2, T3> : UnityEventBase
	{
	}
}
