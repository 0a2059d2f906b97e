/*
 * Runs an action after a delay by starting a coroutine on the given MonoBehaviour, which waits
 * with WaitForSeconds in scaled time and then calls the action if it isn't null.
 */
using System;
using System.Collections;
using UnityEngine;

// 遅延実行(DraranixsExtensions, RichardsExtensionsの呼び出しもここに寄せた)
public static class BrilatoExtensions
{
	// i_Delay秒後にi_Actionを実行する(i_Monoのコルーチンで待つので、i_Monoが消えると実行されない)
	public static void DelayAction(this MonoBehaviour i_Mono, float i_Delay, Action i_Action)
	{
		i_Mono.StartCoroutine(DelayActionCoroutine(i_Delay, i_Action));
	}

	private static IEnumerator DelayActionCoroutine(float i_Delay, Action i_Action)
	{
		yield return new WaitForSeconds(i_Delay);
		if(i_Action != null) { i_Action(); }
	}
}
