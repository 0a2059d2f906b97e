/*
 * Shows one chip entry in a scroll list. ChangeData stores the item through the base class and
 * then refreshes, and UpdateData maps the item's add, decrease and reinforce flags onto the
 * buttons and error message and its definition and counts onto the labels.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// チップ用スクロールノード
/// </summary>
public class CUICharaChipScrollNode : AUIScrollNodeBase<CUICharaChipScrollData>
{
    /// <summary>
    /// パーツの名称
    /// </summary>
    [SerializeField]
    private Text Name;
    /// <summary>
    /// 使用数・所持数表示
    /// </summary>
    [SerializeField]
    private Text CountText;
    [SerializeField]
    private CUIRaritySetter    m_RaritySetter;

    [SerializeField]
    private Text m_ErrorMsg;

    [SerializeField]
    private Button AddButton;
    [SerializeField]
    private Button DecButton;
    
    /// <summary>
    /// 所持数表示にするかどうか
    /// </summary>
    [SerializeField]
    private bool isPossessionView;

    /// <summary>
    /// データ変更処理
    /// </summary>
    public override void ChangeData(int dataId, CUICharaChipScrollData data)
    {
        base.ChangeData(dataId, data);
        UpdateData();
    }

    /// <summary>
    /// データ更新処理
    /// </summary>
    public override void UpdateData()
    {
        // With no cached item, nothing is updated, not even the base class.
        if (CacheData == null)
            return;

        if (this.DecButton != null)
            this.DecButton.interactable = CacheData.m_bCanDec;

        if (this.AddButton != null)
            this.AddButton.interactable = CacheData.m_bCanAdd;

        // The error message shows only when the chip cannot be reinforced.
        if (this.m_ErrorMsg != null)
            this.m_ErrorMsg.gameObject.SetActive(!CacheData.m_bCanReinforce);
        
        // 選択中チップ情報反映
        var chipDef = CacheData.ChipDef;
        // With an invalid definition, name and rarity keep whatever they last showed.
        if (chipDef.IsValid() == true)
        {
            Name.text = chipDef.Name;
            m_RaritySetter.SetRarity((int)chipDef.Rarety);
        }

        // Example: 2 of 5 owned in use shows "2", or "2 (3)" in possession view.
        CountText.text = CacheData.GetCountString(this.isPossessionView);

        base.UpdateData();
    }
}
