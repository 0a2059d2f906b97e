/*
 * Shows one paid gold item in a scroll list: its name, its price with a yen sign, its description,
 * and an icon loaded asynchronously.
 */
using UnityEngine.UI;
using UnityEngine;
using Pb;

public class ShopGoldListNode : AUIScrollNodeBase<PBShopListResp.PaidItem>
{
    [SerializeField] private Text Name;
    [SerializeField] private Text ValueText;
    [SerializeField] private Text DescriptionText;
    [SerializeField] private Image Icon;

    public override void ChangeData(int dataId, PBShopListResp.PaidItem data)
    {
        base.ChangeData(dataId, data);
        UpdateData();
    }

    public override void UpdateData()
    {
        // A null CacheData deactivates the node and skips the base update entirely.
        if (CacheData == null)
        {
            gameObject.SetActive(false);
            return;
        }

        Name.text = CacheData.Name;
        ValueText.text = "¥" + CacheData.Value.ToString();
        DescriptionText.text = CacheData.Description;
        CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(CacheData.IconPath, Icon);
        base.UpdateData();
    }
}
