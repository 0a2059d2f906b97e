/*
 * Renders one treasure-box slot from server data: an empty marker when there is no box, otherwise
 * a name, an icon and a frame chosen by status. For an opening box, CountDownText updates the
 * remaining time once a second. When that time reaches zero, it marks the box OPENED and redraws,
 * so the slot changes without a new server fetch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Pb;
using UnityEngine;
using UnityEngine.UI;

public class TreasureBoxNode : AUIScrollNodeBase<PBTreasureListResp.TreasureBox> {
    [SerializeField]
    private Image BoxIcon;

    [SerializeField]
    private GameObject EmptyObj;

    [SerializeField]
    private GameObject UnopenedFrame;
    [SerializeField]
    private Text boxName;
    [SerializeField]
    private Text NeedTimerText;

    [SerializeField]
    private GameObject OpeningFrame;
    [SerializeField]
    private Text RemainTimerText;

    [SerializeField]
    private GameObject OpenedFrame;

    [SerializeField]
    private TemplateButtonController NormalOpenButton;

    public override void ChangeData(int dataId, PBTreasureListResp.TreasureBox data) {
        base.ChangeData(dataId, data);
        UpdateData();
    }

    public override void UpdateData() {
        // Stops any running countdown before redrawing, so a reused node never runs two at once.
        StopAllCoroutines();

        UnopenedFrame.gameObject.SetActive(false);
        OpeningFrame.gameObject.SetActive(false);
        OpenedFrame.gameObject.SetActive(false);

        if (CacheData == null) {
            BoxIcon.gameObject.SetActive(false);
            EmptyObj.SetActive(true);

            boxName.text = string.Empty;
            return;
        }
        else{
            boxName.text = CacheData.Name;
            BoxIcon.gameObject.SetActive(true);
            CResourceManager.Instance.SetSpriteAsync(CacheData.IconPath, BoxIcon);

            EmptyObj.SetActive(false);
        }

        bool Tutolial = CMonoSingleton<CSaveDataManager>.Instance.UserData.IsViewedFirstCheckOnly(ETutorialFirstView.TreasureBoxRecieve);
        // Until the receive tutorial has been viewed, slot 0 is forced to CLOSE with its open
        // button disabled, and every other slot returns here with all frames hidden.
        if (DataId == 0 && !Tutolial) {
            CacheData.Status = PBTreasureListResp.TreasureBox.BoxStatus.CLOSE;
            NormalOpenButton.interactable = false;
        }
        else {
            if (!Tutolial) {
                return;
            }
            NormalOpenButton.interactable = true;
        }

        switch(CacheData.Status) {
            case PBTreasureListResp.TreasureBox.BoxStatus.CLOSE:
                UnopenedFrame.gameObject.SetActive(true);

                // OpenTime is in seconds; for example, 3660 shows as 01:01:00.
                TimeSpan time = new TimeSpan(0, 0, CacheData.OpenTime);
                NeedTimerText.text = time.ToString();

                break;

            case PBTreasureListResp.TreasureBox.BoxStatus.OPENING:
                OpeningFrame.gameObject.SetActive(true);
                StartCoroutine(CountDownText());

                break;

            case PBTreasureListResp.TreasureBox.BoxStatus.OPENED:
                OpenedFrame.gameObject.SetActive(true);

                break;
        }

        base.UpdateData();
    }
        
    private IEnumerator CountDownText() {
        // OpenBeginDate is read as UTC ticks; the end is that moment plus OpenTime seconds,
        // compared against the manager's current time.
        DateTime startDate = new DateTime(CacheData.OpenBeginDate, DateTimeKind.Utc);
        DateTime endDate = startDate.AddSeconds(CacheData.OpenTime);

        while(CacheData.Status == PBTreasureListResp.TreasureBox.BoxStatus.OPENING) {
            TimeSpan pastTime = endDate - CMonoSingleton<CWebRequestManager>.Instance.NowTime;
            RemainTimerText.text = CSystemManager.GetTimeSapnText((int)pastTime.TotalSeconds);

            // At zero or less the status changes locally and UpdateData redraws the OPENED frame,
            // which also stops this coroutine.
            if (pastTime.TotalSeconds <= 0) {
                CacheData.Status = PBTreasureListResp.TreasureBox.BoxStatus.OPENED;
                UpdateData();
                yield break;
            }

            yield return new WaitForSeconds(1);
        }
    }
}
