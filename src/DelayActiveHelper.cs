/*
 * Activates a list of GameObjects one by one from a coroutine, pausing between them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public static class DelayActiveHelper
{

    /// <summary>
    /// GameObjectの表示を遅らせる処理	使用方法::  StartCoroutine( DelayActiveHelper.DelayActiveCoroutine(obj,表示遅らせたい時間) );で呼ぶ
    /// </summary>
    public static IEnumerator DelayActiveCoroutine(List<GameObject> gameobjectList, float delay)
    {
        for (int i = 0; i < gameobjectList.Count; i++)
        {
			gameobjectList[i].SetActive(true);
            // The wait also follows the last object. Three objects with a delay of 0.2 activate at
            // 0, 0.2 and 0.4 s, and the coroutine ends at 0.6 s.
            yield return new WaitForSeconds(delay);
        }
    }

}
