/*
 * Fills a result dialog that compares a weapon's stats before and after reinforcement.
 * SetResultParam takes the base strength params at the new level and lets SetAfterParam write the
 * new values and ranks into fields and row labels. SetParamDiff then compares the old values
 * against those fields, and ViewCheck turns each comparison into a plus or minus marker or clears
 * the row's change text. Rows 0-3 are numeric values with numeric differences, while rows 4-8 are
 * letter ranks where only a change of rank is marked. Row 6 shows firing range for rocket and
 * grenade launchers and the effect area for other weapons, in which case row 8 is hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponReinforceResultWindow : CUICmnMessageWin
{
	[System.Serializable]
	public class Add_Param_ResultObject
	{
		public Text m_Value;

		public Text m_ResultValue;

		public GameObject m_PlusObj;

		public GameObject m_DecObj;
	}

	[SerializeField]
	GameObject effectAreaLabel;

	[SerializeField]
	GameObject lastStrip;

	[SerializeField]
	VerticalLayoutGroup stripLayout;
	
	//威力（人）
	int damageToHumans;
	//威力（物）
	int damageToObjects;
	//装弾数
	int clipSize;
	//弾数
	int ammunition;
	
	//反動
	string recoilRank;
	
	//命中精度
	string accuracyRank;
	
	//射程
	string firingRangeRank;
	
	//攻撃有効範囲
	string effectAreaRank;
	
	//連射性能
	string rateOfFireRank;

	[SerializeField]
	CUIRaritySetter Rarity;

	[SerializeField]
	Text WeaponName;
	
	EWeaponType weaponType;

	private IWeaponStrengthParams weaponStrengthParams;

	[SerializeField]
	private List<Add_Param_ResultObject> m_ParamObjList = new List<Add_Param_ResultObject>();

	private List<int> DiffCheckList = new List<int>();

	public void SetResultParam(CUserWeaponData beforeParam, CUserWeaponData resultParam)
	{
		weaponType = resultParam.Def.WeaponType;
		// Both the before and after values are built on these base params from the result level;
		// only the reinforcement bonuses of the two weapon data objects differ.
		weaponStrengthParams = resultParam.Def.GetPerfParams(resultParam.Level).StrengthParams;
		// パラメータ取得
		SetAfterParam(resultParam);
		// This must follow SetAfterParam, since it reads the damage values and rank strings that
		// method stores.
		SetParamDiff(beforeParam,resultParam);
		//強化量が0なら数値を消すだけにする

		ViewCheck();

	}
	private void SetParamDiff(CUserWeaponData beforeParam, CUserWeaponData resultParam)
	{
		// Entries are added in row order so that DiffCheckList[i] matches m_ParamObjList[i]. The
		// fire-interval flag for row 7 is computed early but added after row 6's flag.
		DiffCheckList.Clear();
		// The difference is the new Round(0.5f) damage minus the Round(0.5f) of the base damage
		// plus the old bonus.
		int diff = damageToHumans - (weaponStrengthParams.DamageToHuman + beforeParam.ReinforceDamageToHuman).Round(0.5f);
		m_ParamObjList[0].m_ResultValue.text = diff.ToString();
		DiffCheckList.Add(SetViewFlag(diff));
		diff = damageToObjects - (weaponStrengthParams.DamageToMaterial + beforeParam.ReinforceDamageToMaterial).Round(0.5f);
		m_ParamObjList[1].m_ResultValue.text = diff.ToString();
		DiffCheckList.Add(SetViewFlag(diff));
		diff = resultParam.ReinforceMaxMagazineAmmoCount - beforeParam.ReinforceMaxMagazineAmmoCount;
		m_ParamObjList[2].m_ResultValue.text = diff.ToString();
		DiffCheckList.Add(SetViewFlag(diff));
		diff = resultParam.ReinforceMaxSpareAmmoCount - beforeParam.ReinforceMaxSpareAmmoCount;
		m_ParamObjList[3].m_ResultValue.text = diff.ToString();
		DiffCheckList.Add(SetViewFlag(diff));
		float floatDiff = weaponStrengthParams.MaxMuzzleBur + beforeParam.ReinforceMuzzleBlur;
		// Here rankDiff holds the rank before reinforcement, which is compared with the new rank
		// stored by SetAfterParam.
		string rankDiff = CResourceManager.Instance.DB.GetParamRank(EParamTypeForRank.MuzzleBlur, floatDiff);
		m_ParamObjList[4].m_ResultValue.text = string.Empty;
		int viewFlag = SetRankChangeViewFlag(4, rankDiff, recoilRank);
		DiffCheckList.Add(viewFlag);
		floatDiff = weaponStrengthParams.MaxReticleArea + beforeParam.ReinforceMaxBalisticAngle;
		rankDiff = CResourceManager.Instance.DB.GetParamRank(EParamTypeForRank.BallisticArea, floatDiff);
		m_ParamObjList[5].m_ResultValue.text = string.Empty;
		viewFlag = SetRankChangeViewFlag(5, rankDiff, accuracyRank);
		DiffCheckList.Add(viewFlag);
		floatDiff = weaponStrengthParams.FireInterval + beforeParam.ReinforceFireInterval;
		rankDiff = CResourceManager.Instance.DB.GetParamRank(EParamTypeForRank.FireInterval, floatDiff);
		m_ParamObjList[7].m_ResultValue.text = string.Empty;
		int tempflag = SetRankChangeViewFlag(7, rankDiff, rateOfFireRank);
		// Launchers add rank flags for range in row 6, fire interval in row 7 and effect area in
		// row 8, and show row 8's change area.
		if(weaponType == EWeaponType.RocketLauncher || weaponType == EWeaponType.GrenadeLauncher)
		{
			floatDiff = weaponStrengthParams.MaxRange + beforeParam.ReinforceMaxRange;
			rankDiff = CResourceManager.Instance.DB.GetParamRank(EParamTypeForRank.MaxRange, floatDiff);
			m_ParamObjList[6].m_ResultValue.text = string.Empty;

			viewFlag = SetRankChangeViewFlag(6, rankDiff, firingRangeRank);
			DiffCheckList.Add(viewFlag);
			DiffCheckList.Add(tempflag);

			floatDiff = weaponStrengthParams.DamageAreaMaxRange + beforeParam.ReinforceDamageAreaMaxRange;
			rankDiff = CResourceManager.Instance.DB.GetParamRank(EParamTypeForRank.DamageAreaMaxRange, floatDiff);
			m_ParamObjList[8].m_ResultValue.text = string.Empty;

			viewFlag = SetRankChangeViewFlag(8, rankDiff, effectAreaRank);
			DiffCheckList.Add(viewFlag);

			m_ParamObjList[8].m_ResultValue.transform.parent.gameObject.SetActive(true);
		}
		else
		{
			floatDiff = weaponStrengthParams.DamageAreaMaxRange + beforeParam.ReinforceDamageAreaMaxRange;
			rankDiff = CResourceManager.Instance.DB.GetParamRank(EParamTypeForRank.DamageAreaMaxRange, floatDiff);
			m_ParamObjList[6].m_ResultValue.text = string.Empty;

			viewFlag = SetRankChangeViewFlag(6, rankDiff, firingRangeRank);
			DiffCheckList.Add(viewFlag);
			DiffCheckList.Add(tempflag);

			m_ParamObjList[8].m_ResultValue.transform.parent.gameObject.SetActive(false);
			// Row 8 is hidden for these weapons. The 0 flag keeps the list nine entries long and
			// makes ViewCheck clear that row.
			DiffCheckList.Add(0);
		}
	}


	private enum NumCheck
	{
		NONE,
		PLUS,
		MINUS
	}

	/// <summary>
	/// Returns a NumCheck value. A |diff| under float.Epsilon gives NONE, a positive diff gives
	/// PLUS and a negative one gives MINUS. With isProportional false, a negative diff gives PLUS
	/// and a positive one gives NONE. For example, diff 3 gives PLUS and -2 gives MINUS.
	/// </summary>
	static private int SetViewFlag(float diff, bool isProportional = true)
	{
		var viewMode = (int)NumCheck.NONE;

		if (System.Math.Abs(diff) < float.Epsilon)
		{
			viewMode = (int)NumCheck.NONE;
		}
		else if (diff > 0)
		{
			viewMode = isProportional ? (int)NumCheck.PLUS : (int)NumCheck.NONE;
		}
		else
		{
			viewMode = isProportional ? (int)NumCheck.MINUS : (int)NumCheck.PLUS;
		}

		return viewMode;
	}

	private int SetRankChangeViewFlag(int paramIndex, string rankBefore, string rankAfter)
	{
		// Any change of rank, up or down, is shown as PLUS; identical strings give NONE.
		var viewMode = rankBefore.Equals(rankAfter) ? (int)NumCheck.NONE : (int)NumCheck.PLUS;

		return viewMode;
	}

	void SetAfterParam(CUserWeaponData resultParam)
	{
		WeaponName.text = resultParam.Def.Name + "+" + resultParam.Level;
		Rarity.SetRarity((int)resultParam.Def.Rarety);
		damageToHumans = (weaponStrengthParams.DamageToHuman + resultParam.ReinforceDamageToHuman).Round(0.5f);
		string dmgToHumanString = damageToHumans.ToString();
		damageToObjects = (weaponStrengthParams.DamageToMaterial + resultParam.ReinforceDamageToMaterial).Round(0.5f);
		string dmgToObjString = damageToObjects.ToString();
		if (weaponType == EWeaponType.Shotgun)
		{
			// Shotgun damage is shown as the damage, "×" and the pellet count, such as 12×8.
			dmgToHumanString = damageToHumans + "×" + resultParam.Def.GetPerfParams(resultParam.Level).StrengthParams.PelletCount;
			dmgToObjString = damageToObjects + "×" + resultParam.Def.GetPerfParams(resultParam.Level).StrengthParams.PelletCount;
		}
		m_ParamObjList[0].m_Value.text = dmgToHumanString;
		m_ParamObjList[1].m_Value.text = dmgToObjString;
		
		clipSize = weaponStrengthParams.MaxMagazineAmmoCount + resultParam.ReinforceMaxMagazineAmmoCount;
		m_ParamObjList[2].m_Value.text = clipSize.ToString();
		
		ammunition = weaponStrengthParams.MaxSpareAmmoCount + resultParam.ReinforceMaxSpareAmmoCount;
		m_ParamObjList[3].m_Value.text = ammunition.ToString();
		
		float recoil = weaponStrengthParams.MaxMuzzleBur + resultParam.ReinforceMuzzleBlur;
		recoilRank = CResourceManager.Instance.DB.GetParamRank(EParamTypeForRank.MuzzleBlur, recoil);
		m_ParamObjList[4].m_Value.text = recoilRank;
		
		float accuracy = weaponStrengthParams.MaxReticleArea + resultParam.ReinforceMaxBalisticAngle;
		accuracyRank = CResourceManager.Instance.DB.GetParamRank(EParamTypeForRank.BallisticArea, accuracy);
		m_ParamObjList[5].m_Value.text = accuracyRank;
		
		if (weaponType == EWeaponType.RocketLauncher || weaponType == EWeaponType.GrenadeLauncher)
		{
			float firingRange = weaponStrengthParams.MaxRange + resultParam.ReinforceMaxRange;
			firingRangeRank = CResourceManager.Instance.DB.GetParamRank(EParamTypeForRank.MaxRange, firingRange);

			float effectArea = weaponStrengthParams.DamageAreaMaxRange + resultParam.ReinforceDamageAreaMaxRange;
			effectAreaRank = CResourceManager.Instance.DB.GetParamRank(EParamTypeForRank.DamageAreaMaxRange, effectArea);
			m_ParamObjList[8].m_Value.text = effectAreaRank;
			effectAreaLabel.SetActive(true);
			m_ParamObjList[8].m_Value.gameObject.SetActive(true);
			lastStrip.SetActive(true);
			// Launchers show the extra effect-area strip with no bottom padding. Other weapons
			// hide that strip and use 35 bottom padding instead.
			stripLayout.padding.bottom = 0;
		}
		else
		{
			// For other weapons, row 6 shows the effect-area rank, matching the rank SetParamDiff
			// compares in that row.
			float firingRange = weaponStrengthParams.DamageAreaMaxRange + resultParam.ReinforceDamageAreaMaxRange;
			firingRangeRank = CResourceManager.Instance.DB.GetParamRank(EParamTypeForRank.DamageAreaMaxRange, firingRange);
			effectAreaLabel.SetActive(false);
			m_ParamObjList[8].m_Value.gameObject.SetActive(false);
			lastStrip.SetActive(false);
			stripLayout.padding.bottom = 35;
		}
		m_ParamObjList[6].m_Value.text = firingRangeRank;
		
		float firingSpeed = weaponStrengthParams.FireInterval + resultParam.ReinforceFireInterval;
		rateOfFireRank = CResourceManager.Instance.DB.GetParamRank(EParamTypeForRank.FireInterval, firingSpeed);
		m_ParamObjList[7].m_Value.text = rateOfFireRank;
	}

	private void ViewCheck()
	{
		// Walks the rows in m_ParamObjList, so that list must hold no more than the nine flags
		// SetParamDiff adds.
		for (int i = 0; i < m_ParamObjList.Count; i++)
		{
			if (DiffCheckList[i] != 0)
			{
				// A nonzero flag shows exactly one marker: plus for PLUS, minus otherwise.
				var tempBool = DiffCheckList[i] == (int)NumCheck.PLUS ? true : false ;
				m_ParamObjList[i].m_PlusObj.SetActive(tempBool);
				m_ParamObjList[i].m_DecObj.SetActive(!tempBool);
			}
			else
			{
				var temp = m_ParamObjList[i].m_ResultValue;
				if(temp != null)
				{
					temp.text = string.Empty;
				}
				m_ParamObjList[i].m_PlusObj.SetActive(false);
				m_ParamObjList[i].m_DecObj.SetActive(false);
			}
		}
	}


}
