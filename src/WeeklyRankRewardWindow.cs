/*
 * Window announcing a weekly rank reward. SetData shows the end time in local time, the player
 * rank in two rank images, and the first reward's icon, count and name, skipping any field that is
 * not assigned. CloseCheck is a coroutine that finishes one frame after the window's object
 * becomes inactive, so a caller can yield on it to wait for the close.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using Pb;
using System;

public class WeeklyRankRewardWindow : CUICmnMessageWin
{
    [SerializeField]
    Text timeText;

    [SerializeField]
    PlayerRankImage playerRank1;
    [SerializeField]
    PlayerRankImage playerRank2;

    [SerializeField]
    Image rewardImage;

    [SerializeField]
    Text itemCountText;

    [SerializeField]
    Text itemNameText;

    public void SetData(PBPlayerInfoHomeResp.WeeklyRankRewardData inData)
    {
        if (inData == null)
        {
            return;
        }
        

        // EndDate is read as UTC ticks, and the local offset is then added by hand. For example,
        // with a +9 hour offset, 15:00 UTC shows as 00:00 on the next day.
        var endTime = new DateTime( inData.EndDate, DateTimeKind.Utc);
        TimeZone localZone = System.TimeZone.CurrentTimeZone;//登録しているローカルタイムゾーンのUTC変動値を返す   
        TimeSpan tzSpan =  localZone.GetUtcOffset(DateTime.Now);
        endTime = endTime + tzSpan ; 
       
        //HOMEで作った物を流用
        var itemImagePath = RewardUtility.GetSpritIconPath((ERewardItemType)inData.Rewardlist[0].ItemType, inData.Rewardlist[0].MasterId);
        if (timeText != null)
        {
            // Uses a 24-hour year/month/day hours:minutes format followed by a suffix.
            timeText.text = endTime.ToString("yyyy/MM/dd HH:mm") + "に";
        }

        if (rewardImage != null)
        {
            rewardImage.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(itemImagePath);
        }

        if (playerRank1 != null)
        {
            playerRank1.SetRank(inData.PlayerRank);
        }

        if (playerRank2 != null)
        {
            playerRank2.SetRank(inData.PlayerRank);
        }

        if (itemCountText != null)
        {
            itemCountText.text = "x" + inData.Rewardlist[0].Num.ToString();
        }

        if(itemNameText != null)
        {
            itemNameText.text = inData.Rewardlist[0].Name + "を獲得ました";
        }
        
    }

    public IEnumerator CloseCheck()
    {
        // Checks once per frame while the object is active, then yields one more frame after it
        // becomes inactive.
        while (gameObject.active)
        {
            yield return null;
        }

        yield return null;
    }

}
