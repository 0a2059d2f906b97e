/*
 * Shows one weapon stat, chosen per instance by statusType, as a current value, an optional after
 * value and a signed difference with an up or down icon. SetCurrentParam and SetAfterParam format
 * the stat from a weapon definition at a given level through GetValueString. SetDiffValue compares
 * the applied parameters of two user weapons and passes the numeric difference to
 * setDiffValueStatus, which picks the text, color and icon. Accuracy, Recoil and WeaponPerformance
 * yield empty text, and neither they nor Durability show a difference.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponStatusCompareDiff : MonoBehaviour 
{
	/// <summary>
	/// Selects which stat this instance displays; every switch below branches on it.
	/// </summary>
	enum WeaponStatusType
	{
		AntiHuman,
		AntiMaterial,
		Weight,
		AmmoMagazineCount,
		AmmoSpareCount,
		Accuracy,
		Recoil,
		Range,
		RapidFire,
		Durability,

		WeaponPerformance,
	}
	[SerializeField]WeaponStatusType statusType;
	[SerializeField] Text CurrentParam;
	float currentParam;
	[SerializeField] Text AfterParam;
	float afterParam;
	[SerializeField] Text DiffValue;
	[SerializeField] GameObject UpIcon;
	[SerializeField] GameObject DownIcon;
	[SerializeField] Color UpColor;
	[SerializeField] Color DownColor;

	public void SetCurrentParam( IWeaponDef inDef, int inLevel = 0)
	{
		CurrentParam.text = GetValueString( inDef, inLevel);
	}

	/// <summary>
	/// Hides the after value together with the difference and both icons, for when there is nothing
	/// to compare against.
	/// </summary>
	public void HideAfterParam()
	{
		AfterParam.gameObject.SetActive (false);
		DiffValue.gameObject.SetActive (false);
		UpIcon.SetActive (false);
		DownIcon.SetActive (false);
	}

	public void SetAfterParam( IWeaponDef inDef, int inLevel = 0)
	{
		// A null definition hides the after column instead of formatting it.
		if( inDef != null) {
			AfterParam.gameObject.SetActive (true);
			AfterParam.text = GetValueString (inDef, inLevel);
		} else {
			HideAfterParam ();
		}
	}
	string GetValueString( IWeaponDef inDef, int inLevel = 0)
	{
		switch (statusType) {
		case WeaponStatusType.AntiHuman:
			IWeaponPerfParams params1 = inDef.GetPerfParams(inLevel);
			// The "0" format rounds to a whole number, so 42.6 prints as "43".
			return params1.StrengthParams.DamageToHuman.ToString("0");
		case WeaponStatusType.AntiMaterial:
			IWeaponPerfParams params2 = inDef.GetPerfParams(inLevel);
			return params2.StrengthParams.DamageToMaterial.ToString("0");
		case WeaponStatusType.Weight:
				// weightはレベルで変わらない
			IWeaponDef weaponDef = CResourceManager.Instance.DB.GetWeaponDef (inDef.Id);
			if (weaponDef == null)
				return string.Empty;
			return weaponDef.Weight.ToString("0");
		case WeaponStatusType.AmmoMagazineCount:
			IWeaponPerfParams params3 = inDef.GetPerfParams(inLevel);
			// Ammo counts are integers and are printed as they are, without a format string.
			return params3.StrengthParams.MaxMagazineAmmoCount.ToString();
		case WeaponStatusType.AmmoSpareCount:
			IWeaponPerfParams params4 = inDef.GetPerfParams(inLevel);
			return params4.StrengthParams.MaxSpareAmmoCount.ToString();
		case WeaponStatusType.Accuracy:
			return string.Empty;
		case WeaponStatusType.Recoil:
			return string.Empty;
		case WeaponStatusType.Range:
			IWeaponPerfParams params7 = inDef.GetPerfParams(inLevel);
			return params7.StrengthParams.MaxRange.ToString("0");
		case WeaponStatusType.RapidFire:
			IWeaponPerfParams params8 = inDef.GetPerfParams(inLevel);
			// The firing rate is read with argument 0, the same argument SetDiffValue uses, so the
			// shown value and the difference are computed alike.
			return params8.StrengthParams.FiringRate(0.0f).ToString("0");
		case WeaponStatusType.Durability:
				float rate = inDef.GetPerfParams (inLevel).Durability;
				// A negative durability is displayed as full, 100.
				if (rate < 0)
					rate = 100;
				// Durability is a 0–100 value turned into a fraction for the one-decimal percent
				// format; 75 becomes 0.75 and prints as 75.0%, with the symbol placed according to
				// the current culture.
				return (rate/100).ToString("P1");
		case WeaponStatusType.WeaponPerformance:
			return string.Empty;
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Computes after minus current for the selected stat from each weapon's applied parameters. A
	/// null currentParam counts as 0, so the difference equals the full after value; a new weapon
	/// with range 30 shows +30. afterParam is read directly in every branch that computes a
	/// difference.
	/// </summary>
	public void SetDiffValue( IUserWeaponData currentParam, IUserWeaponData afterParam)
	{
		switch (statusType) {
		case WeaponStatusType.AntiHuman:
			float hpDamageHuman_before = currentParam == null ? 0 : currentParam.GetAppliedPerfParams(false).StrengthParams.DamageToHuman;
			float hpDamageHuman_after = afterParam.GetAppliedPerfParams(false).StrengthParams.DamageToHuman;
			float hpDamageHumanDiff = hpDamageHuman_after - hpDamageHuman_before;
			setDiffValueStatus( hpDamageHumanDiff);
			break;
		case WeaponStatusType.AntiMaterial:
			float hpDamageMaterion_before = currentParam == null ? 0 : currentParam.GetAppliedPerfParams(false).StrengthParams.DamageToMaterial;
			float hpDamageMaterion_after = afterParam.GetAppliedPerfParams(false).StrengthParams.DamageToMaterial;
			float hpDamageMaterionDiff = hpDamageMaterion_after - hpDamageMaterion_before;
			setDiffValueStatus( hpDamageMaterionDiff);
			break;
		case WeaponStatusType.Weight:
				int weight_before = 0;
				if (currentParam != null) {
				IWeaponDef current = CResourceManager.Instance.DB.GetWeaponDef (currentParam.WeaponId);
					// A current weapon whose definition is missing also counts as weight 0.
					weight_before = (current == null ? 0 : current.Weight) ;
				}
			IWeaponDef after = CResourceManager.Instance.DB.GetWeaponDef (afterParam.WeaponId);
			int weight_after = after.Weight;
			int  weightDiff = weight_after - weight_before;
			setDiffValueStatus( weightDiff);
			break;
		case WeaponStatusType.AmmoMagazineCount:
			float magazineAmmo_before = currentParam == null ? 0 : currentParam.GetAppliedPerfParams(false).StrengthParams.MaxMagazineAmmoCount;
			int magazineAmmo_after = afterParam.GetAppliedPerfParams(false).StrengthParams.MaxMagazineAmmoCount;
			// The int after-count is widened to float so it can be subtracted from the float
			// before-value.
			float magazineAmmoDiff = magazineAmmo_after - magazineAmmo_before;
			setDiffValueStatus( magazineAmmoDiff);
			break;
		case WeaponStatusType.AmmoSpareCount:
			float spareAmmo_before = currentParam == null ? 0 : currentParam.GetAppliedPerfParams(false).StrengthParams.MaxSpareAmmoCount;
			int spareAmmo_after = afterParam.GetAppliedPerfParams(false).StrengthParams.MaxSpareAmmoCount;
			float spareAmmoDiff = spareAmmo_after - spareAmmo_before;
			setDiffValueStatus( spareAmmoDiff);
			break;
		// Stats without a comparison hide the difference text and both icons.
		case WeaponStatusType.Accuracy:
			DiffValue.gameObject.SetActive (false);
			UpIcon.SetActive (false);
			DownIcon.SetActive (false);
			break;
		case WeaponStatusType.Recoil:
			DiffValue.gameObject.SetActive (false);
			UpIcon.SetActive (false);
			DownIcon.SetActive (false);
			break;
		case WeaponStatusType.Range:
			float maxRange_before = currentParam == null ? 0 : currentParam.GetAppliedPerfParams(false).StrengthParams.MaxRange;
			float maxRange_after = afterParam.GetAppliedPerfParams(false).StrengthParams.MaxRange;
			float maxRangeDiff = maxRange_after - maxRange_before;
			setDiffValueStatus( maxRangeDiff);
			break;
		case WeaponStatusType.RapidFire:
			float rapidfire_before = currentParam == null ? 0 : currentParam.GetAppliedPerfParams(false).StrengthParams.FiringRate(0.0f);
			float rapidfire_after = afterParam.GetAppliedPerfParams(false).StrengthParams.FiringRate(0.0f);
			float diff = rapidfire_after - rapidfire_before;
			setDiffValueStatus( diff);
			break;
		case WeaponStatusType.Durability:
			DiffValue.gameObject.SetActive (false);
			UpIcon.SetActive (false);
			DownIcon.SetActive (false);
			break;
		case WeaponStatusType.WeaponPerformance:
			DiffValue.gameObject.SetActive (false);
			UpIcon.SetActive (false);
			DownIcon.SetActive (false);
			break;
		default:
			DiffValue.gameObject.SetActive (false);
			UpIcon.SetActive (false);
			DownIcon.SetActive (false);
			break;
		}
	}

	/// <summary>
	/// Positive differences get a leading plus, the up color and the up icon. Negative ones rely on
	/// the minus sign ToString adds and get the down color and icon. Exactly zero hides all three.
	/// Rounding happens only in the text, so 12.6 shows "+13" and -3.2 shows "-3".
	/// </summary>
	void setDiffValueStatus( float diff)
	{
		if( diff > 0) {
			DiffValue.gameObject.SetActive (true);
			DiffValue.text = "+" + diff.ToString("0");
			DiffValue.color = UpColor;
			UpIcon.SetActive (true);
			DownIcon.SetActive (false);
		} else if (diff < 0) {
			DiffValue.gameObject.SetActive (true);
			DiffValue.text = diff.ToString("0");
			DiffValue.color = DownColor;
			UpIcon.SetActive (false);
			DownIcon.SetActive (true);
		} else {
			DiffValue.gameObject.SetActive (false);
			UpIcon.SetActive (false);
			DownIcon.SetActive (false);
		}
	}
}
