/*
 * Weapon panel that always sets the name text but keeps the previous icon when given a null
 * sprite; the rarity value goes straight to CUIRaritySetter.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponPanelController : MonoBehaviour
{
	[SerializeField]
	private Image weaponIcon;

	[SerializeField]
	private Text weaponName;

	[SerializeField]
	private CUIRaritySetter rarity;

	public void setWeaponDetails(Sprite icon, string weaponName)
	{
		this.weaponName.text = weaponName;
		if (icon == null)
			return;
		weaponIcon.sprite = icon;
	}

	public void setRarity(int num)
	{
		rarity.SetRarity (num);
	}
}
