/*
 * Fills one greeting-history row from the Hashtable built by CClan_Greet, writing each text field
 * only when it is assigned.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CClan_GreetUnit : CMonoBehaviour
{
	[SerializeField]
	private Text m_DateTime;

	[SerializeField]
	private Text m_PlayerName;

	[SerializeField]
	private Text m_Level;

	[SerializeField]
	private Text m_Weapon;

	public void SetUnitData(Hashtable unitData)
	{
		if (m_DateTime != null)
		{
			m_DateTime.text = string.Format("{0:d}/{1:d2}/{2:d2} {3:d2}:{4:d2}",
				(unitData["datetime"] as Hashtable)["y"],
				(unitData["datetime"] as Hashtable)["m"],
				(unitData["datetime"] as Hashtable)["d"],
				(unitData["datetime"] as Hashtable)["h"],
				(unitData["datetime"] as Hashtable)["i"]);
		}

		if (m_PlayerName != null)
		{
			m_PlayerName.text = unitData["name"].ToString();
		}

		if (m_Level != null)
		{
			m_Level.text = "LV " + unitData["level"].ToString();
		}

		if (m_Weapon != null)
		{
			// The weapon entry is an empty string rather than null when the weapon was not found,
			// so this ToString does not throw in that case.
			m_Weapon.text = unitData["weapon"].ToString();
		}
	}
}
