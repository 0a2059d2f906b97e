/*
 * A result and confirmation dialog for treasure boxes. OpenWithData loads the box icon, shows only
 * the button group whose index matches the type, fills the title and two message lines for that
 * type, and then opens.
 */
using Pb;
using UnityEngine;
using UnityEngine.UI;

public class TreasureBoxOpenWin : AUIMessageWin {

    /// <summary>
    /// The values double as indexes into ButtonSet, so their order must match the button groups set
    /// up in the scene.
    /// </summary>
    public enum OpenTreasureType {
        Result,

        ResultOverFlow,

        OtherOpening,

        NomalOpen,

        Finsh,

        ResultOverFlowNoGold,
    }

    [SerializeField]
    private Image BoxIcon;

    [SerializeField]
    private GameObject[] ButtonSet;

    public void OpenWithData(CUserReplicationData.TreasureDropResult data, OpenTreasureType type) {
        CResourceManager.Instance.SetSpriteAsync(data.IconPath, BoxIcon);

        for (int i=0; i<ButtonSet.Length; i++) {
            ButtonSet[i].SetActive(i == (int)type);
        }

        string fokusText = string.Empty;
        string detailText = string.Empty;

        switch(type) {
            case OpenTreasureType.Result:
                TitleText = "リワード報酬";
                fokusText = data.Name + "を獲得しました";

                break;

            case OpenTreasureType.ResultOverFlow:
                TitleText = "リワード報酬";
                fokusText = data.Name + "を獲得しました";
                detailText = "アイテムをこれ以上所持することができません！";

                // When current money is below the box's OpenCost, the overflow buttons are swapped
                // for the no-gold group.
                if (CMonoSingleton<CSaveDataManager>.Instance.UserData.RMoney < (ulong)data.OpenCost) {
                    ButtonSet[(int)OpenTreasureType.ResultOverFlow].SetActive(false);
                    ButtonSet[(int)OpenTreasureType.ResultOverFlowNoGold].SetActive(true);
                }

                break;

            case OpenTreasureType.NomalOpen:
                TitleText = "宝箱開封";
                fokusText = data.Name + "の開封を開始します";

                break;

            case OpenTreasureType.OtherOpening:
                TitleText = "宝箱開封";
                fokusText = data.Name + "の開封を開始します";
                detailText = "他に開封中の宝箱があるため通常開封が行えません";

                break;

            case OpenTreasureType.Finsh:
                TitleText = "宝箱開封";
                fokusText = data.Name + "の開封を完了しました";

                break;
        }

        SetMessageText(0, fokusText);
        SetMessageText(1, detailText);


        IsVisible = true;
        Open();
    }

}
