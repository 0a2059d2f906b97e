using System;
using System.Collections;
using UnityEngine;
using Pb;

/// <summary>
/// Sends one request through CWebRequestManager and waits for its answer inside a coroutine.
/// </summary>
public static class PBBaseHelper
{
    /// <summary>
    /// i_OnSuccess gets the decoded reply when the server answered with the response command;
    /// every other outcome (error, maintenance, timeout) calls i_OnFail. i_Owner may be null;
    /// when it is destroyed before the answer, neither is called.
    /// </summary>
    public static IEnumerator requestCoroutine(PBBase i_Request, MonoBehaviour i_Owner, Action<object> i_OnSuccess, Action i_OnFail, float i_PollInterval = 0.1f)
    {
        bool done = false;
        CMonoSingleton<CWebRequestManager>.Instance.Send(i_Request, i_Owner, (EWebSockResult i_Result, object i_RespObj) =>
        {
            done = true;
            if (i_Result == EWebSockResult.Success)
            {
                if (i_OnSuccess != null)
                {
                    i_OnSuccess(i_RespObj);
                }
            }
            else if (i_OnFail != null)
            {
                i_OnFail();
            }
        });

        while (!done)
        {
            // Stop waiting once the owner is gone: its callback will never come.
            if (!ReferenceEquals(i_Owner, null) && i_Owner == null)
            {
                yield break;
            }
            yield return i_PollInterval > 0f ? new WaitForSeconds(i_PollInterval) : null;
        }
    }
}
