/*
 * Weapon row with setters for name, attack value, anti-target category and two parameter lines.
 * Static builders format those lines from an IWeaponDef's Normal-state strength params at a given
 * level. Every setter skips an unassigned UI element, and both builders return empty text for a
 * null def.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class AUIListItem_Weapon : AUIListItem
{
	#region [[ (Unity X ނƂ͊FȂϐ( ]]
	[SerializeField]
	private Text		m_NameText;
	[SerializeField]
	private Text		m_AtkValueText;
	[SerializeField]
	private Text		m_AntiCatText;
	[SerializeField]
	private Image		m_AntiMaterialIconImage;
	[SerializeField]
	private Image		m_AntiHumanIconImage;
	[SerializeField]
	private Text		m_ParamsText0;
	[SerializeField]
	private Text		m_ParamsText1;
	#endregion

	protected void SetName(string i_Name)
	{
		if(m_NameText == null)
			return;
		m_NameText.text = i_Name;
	}

	protected void SetAtkValue(float i_Value)
	{
		if(m_AtkValueText == null)
			return;
		// Attack is truncated toward zero, so 37.8 shows "37".
		m_AtkValueText.text = ((int)i_Value).ToString();
	}

	protected void SetAntiObjectCategory(EObjectCategory i_eObjCat)
	{
		if(m_AntiCatText != null)
		{
			string catStr = CMonoSingleton<CResourceManager>.Instance.GetString_AntiObjectCategory(CResourceManager.ELanguage.Localized, i_eObjCat);
			// A null or empty localized category name falls back to a placeholder dash string.
			if(string.IsNullOrEmpty(catStr))
				catStr = "ーーーー";
			m_AntiCatText.text = catStr;
		}
		// Human shows only the human icon, Material shows only the material icon, and any other
		// category hides both.
		if(m_AntiHumanIconImage != null)
			m_AntiHumanIconImage.gameObject.SetActive(i_eObjCat == EObjectCategory.Human);
		if(m_AntiMaterialIconImage != null)
			m_AntiMaterialIconImage.gameObject.SetActive(i_eObjCat == EObjectCategory.Material);
	}

	protected void SetParamsText0(string i_Str)
	{
		if(m_ParamsText0 == null)
			return;
		m_ParamsText0.text = i_Str;
	}

	protected void SetParamsText1(string i_Str)
	{
		if(m_ParamsText1 == null)
			return;
		m_ParamsText1.text = i_Str;
	}

	protected static string MakeParamsText0(IWeaponDef i_Def, int i_Level)
	{
		if(i_Def == null)
			return string.Empty;
		IWeaponPerfParams perfParams = i_Def.GetPerfParams(i_Level);
		IWeaponStrengthParams strParams = perfParams.GetStrengthParams(EWeaponState.Normal);
		string strout = string.Empty;
		// 重量
		strout += "重量：" + i_Def.Weight.ToString();
		strout += " ｜ ";
		// 装弾数
		strout += "装填数：" + strParams.MaxMagazineAmmoCount.ToString();
		strout += " ｜ ";
		// 予備弾数
		strout += "予備弾数：" + strParams.MaxSpareAmmoCount.ToString();
		strout += " ｜ ";
		// 集弾率
		strout += "集弾率：---";
		strout += " ｜ ";
		// 有効射程距離
		strout += "有効射程距離：" + ((int)strParams.MaxRange).ToString();
		return strout;
	}

	protected static string MakeParamsText1(IWeaponDef i_Def, int i_Level)
	{
		if(i_Def == null)
			return string.Empty;
		IWeaponPerfParams perfParams = i_Def.GetPerfParams(i_Level);
		IWeaponStrengthParams strParams = perfParams.GetStrengthParams(EWeaponState.Normal);
		string strOut = string.Empty;
		// 発射レート
		strOut += "発射レート：" + (1/strParams.FireInterval).ToString("0.00");
		strOut += " ｜ ";
		// バースト
		strOut += "バースト：";
		// A burst count of 2 or more prints the count with the burst suffix; 0 or 1 prints the
		// no-burst text.
		if(2 <= strParams.BurstFireCount)
			strOut += strParams.BurstFireCount.ToString() + "点バースト";
		else
			strOut += "なし";
		strOut += " ｜ ";
		// 特性
		strOut += "特性：----";
		return strOut;
	}
}
