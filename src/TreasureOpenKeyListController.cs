/*
 * Scroll list for choosing a treasure-opening key: a row class holding key id, name, icon path and
 * owned count, and a node that displays one row and refreshes whenever ChangeData hands it new
 * data.
 */
using UnityEngine;
using UnityEngine.UI;
using Pb;
public class TreasureOpenKeyListController : AUIScrollController<TreasureOpenKeyListData>
{
}

public class TreasureOpenKeyListData
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string IconPath { get; set; }
    public int Count { get; set; }
    public bool isActive = false;
}

public class TreasureOpenKeyListNode : AUIScrollNodeBase<TreasureOpenKeyListData>
{
    [SerializeField]
    private Text m_TitleText;         //!< タイトル文字

    [SerializeField]
    private Text m_CountText;

    [SerializeField]
    private Image m_ItemIcon;         //!< アイコン表示

    [SerializeField]
    private Button m_Button;


    public override void ChangeData(int dataId, TreasureOpenKeyListData data)
    {
        base.ChangeData(dataId, data);
        UpdateData();
    }

    public override void UpdateData()
    {
        // A node without data hides its GameObject rather than showing old content.
        if (CacheData == null)
        {
            gameObject.SetActive(false);
            return;
        }

        m_TitleText.text = CacheData.Name;

        Sprite icon = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(CacheData.IconPath);
        // The previous sprite is kept when loading returns none.
        if (icon) { m_ItemIcon.sprite = icon; }

        // Keys with a count of zero stay listed but cannot be clicked.
        m_Button.interactable = (CacheData.Count) > 0;
        m_CountText.text = "×" + CacheData.Count;

        base.UpdateData();
    }

}
