using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One weapon slot of the weapon select window (CUIHudWeaponSelect): its button, highlight,
/// weapon name and ammo, and the marks for equippable / equipping.
/// </summary>
public class CWeaponSlot : MonoBehaviour
{
	/// <summary>
	/// Colour of the text of a weapon with no ammo left; the window sets it when it wakes.
	/// </summary>
	public static Color s_AmmoEmptyTextColor = Color.red;

	public Button button = null;
	public MultiImageSelect multImgSelect = null;
	public RectTransform rootRT = null;

	[SerializeField] private Text m_WeaponNameText = null;
	[SerializeField] private Text m_AmmoCountText = null;
	[SerializeField] private GameObject m_EquippingMark = null;

	public bool IsEquippable
	{
		set { if (button != null) button.interactable = value; }
	}

	public bool IsEquipping
	{
		set { if (m_EquippingMark != null) m_EquippingMark.SetActive(value); }
	}

	/// <summary>
	/// Shows the weapon's name and its magazine / spare ammo ("12/48"); null empties the slot.
	/// </summary>
	public void SetContents(AWeapon i_Weapon)
	{
		IWeaponDef def = (i_Weapon != null) ? i_Weapon.WeaponDef : null;
		Color textColor = Color.white;
		string ammo = string.Empty;
		IUseAmmoWeapon ammoWeapon = i_Weapon as IUseAmmoWeapon;
		if (ammoWeapon != null) {
			ammo = ammoWeapon.MagazineAmmoCount + "/" + ((ammoWeapon.SpareAmmoCount < 0) ? "---" : ammoWeapon.SpareAmmoCount.ToString());
			if (ammoWeapon.MagazineAmmoCount == 0 && ammoWeapon.SpareAmmoCount == 0) {
				textColor = s_AmmoEmptyTextColor;
			}
		}
		if (m_WeaponNameText != null) {
			m_WeaponNameText.text = (def != null) ? def.Name : string.Empty;
			m_WeaponNameText.color = textColor;
		}
		if (m_AmmoCountText != null) {
			m_AmmoCountText.text = ammo;
			m_AmmoCountText.color = textColor;
		}
	}
}
