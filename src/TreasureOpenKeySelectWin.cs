/*
 * Window listing usable keys for opening a treasure; it fills the key list once it opens and asks
 * for confirmation when a key node is clicked. A confirmed key reports its Id as the button id
 * through OnButtonClick, and the close button reports 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Pb;

// 開封キーリストウインドウ
public class TreasureOpenKeySelectWin : AUIMessageWin
{
    [SerializeField]
    private Button CloseButton;

    [SerializeField]
    private TreasureOpenKeyListController keyListController;

    [SerializeField]
    private CUICmnMessageWin m_CmnMessageWin;

    public void OpenWithData(List<TreasureOpenKeyListData> openKeyList)
    {
        Open(() =>
        {
            // The list is filled inside the Open callback, after the window starts opening.
            keyListController.SetDataList(openKeyList, true);
        }, -1);
    }

    protected override void Awake()
    {
        base.Awake();

        TitleText = "使用可能鍵リスト";

        CloseButton.onClick.AddListener(() =>
        {
            OnButtonClick(0);
        });
    }

    public void OnClickKeyNode(TreasureOpenKeyListNode node)
    {
        m_CmnMessageWin.IsVisible = true;
        m_CmnMessageWin.TitleText = "開封確認";
        m_CmnMessageWin.SetMessageText(0, node.CacheData.Name + "を消費して開封します。\nよろしいですか？");
        m_CmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;
        m_CmnMessageWin.OnButtonClickCallback =
            (int bid) =>
            {
                m_CmnMessageWin.Close(() =>
                {
                    // The dialog is hidden on every choice; only OK passes the key on.
                    m_CmnMessageWin.IsVisible = false;
                    //OKが押されたら
                    if (bid == CUICmnMessageWin.BUTTONID_OK)
                    {
                        OnButtonClick(node.CacheData.Id);
                    }
                });
            };
        m_CmnMessageWin.Open();
    }

}
