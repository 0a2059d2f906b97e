/*
 * Passes log, warning and error messages unchanged to Unity's Debug console.
 */
using UnityEngine;

// ログ出力(UnityEngine.Debugへ中継)
public static class UDebug
{
	public static void Log(object i_Msg) { Debug.Log(i_Msg); }
	public static void LogWarning(object i_Msg) { Debug.LogWarning(i_Msg); }
	public static void LogError(object i_Msg) { Debug.LogError(i_Msg); }
}
