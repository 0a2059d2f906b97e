/*
 * Shop panel for base maps. It shows the name and icon, then finds the map definition for the
 * product's BaseMap element and writes that map's effect text, taken from the common parameters
 * table.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUIShopProductNodeMap : MonoBehaviour , IUIShopProductNodeBase
{
	#region variables

	[SerializeField]
	private Text ItemName;			//商品名

	[SerializeField]
	private Image ItemIcon;			//商品アイコン

	[SerializeField]
	private Text MapEffect;

	#endregion variables

	public void SetData(CUIShopScrollData data)
	{
		this.ItemName.text = data.Name;
		CResourceManager.Instance.SetSpriteAsync(data.IconResPath, ItemIcon);

		var eItem = data.GetElement(EShopItemType.BaseMap);
		// The name and icon are already set before these early returns, so a missing element or
		// definition leaves MapEffect showing whatever text it had before.
		if (eItem == null) return;
		var md = CResourceManager.Instance.DB.GetBaseMapDef(eItem.ItemId);
		if (md == null) return;

		MapEffect.text = MapEffectType2String(md.MapEffectType);
	}

	/// <summary>
	/// Each listed EMapEffectType returns its text from the common parameters; any other value
	/// returns an empty string.
	/// </summary>
	private string MapEffectType2String(EMapEffectType mapEffectType)
	{
		var comParam = CResourceManager.Instance.DB.GetCommonParametersDef();
		switch (mapEffectType)
		{
			case EMapEffectType.None:				return comParam.TextMapEffectNone;
			case EMapEffectType.PlayerHpUp:			return comParam.TextMapEffectPlayerHpUp;
			case EMapEffectType.PlayerAttackUp:		return comParam.TextMapEffectPlayerAttackUp;
			case EMapEffectType.PlayerClassUp:		return comParam.TextMapEffectPlayerClassUp;
			case EMapEffectType.FieldObjHpUp:		return comParam.TextMapEffectFieldObjHpUp;
			case EMapEffectType.FieldObjAttackUp:	return comParam.TextMapEffectFieldObjAttackUp;
			case EMapEffectType.PlayerSpeedUp:		return comParam.TextMapEffectPlayerSpeedUp;
			default: return string.Empty;
		}
	}

	/// <summary>
	/// The id-based overload is empty here, so OpenWithId leaves this panel unchanged.
	/// </summary>
	public void SetData(int itemType, int itemId) { }
}
