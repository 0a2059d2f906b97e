/*
 * Null checks here treat destroyed UnityEngine.Object instances as null, alongside real null
 * references. Valid/Check helpers then run an action or function only on live objects, and the
 * Check variants also log a warning.
 */
using System;
using UnityEngine;

// null判定と、有効な時だけ処理を行うヘルパー
// UnityEngine.Objectは破棄済みもnull扱い
public static class CObjectExtension
{
	public static bool IsNull<T>(this T i_Obj)
	{
		object obj = i_Obj;
		if(obj == null) { return true; }
		var unityObj = obj as UnityEngine.Object;
		// Unity overloads == so a destroyed object compares equal to null. The ReferenceEquals
		// test separates the two cases: a non-Unity object gives false, while a destroyed
		// GameObject gives true.
		return !ReferenceEquals(unityObj, null) && unityObj == null;
	}

	public static bool IsValid<T>(this T i_Obj) { return !IsNull(i_Obj); }

	// nullなら警告を出してtrue
	public static bool CheckNull<T>(this T i_Obj)
	{
		if(!IsNull(i_Obj)) { return false; }
		// typeof(T) is the static type at the call site, so an interface-typed variable logs the
		// interface name.
		Debug.LogWarning("CheckNull: " + typeof(T).Name + " is null");
		return true;
	}

	public static bool CheckValid<T>(this T i_Obj) { return !CheckNull(i_Obj); }

	public static void ValidAction<T>(this T i_Obj, Action<T> i_Action)
	{
		if(IsValid(i_Obj) && i_Action != null) { i_Action(i_Obj); }
	}

	public static void CheckValidAction<T>(this T i_Obj, Action<T> i_Action)
	{
		if(CheckValid(i_Obj) && i_Action != null) { i_Action(i_Obj); }
	}

	public static R ValidFunction<T, R>(this T i_Obj, Func<T, R> i_Func)
	{
		// If the object is invalid or no function is given, default(R) comes back, for example
		// null or 0.
		return (IsValid(i_Obj) && i_Func != null) ? i_Func(i_Obj) : default(R);
	}

	public static R CheckValidFunction<T, R>(this T i_Obj, Func<T, R> i_Func)
	{
		return (CheckValid(i_Obj) && i_Func != null) ? i_Func(i_Obj) : default(R);
	}

	// GuidとlongのID変換(CSystemManagerと同じ形式)
	public static Guid ToGuid(this long i_Val) { return CSystemManager.ToGuid(i_Val); }
	/// <summary>
	/// Both conversions delegate to CSystemManager, so the format is defined there.
	/// </summary>
	public static long ToLong(this Guid i_Guid) { return CSystemManager.ToLong(i_Guid); }
}
