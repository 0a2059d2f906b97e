/*
 * Debug menu whose buttons each send one PBDebug request to the server, setting a single flag or
 * amount, and then resync all save data. syncStart is set when a request goes out and cleared only
 * after that resync finishes. While it is set, further requests are dropped and the panel refuses
 * to close. It also shows download times in two optional labels.
 */
using Pb;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class StaticDebugPanel : MonoBehaviour
{
    [SerializeField]
    Text PlayerId;
    [SerializeField]
    Text ConnectText;
    [SerializeField]
    Text TimeText;
    [SerializeField]
    Text AdventureDownloadTime;

    private bool syncStart;

    public void OpenDebugPanel()
    {
    }

    public void CloseDebugPanel()
    {
        if (syncStart)
        {
            return;
        }

        gameObject.SetActive(false);
    }

    public void OnClickStoryClear()
    {

        PBDebug request = new PBDebug();
        request.Story = true;

        SendPBDebug(request);
    }

    public void OnClickRecover()
    {
        PBDebug request = new PBDebug();
        request.Stamina = true;

        SendPBDebug(request);
    }

    public void TreasureGet()
    {
        PBDebug request = new PBDebug();
        request.TreasureGet = true;

        SendPBDebug(request);
    }

    public void GoldGetButton()
    {
        PBDebug request = new PBDebug();
        // Gold and medal requests each ask for 10000.
        request.Gold = 10000;

        SendPBDebug(request);
    }

    public void MedalGetButton()
    {
        PBDebug request = new PBDebug();
        request.Medal = 10000;

        SendPBDebug(request);
    }

    public void GetAllWeapon()
    {
        PBDebug request = new PBDebug();
        request.Weapon = true;

        SendPBDebug(request);
    }

    public void GetAllClothes()
    {
        PBDebug request = new PBDebug();
        request.Clothes = true;

        SendPBDebug(request);
    }

    public void GetAllChara()
    {
        PBDebug request = new PBDebug();
        request.CharaAll = true;

        SendPBDebug(request);
    }

    public void GetChipMaterial()
    {
        PBDebug request = new PBDebug();
        request.Material = true;

        SendPBDebug(request);
    }

    public void GetBoostItem()
    {
        PBDebug request = new PBDebug();
        request.BoostItem = true;

        SendPBDebug(request);
    }

    public void SendPBDebug(PBDebug sendPb)
    {
        // Only one request may be in flight; extra clicks are ignored, not queued.
        if (syncStart)
        {
            return;
        }

        syncStart = true;

        ConnectText.text = "通信中x 閉じないでください";

        // The callback does not check i_Result. It refreshes the fundage panel if open, then
        // starts SrvSyncC_All on this component. A coroutine stops if its GameObject is
        // deactivated, and CloseDebugPanel returns early while syncStart is set.
        CMonoSingleton<CWebSocketManager>.Instance.Send(sendPb, this,
            (i_Result, i_pbRespObj) =>
            {
                if (CUIFundagePanel.instance != null && CUIFundagePanel.instance.gameObject.activeSelf)
                {
                    CUIFundagePanel.instance.ServerSync(false);
                }

                StartCoroutine(
                    CMonoSingleton<CSaveDataManager>.Instance.SrvSyncC_All(() =>
                    {
                        ConnectText.text = "Home画面で実行してください";
                        // This is the only place syncStart is cleared; if no response arrives, the
                        // panel stays busy.
                        syncStart = false;
                    })
                );
            }, EWebSockSelect.Request);
    }

    public void SetDownLoadTime(int f)
    {
        // The null checks let the panel work without these labels assigned.
        if (TimeText != null)
        {
            TimeText.text = "ダウンロード時間 : " + f.ToString() + " 秒";
        }
    }

    public void SetAdventureDownloadTime(int time)
    {
        if (AdventureDownloadTime != null)
        {
            AdventureDownloadTime.text = "ダウンロード時間 : " + time.ToString() + " 秒";
        }
    }
}
