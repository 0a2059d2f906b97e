/*
 * Shared server access for the gacha screens. RequestSeaverAccess sends a protobuf through the
 * WebSocket manager and waits for the reply, and ServerAccessReceive routes it to the success
 * callback or, after an error dialog, to the failure callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// サーバーアクセスする処理の共有箇所
/// </summary>
public class CGacha_ServerAccess : CGacha_Base{

	public IEnumerator RequestSeaverAccess(Pb.PBBase pb,System.Action<object> callback,System.Action failed) {
		bool recv = false;

		// The reply handler syncs saved items before dispatching and then sets recv, which ends
		// the wait loop.
		CMonoSingleton<CWebSocketManager>.Instance.Send(pb, this, (result, pbRespObj) => {
			CMonoSingleton<CSaveDataManager>.Instance.ServerSyncItem();
			ServerAccessReceive(result, pbRespObj, callback, failed);
			recv = true;
		});
		// Polls every 0.1 seconds, so the coroutine only finishes once a reply has arrived.
		while(recv == false) {
			yield return new WaitForSeconds(0.1f);
		}
	}

	public void ServerAccessReceive(EWebSockResult i_Result, object i_pbRespObj, System.Action<object> callback, System.Action failed) {
		switch(i_Result) {
			case EWebSockResult.Timeout:
				// The timeout and error paths re-enable the back key, and failed runs only when
				// the dialog's OK is pressed.
				BackKeyContoroller.Instance.EnableBackKey();
				OpenCommonWindowOk("通信がタイムアウトしました", "通信状態の良い場所でやり直してください", () => {
					failed();
				});
				break;
			case EWebSockResult.Error:
			default:
				BackKeyContoroller.Instance.EnableBackKey();
				OpenCommonWindowOk("通信中にエラーが発生しました", "通信状態の良い場所でやり直してください", () => {
					failed();
				});
				break;
			case EWebSockResult.Success:
				callback(i_pbRespObj);
				break;
		}
	}

}
