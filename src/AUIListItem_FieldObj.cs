/*
 * Field-object row with setters for name, main-parameter caption and value, level and parameter
 * summary, each of which skips an unassigned Text. Two static helpers build those values from an
 * IFieldObjectDef at a level. MakeParamsText joins cost, durability, operating condition and
 * effect into one bar-separated line. GetMainParamData returns a caption pair and a value, where
 * NaN marks "no value" so that SetMainParamValue writes empty text.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class AUIListItem_FieldObj : AUIListItem
{
	#region [[ (Unity X ނƂ͊FȂϐ( ]]
	[SerializeField]
	private Text		m_NameText;
	[SerializeField]
	private Text		m_MainParamCaptionText;
	[SerializeField]
	private Text		m_MainParamCaptionEnText;
	[SerializeField]
	private Text		m_MainParamValueText;
	[SerializeField]
	private Text		m_LevelValueText;
	[SerializeField]
	private Text		m_ParamsText;
	#endregion

	protected void SetName(string i_Name)
	{
		if(m_NameText == null)
			return;
		m_NameText.text = i_Name;
	}

	protected void SetMainParamCaption(string i_Str,string i_StrEn)
	{
		if(m_MainParamCaptionText != null)
			m_MainParamCaptionText.text = i_Str;
		if(m_MainParamCaptionEnText != null)
			m_MainParamCaptionEnText.text = i_StrEn;
	}

	protected void SetMainParamValue(float i_Value)
	{
		if(m_MainParamValueText == null)
			return;
		// NaN from GetMainParamData shows as empty text; other values are truncated toward zero,
		// so 12.9 shows "12".
		if(!float.IsNaN(i_Value))
			m_MainParamValueText.text = ((int)i_Value).ToString();
		else
			m_MainParamValueText.text = string.Empty;
	}

	protected void SetLevel(int i_Level)
	{
		if(m_LevelValueText == null)
			return;
		// Levels are shown one-based with no cap, so 0 shows "1"; any negative level shows "--".
		if(0 <= i_Level)
			m_LevelValueText.text = (i_Level + 1).ToString();
		else
			m_LevelValueText.text = "--";
	}

	protected void SetParamsText(string i_Str)
	{
		if(m_ParamsText == null)
			return;
		m_ParamsText.text = i_Str;
	}

	public static string MakeParamsText(IFieldObjectDef i_Def, int i_Level)
	{
		if(i_Def == null)
			return string.Empty;
		IFieldObjectPerfParams perfParams = i_Def.GetPerfParams(i_Level);
		string strParams = string.Empty;
		// コスト
		strParams += "消費コスト：" + i_Def.PlacementCost.ToString();
		strParams += " ｜ ";
		// 耐久値
		strParams += "耐久値：" + ((int)perfParams.MaxHealth).ToString();
		strParams += " ｜ ";
		// 稼働条件
		strParams += "稼働条件：";
		// Jammer, both turret types and Radar share one operating condition, Trophy has a combined
		// condition, and every other type gets the fallback text.
		switch(i_Def.FieldObjType)
		{
		case EFieldObjectType.Jammer:
		case EFieldObjectType.StandardTurret:
		case EFieldObjectType.LockonTurret:
		case EFieldObjectType.Radar:
			strParams += "バッテリー";
			break;
		case EFieldObjectType.Trophy:
			strParams += "バッテリー+レーダー";
			break;
		default:
			strParams += "なし";
			break;
		}
		strParams += " ｜ ";
		// 効果内容
		strParams += "効果内容：？？？";
		return strParams;
	}

	public static void GetMainParamData(IFieldObjectDef i_Def, int i_Level, out string o_Caption, out string o_CaptionEn, out float o_Value)
	{
		if(i_Def == null)
		{
			o_Caption = string.Empty;
			o_CaptionEn = string.Empty;
			o_Value = float.NaN;
			return;
		}
		IFieldObjectPerfParams fieldParams = i_Def.GetPerfParams(i_Level);
		// Only turrets get a main parameter: the level's SubObjectId is looked up as a weapon def,
		// and that def's Normal-state MaxDamage becomes the value under the Power caption. Any
		// missing link in that chain gives empty captions and NaN.
		switch(i_Def.FieldObjType)
		{
		case EFieldObjectType.StandardTurret:
		case EFieldObjectType.LockonTurret:
		{
			IWeaponDef weaponDef = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(fieldParams.SubObjectId);
			var weaponPerfParams = weaponDef == null ? null : weaponDef.GetPerfParams(i_Level);
			var strengthParams = weaponPerfParams == null ? null : weaponPerfParams.GetStrengthParams(EWeaponState.Normal);
			if(strengthParams != null)
			{
				o_Caption = "攻撃力";
				o_CaptionEn = "Power";
				o_Value = strengthParams.MaxDamage;
			}
			else
			{
				o_Caption = string.Empty;
				o_CaptionEn = string.Empty;
				o_Value = float.NaN;
			}
		}break;
		default:
		{
			o_Caption = string.Empty;
			o_CaptionEn = string.Empty;
			o_Value = float.NaN;
		}break;
		}
	}
}
