/*
 * Result window that lists received items by cloning a hidden template row for each reward with a
 * positive count. OpenWithData destroys the rows made by its previous call before adding new ones,
 * then opens the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class TreasureOpenResultWin : AUIMessageWin
{
    [SerializeField]
    private RectTransform m_ListParent;
    private List<RectTransform> m_AddItemList;

    [SerializeField]
    private RectTransform m_ItemBase;

    [SerializeField]
    private Button CloseButton;

    public const int BUTTONID_CLOSE = 0;         //!< 閉じる
    //開封結果画面
    protected override void Awake()
    {
        base.Awake();

        CloseButton.onClick.AddListener(() =>
        {
            OnButtonClick(BUTTONID_CLOSE);
        });

        // The template stays hidden so only its clones appear in the list.
        m_ItemBase.gameObject.SetActive(false);
    }


    public void OpenWithData(List<TreasureOpenResultListData> rewards)
    {
        if (m_AddItemList == null) { m_AddItemList = new List<RectTransform>(); }
        m_AddItemList.ForEach((obj) => { UnityEngine.Object.Destroy(obj.gameObject); });
        m_AddItemList.Clear();

        bool chk = false;
        foreach (TreasureOpenResultListData item in rewards)
        {
            // Rows with a zero or negative count are skipped.
            if (item.Count <= 0) continue;

            // The message is set once, on the first shown item; if no item is shown the message
            // text is left as it was.
            if (!chk)
            {
                SetMessageText(0, "上記のアイテムを入手しました");
                chk = true;
            }
            SetParentItem(m_ListParent, item);
        }

        Open();
    }


    /// <summary>
    /// 親アイテムをリストにセットする
    /// </summary>
    private void SetParentItem(RectTransform Parent, TreasureOpenResultListData data)
    {
        RectTransform item = UnityEngine.Object.Instantiate<RectTransform>(this.m_ItemBase);
        // Passing false keeps the clone's local layout under the new parent.
        item.SetParent(Parent, false);
        item.name = data.Name;

        string rareStr = RewardUtility.GetRewardLevelText(data.ItemType, data.ItemId);

        Sprite mateSprite = null;
        if (data.ItemType == ERewardItemType.MATERIAL)
        {
            // Only materials get a sprite from IconPool; other types pass null.
            mateSprite = IconPool.instance.ConvertItemIDToIcon(data.ItemId);
        }

        // The template must carry a CUIWeaponDecomposeNode for SetData to be called.
        CUIWeaponDecomposeNode decomposeScript = item.GetComponent<CUIWeaponDecomposeNode>();
        decomposeScript.SetData(data.IconPath, data.Count, data.Name, rareStr,mateSprite);



        item.gameObject.SetActive(true);

        // Tracked so the next OpenWithData can destroy it.
        m_AddItemList.Add(item);
    }
}
