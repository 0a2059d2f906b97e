/*
 * Rows of the treasure-open result list. The row constructor turns a raw reward type, id and count
 * into a display name and icon path from the resource manager's definition tables, chosen by type,
 * and marks the row inactive when no definition exists or the type is not handled. The node shows
 * the name with the count, plus the icon.
 */
using UnityEngine;
using UnityEngine.UI;
using Pb;

public class TreasureOpenResultListController : AUIScrollController<TreasureOpenResultListData>
{
}

public class TreasureOpenResultListData
{
    public string Name { get; set; }
    public string IconPath { get; set; }
    public int Count { get; set; }
    public ERewardItemType ItemType { get; set; }
    public int ItemId { get; set; }
    public bool isActive = false;

    /// <summary>
    /// itemType is cast straight to ERewardItemType; e.g. (BOOST, 7, 3) gives a BOOST row with
    /// Count 3 whose name and icon come from boost definition 7.
    /// </summary>
    public TreasureOpenResultListData(int itemType,int itemId,int cnt)
    {
        ItemId = itemId;
        ItemType = (ERewardItemType)itemType;
        Count = cnt;
        isActive = true;

        // Default name from RewardUtility; each case below replaces it, with empty text on a
        // failed lookup or fixed text for MEDAL and GIFT_GOLD.
        Name = RewardUtility.GetRewardItemName(ItemType, itemId);

        switch (ItemType)
        {
            case ERewardItemType.BOOST:
                IBoostItemDef boostDef = CMonoSingleton<CResourceManager>.Instance.DB.GetBoostItemDef(itemId);
                // A missing definition clears name and icon and marks the row inactive; every
                // lookup case below handles it the same way.
                if (boostDef != null)
                {
                    Name = boostDef.Name;
                    IconPath = boostDef.IconResPath;
                }
                else { Name = string.Empty; IconPath = string.Empty; isActive = false; }
                break;
            case ERewardItemType.MATERIAL:
                IMaterialDef materialDef = CMonoSingleton<CResourceManager>.Instance.DB.GetMaterialDef(itemId);
                if (materialDef != null)
                {
                    Name = materialDef.Name;
                    IconPath = materialDef.IconResPath;
                }
                else { Name = string.Empty; IconPath = string.Empty; isActive = false; }
                break;
            case ERewardItemType.CHIP:
                IChipDef chipDef = CMonoSingleton<CResourceManager>.Instance.DB.GetChipDef(itemId);
                if (chipDef != null)
                {
                    Name = chipDef.Name;
                    IconPath = chipDef.IconResPath;
                }
                else { Name = string.Empty; IconPath = string.Empty;isActive = false; }
                break;
            case ERewardItemType.RADIO:
                IChatMessageDef radioMessageDef = CMonoSingleton<CResourceManager>.Instance.DB.GetChatMessageDef(itemId);
                if (radioMessageDef != null)
                {
                    Name = radioMessageDef.Name;
                    IconPath = radioMessageDef.IconResPath;
                }
                else { Name = string.Empty; IconPath = string.Empty; isActive = false; }
                break;
            case ERewardItemType.MAP:
                IBaseMapDef mapDef = CMonoSingleton<CResourceManager>.Instance.DB.GetBaseMapDef(itemId);
                if (mapDef != null)
                {
                    Name = mapDef.Name;
                    IconPath = mapDef.IconResPath;
                }
                else { Name = string.Empty; IconPath = string.Empty; isActive = false; }
                break;
            case ERewardItemType.WEAPON:
                IWeaponDef weaponDef = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(itemId);
                if (weaponDef != null)
                {
                    Name = weaponDef.Name;
                    // Weapons take the picture path rather than an icon path.
                    IconPath = weaponDef.PicResPath;
                }
                else { Name = string.Empty; IconPath = string.Empty; isActive = false; }
                break;
            case ERewardItemType.COSTUME:
                IClothesDef clothesDef = CMonoSingleton<CResourceManager>.Instance.DB.GetClothesDef(itemId);
                if (clothesDef != null)
                {
                    Name = clothesDef.Name;
                    IconPath = clothesDef.IconResPath;
                }
                else { Name = string.Empty; IconPath = string.Empty; isActive = false; }
                break;
            case ERewardItemType.MEDAL:
                // Medal and gold use shared icons from the common parameters; if those are null,
                // IconPath stays unset while the row stays active with its fixed name.
                if (CMonoSingleton<CResourceManager>.Instance.DB.GetCommonParametersDef() != null)
                {
                    IconPath = CMonoSingleton<CResourceManager>.Instance.DB.GetCommonParametersDef().IconResPathGMoney;
                }
                Name = "Medal";
                break;
            case ERewardItemType.GIFT_GOLD:
                if (CMonoSingleton<CResourceManager>.Instance.DB.GetCommonParametersDef() != null)
                {
                    IconPath = CMonoSingleton<CResourceManager>.Instance.DB.GetCommonParametersDef().IconResPathRMoney;
                }
                Name = "Gold";
                break;
            case ERewardItemType.GACHA_TICKET:
                IGachaTicketDef GachaTicketDef = CMonoSingleton<CResourceManager>.Instance.DB.GetGachaTicketDef(itemId);
                if (GachaTicketDef != null)
                {
                    Name = GachaTicketDef.Name;
                    IconPath = GachaTicketDef.IconResPath;
                }
                else { Name = string.Empty; IconPath = string.Empty; isActive = false; }
                break;
            default:
                // Any other type gives an inactive row with empty name and icon.
                Name = string.Empty; IconPath = string.Empty;
                isActive = false;
                break;
        }
    }

}

public class TreasureOpenResultListNode : AUIScrollNodeBase<TreasureOpenResultListData>
{
    [SerializeField]
    private Text m_TitleText;         //!< タイトル文字

    [SerializeField]
    private Image m_ItemIcon;         //!< アイコン表示


    public override void ChangeData(int dataId, TreasureOpenResultListData data)
    {
        base.ChangeData(dataId, data);
        UpdateData();
    }

    public override void UpdateData()
    {
        // With no data the node returns unchanged and keeps what it last showed.
        if (CacheData == null) { return; }

        // E.g. name "Gold" with count 500 shows "Gold ×500".
        m_TitleText.text = CacheData.Name + " ×" + CacheData.Count;

        Sprite icon = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(CacheData.IconPath);
        // The previous sprite is kept when loading returns none.
        if (icon) { m_ItemIcon.sprite = icon; }

        base.UpdateData();
    }

}
