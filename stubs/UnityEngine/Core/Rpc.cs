// Stand-in for the engine's RPC dispatch, shared by the network stand-ins (Photon, legacy Network): the RPC
// methods of a behaviour and the call's arguments fitted to them
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class RpcMethods
	{
		static readonly Dictionary<(Type, Type), List<MethodInfo>> s_Methods = new Dictionary<(Type, Type), List<MethodInfo>>();

		// the methods of the type and its bases marked with the attribute (an override counts once)
		public static List<MethodInfo> Of(Type i_Type, Type i_Attribute)
		{
			lock (s_Methods)
			{
				if (s_Methods.TryGetValue((i_Type, i_Attribute), out var list)) { return list; }
				list = new List<MethodInfo>();
				var seen = new HashSet<MethodInfo>();
				for (var t = i_Type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
					foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
						if (seen.Add(m.GetBaseDefinition()) && m.IsDefined(i_Attribute, true)) { list.Add(m); }
					}
				}
				return s_Methods[(i_Type, i_Attribute)] = list;
			}
		}

		// the call's arguments when they fit the parameters, with an optional trailing message info; else null
		public static object[] FitArgs(ParameterInfo[] i_Params, object[] i_Args, object i_Info)
		{
			int n = i_Args.Length;
			bool withInfo = i_Params.Length == n + 1 && i_Params[n].ParameterType == i_Info.GetType();
			if (i_Params.Length != n && !withInfo) { return null; }
			var call = new object[i_Params.Length];
			for (int i = 0; i < n; i++) {
				object a = i_Args[i];
				Type t = i_Params[i].ParameterType;
				if (a != null && !t.IsInstanceOfType(a)) {
					Type at = a.GetType();
					if (!(t.IsEnum || at.IsEnum) || (t.IsEnum ? Enum.GetUnderlyingType(t) : t) != (at.IsEnum ? Enum.GetUnderlyingType(at) : at)) { return null; }
					a = t.IsEnum ? Enum.ToObject(t, a) : Convert.ChangeType(a, t);
				}
				call[i] = a;
			}
			if (withInfo) { call[n] = i_Info; }
			return call;
		}
	}
}
