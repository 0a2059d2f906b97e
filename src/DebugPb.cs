/*
 * Button handler that sends a PBDebug request with TreasureGet set. It passes the save data
 * manager to Send and a callback that ignores the response.
 */
using UnityEngine;
using Pb;
using UnityEngine.Events;

public class DebugPb : MonoBehaviour
{
    public void OnClickTreasureDebug()
    {
        PBDebug request = new PBDebug();
        request.TreasureGet = true;
        CMonoSingleton<CWebSocketManager>.Instance.Send(request, CMonoSingleton<CSaveDataManager>.Instance, (i_Result, i_pbRespObj) => { }, EWebSockSelect.Request);
    }
}
