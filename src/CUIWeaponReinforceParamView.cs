/*
 * Shows the stat changes a weapon reinforcement offers or has produced, using a fixed set of
 * serialized UI rows that are each keyed by parameter type. Init hides every row. The preview
 * method then fills rows from a level data's four range entries, and the completion method fills
 * rows from a list of results. Fire interval values are passed through the weapon's applied
 * FiringRate and shown as the difference from FiringRate(0). Text shows only the magnitude, and a
 * plus or minus marker carries the sign.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CUIWeaponReinforceParamView : MonoBehaviour
{
	[System.Serializable]
	public class Add_Param_Object
	{
		public GameObject m_rootObj;
		public Text m_Value;
		public EWeaponReinforceParamType m_Type;
		public GameObject PlusObj;
		public GameObject DecObj;

		/// <summary>
		/// Shows the row, then drives PlusObj with isPositive and DecObj with its opposite.
		/// </summary>
		public void SetText(string txt, bool isPositive = true)
		{
			m_rootObj.SetActive(true);
			m_Value.text = txt;
			PlusObj.ValidAction(obj => {
                obj.gameObject.SetActive(isPositive);
			});

            DecObj.ValidAction(obj => {
                obj.gameObject.SetActive(!isPositive);
            });
        }

		public void SetActive(bool isActive)
		{
			m_rootObj.SetActive(isActive);
		}
	}

	[SerializeField]
	Add_Param_Object[] Add_Param_Objects;

    private CUserWeaponData m_WeaponData;

	void Awake()
	{
		Init();
	}

	public void Init()
	{
		foreach (var param in Add_Param_Objects){
			param.SetActive(false);
		}
	}

    /// <summary>
    /// Stores the weapon data for SetData and hides all rows before filling, so rows from an
    /// earlier call don't linger. A null data leaves every row hidden.
    /// </summary>
    public void SetWeaponRainforceParamBefor(IWeaponReinforceLevelData data, CUserWeaponData i_UserWeaponData = null)
	{
        m_WeaponData = i_UserWeaponData;
		Init();

		if(data == null) return;

		data.Data0.ValidAction(d => {
			SetData(d);
		});

		data.Data1.ValidAction(d => {
			SetData(d);
		});

		data.Data2.ValidAction(d => {
			SetData(d);
		});

		data.Data3.ValidAction(d => {
			SetData(d);
		});
	}

	/// <summary>
	/// Entries whose type has no row are skipped. If two entries share a type, the later one
	/// overwrites the row.
	/// </summary>
	void SetData(CWeaponReinforceParamData data)
	{
		var obj = GetAddParamObjectForType(data.eType);

        bool isPlus = true;

		if(obj != null)
		{
			string text = string.Empty;

			// If FiringRate gives 10 at 0, 12 at fMin and 15 at fMax, the text is "2〜5" with the
			// plus marker. The sign comes from the minimum alone.
			if(data.eType == EWeaponReinforceParamType.FireInterval && m_WeaponData != null)
			{
                var min = m_WeaponData.GetAppliedPerfParams().StrengthParams.FiringRate(data.fMin);
                var max = m_WeaponData.GetAppliedPerfParams().StrengthParams.FiringRate(data.fMax);
                var default_val = m_WeaponData.GetAppliedPerfParams().StrengthParams.FiringRate(0f);

                isPlus = (min - default_val) >= 0f;
                text = GetParamString(min-default_val) + "〜" + GetParamString(max-default_val);
			}
            else
            {
                // With fMin -1.5 and fMax 2, this shows "1.5〜2" with the minus marker.
                isPlus = data.fMin >= 0f;
                text = GetParamString(data.fMin) + "〜" + GetParamString(data.fMax);
            }

            obj.SetText(text, isPlus);
		}
	}

	/// <summary>
	/// Mirrors the preview with one value per result. Without weapon data, a fire interval shows
	/// its raw fValue.
	/// </summary>
	public void SetWeaponRainforceParamComplete(List<CUIWeaponReinforceCompleteWin.ReinforceResult> dataList, IUserWeaponData i_UserWeaponData = null)
	{
        Init();

        if (dataList == null) return;

		foreach(var data in dataList)
		{
			var obj = GetAddParamObjectForType(data.eType);

            bool isPlus = true;

			if(obj != null)
			{
				string text = string.Empty;

				if(data.eType == EWeaponReinforceParamType.FireInterval && i_UserWeaponData != null)
				{
                    var default_val = i_UserWeaponData.GetAppliedPerfParams().StrengthParams.FiringRate(0f);
                    var value = i_UserWeaponData.GetAppliedPerfParams().StrengthParams.FiringRate(data.fValue);

                    // Sign matches the preview: the result minus the default rate counts as a
                    // gain when it is not negative.
                    isPlus = (value-default_val) >= 0f;
                    text = GetParamString(value-default_val);
				}
				else
				{
                    isPlus = data.fValue >= 0f;
					text = GetParamString(data.fValue);
				}

				obj.SetText(text, isPlus);
			}
		}
	}

	/// <summary>
	/// Returns the first row whose type matches. None and unmatched types give null.
	/// </summary>
	public Add_Param_Object GetAddParamObjectForType(EWeaponReinforceParamType in_type)
	{
		if(in_type == EWeaponReinforceParamType.None) return null;

		foreach(var param in Add_Param_Objects){
			if(param.m_Type == in_type)
			{
				return param;
			}
		}
		return null;
	}
    
	/// <summary>
	/// Drops the sign and keeps at most one decimal, so -2.34 shows "2.3" and 3 shows "3".
	/// </summary>
	string GetParamString(float param)
	{
		if(param < 0f) param = System.Math.Abs(param);
		return param.ToString("0.#");
	}

	float GetParam(float param)
	{
		return (float)System.Math.Truncate(param);
	}
}
