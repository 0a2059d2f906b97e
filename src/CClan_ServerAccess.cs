/*
 * Wraps a websocket request in a coroutine that polls every 0.1 s until the response callback has
 * run. It sends Success to the caller's callback, and Timeout or Error to a dialog whose dismissal
 * calls failed. Other results call neither.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Pb;
using UnityEngine;

public class CClan_ServerAccess : CClan_Base
{
	public IEnumerator RequestServerAccess(PBBase pb, Action<object> callback, Action failed)
	{
		bool recv = false;
		CMonoSingleton<CWebSocketManager>.Instance.Send(pb, this, delegate(EWebSockResult i_Result, object i_pbRespObj)
		{
			this.ServerAccessReceive(i_Result, i_pbRespObj, callback, failed);
			recv = true;
		}, EWebSockSelect.Request);
		while (!recv)
		{
			yield return new WaitForSeconds(0.1f);
		}
	}

	public void ServerAccessReceive(EWebSockResult i_Result, object i_pbRespObj, Action<object> callback, Action failed)
	{
		switch (i_Result)
		{
		case EWebSockResult.Success:
			callback(i_pbRespObj);
			break;

		case EWebSockResult.Timeout:
			this.OpenCommonWindowOk("通信がタイムアウトしました", delegate
			{
				failed();
			});
			break;

		case EWebSockResult.Error:
			this.OpenCommonWindowOk("通信中にエラーが発生しました", delegate
			{
				failed();
			});
			break;
		}
	}
}
