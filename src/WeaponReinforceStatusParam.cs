/*
 * Shows a weapon's current stats in nine rows and marks the rows affected by the reinforce data
 * for its level. SetWeaponStatus writes the values and ranks and sets the layout for the weapon
 * type. ActiveForce reads that level's reinforce data and turns on markers for its four entries.
 * SetWeaponStatus must run before ActiveForce, which uses the weapon data stored there.
 * InitActiveForce hides all markers and runs at Start. Rows 0-3 are numbers, and rows 4-8 are
 * ranks from the resource database.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponReinforceStatusParam : MonoBehaviour
{
	[System.Serializable]
	public class ReinForceColum
	{
		[SerializeField]
		public Text m_Text;

		[SerializeField]
		public GameObject m_UpView;
	}

	[SerializeField]
	GameObject effectAreaLabel;

	[SerializeField]
	GameObject lastStrip;

	[SerializeField]
	VerticalLayoutGroup stripLayout;

	IUserWeaponData weaponData;
	EWeaponType weaponType;

	[SerializeField]
	List<ReinForceColum> ColumList = new List<ReinForceColum>();

	public  void SetWeaponStatus(IUserWeaponData inUserWeaponData)
	{
		weaponData = inUserWeaponData;
		weaponType = weaponData.Def.WeaponType;
		IWeaponStrengthParams weaponStrengthParams = weaponData.Def.GetPerfParams(weaponData.Level).StrengthParams;
		//damageToHumans
		int damageToHumans = (weaponStrengthParams.DamageToHuman + weaponData.ReinforceDamageToHuman).Round(0.5f);
		string damageToHumanString = damageToHumans.ToString();
		//damageToObjects
		int damageToObjects = (weaponStrengthParams.DamageToMaterial + weaponData.ReinforceDamageToMaterial).Round(0.5f);
		string damageToObjString = damageToObjects.ToString();
		// Shotgun damage reads as the damage, "×" and the pellet count.
		if(weaponType == EWeaponType.Shotgun )
		{
			damageToHumanString = damageToHumans + "×" + weaponStrengthParams.PelletCount;
			damageToObjString = damageToObjects + "×" + weaponStrengthParams.PelletCount;
		}
		ColumList[0].m_Text.text = damageToHumanString;
		ColumList[1].m_Text.text = damageToObjString;
		ColumList[2].m_Text.text = (weaponStrengthParams.MaxMagazineAmmoCount + weaponData.ReinforceMaxMagazineAmmoCount).ToString();
		ColumList[3].m_Text.text = (weaponStrengthParams.MaxSpareAmmoCount + weaponData.ReinforceMaxSpareAmmoCount).ToString();

		string accuracy = CResourceManager.Instance.DB.GetParamRank(EParamTypeForRank.BallisticArea, weaponStrengthParams.MaxReticleArea + weaponData.ReinforceMaxBalisticAngle);
		ColumList[5].m_Text.text = accuracy;
		string recoil = CResourceManager.Instance.DB.GetParamRank(EParamTypeForRank.MuzzleBlur, weaponStrengthParams.MaxMuzzleBur + weaponData.ReinforceMuzzleBlur);
		ColumList[4].m_Text.text = recoil;
		string firingSpeed = CResourceManager.Instance.DB.GetParamRank(EParamTypeForRank.FireInterval, weaponStrengthParams.FireInterval + weaponData.ReinforceFireInterval);
		ColumList[7].m_Text.text = firingSpeed;
		string firingRange;
		// Launchers use row 6 for range and show row 8 for effect area, with 35 spacing and no
		// bottom padding. Other weapons show the effect-area rank in row 6, hide row 8 and its
		// marker's parent, and use 45 spacing and padding.
		if (weaponType == EWeaponType.GrenadeLauncher || weaponType == EWeaponType.RocketLauncher)
		{
			firingRange = CResourceManager.Instance.DB.GetParamRank(EParamTypeForRank.MaxRange, weaponStrengthParams.MaxRange + weaponData.ReinforceMaxRange);
			string effectArea = CResourceManager.Instance.DB.GetParamRank(EParamTypeForRank.DamageAreaMaxRange, weaponStrengthParams.DamageAreaMaxRange + weaponData.ReinforceDamageAreaMaxRange);
			ColumList[8].m_Text.text = effectArea;
			ColumList[8].m_Text.gameObject.SetActive(true);
			effectAreaLabel.SetActive(true);
			ColumList[8].m_UpView.transform.parent.gameObject.SetActive(true);
			lastStrip.SetActive(true);
			stripLayout.spacing = 35;
			stripLayout.padding.bottom = 0;
		}
		else
		{
			firingRange = CResourceManager.Instance.DB.GetParamRank(EParamTypeForRank.DamageAreaMaxRange, weaponStrengthParams.DamageAreaMaxRange + weaponData.ReinforceDamageAreaMaxRange);
			ColumList[8].m_Text.gameObject.SetActive(false);
			effectAreaLabel.SetActive(false);
			ColumList[8].m_UpView.transform.parent.gameObject.SetActive(false);
			lastStrip.SetActive(false);
			stripLayout.spacing = 45;
			stripLayout.padding.bottom = 45;
		}
		ColumList[6].m_Text.text = firingRange;
	}

	public void ActiveForce()
	{
		// This is null when the level has no reinforce data; in that case every marker is hidden
		// and nothing else changes.
		var MasterData = weaponData.Def.GetLevelReinforceData(weaponData.Level);

		var DataList = new List<CWeaponReinforceParamData>();

		//本当は存在チェックのため、スマートじゃないけど是としておく
		if(MasterData == null)
		{
			ColumList.ForEach(data => { data.m_UpView.SetActive(false); });
			return;
		}

		DataList.Add(MasterData.Data0);
		DataList.Add(MasterData.Data1);
		DataList.Add(MasterData.Data2);
		DataList.Add(MasterData.Data3);

		// Markers are only turned on here, so markers lit by an earlier call stay on until
		// InitActiveForce or the null case hides them.
		foreach(var baseData in DataList)
		{
			switch (baseData.Type)
			{
				//威力（人）
				case EWeaponReinforceParamType.DamageToHuman:
					ColumList[0].m_UpView.SetActive(true);
					break;
				//威力（物）
				case EWeaponReinforceParamType.DamageToMaterial:
					ColumList[1].m_UpView.SetActive(true);
					break;
				//装弾数
				case EWeaponReinforceParamType.MaxMagazineAmmoCount:
					ColumList[2].m_UpView.SetActive(true);
					break;
				//予備弾数
				case EWeaponReinforceParamType.MaxSpareAmmoCount:
					ColumList[3].m_UpView.SetActive(true);
					break;
				//反動
				case EWeaponReinforceParamType.MuzzleBlur:
					ColumList[4].m_UpView.SetActive(true);
					break;
				//命中精度
				case EWeaponReinforceParamType.MaxBalisticAngle:
				case EWeaponReinforceParamType.MinBalisticAngle:
					ColumList[5].m_UpView.SetActive(true);
					break;
				//射程
				case EWeaponReinforceParamType.MaxRange:
					if(weaponType == EWeaponType.GrenadeLauncher || weaponType == EWeaponType.RocketLauncher)
					{
						ColumList[6].m_UpView.SetActive(true);
					}

					break;
				//連射性能
				case EWeaponReinforceParamType.FireInterval:
					ColumList[7].m_UpView.SetActive(true);

					break;
				//攻撃有効範囲
				case EWeaponReinforceParamType.DamageAreaMaxRange:
					if(weaponType == EWeaponType.GrenadeLauncher || weaponType == EWeaponType.RocketLauncher)
					{
						ColumList[8].m_UpView.SetActive(true);
					}
					else
					{
						ColumList[6].m_UpView.SetActive(true);
					}
					break;
			}
		}
	}

	private void Start()
	{
		InitActiveForce();
	}

	public void InitActiveForce()
	{
		ColumList.ForEach(data => { data.m_UpView.SetActive(false); });
	}


}
