/*
 * A list item holding a weapon Id and its label. SetupContent writes m_NameText directly, so that
 * field must be assigned.
 */
using DG;
using UnityEngine;
using UnityEngine.UI;

public class CUIListItem_WeaponCheck : AUIListItem {

	[UnityEngine.SerializeField]
	private Text m_NameText = null;

	private int weaponID;

	public int  WeaponID {
		get{
			return weaponID;
		}
	}

	public void SetupContent(string i_Name, int weaponID) {
		this.weaponID = weaponID;
		this.m_NameText.text = i_Name;
	}

}
