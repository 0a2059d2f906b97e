/*
 * Fills one row of a join-request list from a Hashtable. It forwards the row's permit and refusal
 * button clicks, tagged with the row's player ID, to the CClan_Confirm supplied under the "root"
 * key.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CClan_ConfirmUnit : CMonoBehaviour
{
	public long PlayerID
	{
		get;
		protected set;
	}

	public string PlayerName
	{
		get { return m_PlayerName != null ? m_PlayerName.text : string.Empty; }
	}

	[SerializeField]
	private Text m_DateTime;

	[SerializeField]
	private Text m_PlayerName;

	[SerializeField]
	private Text m_Level;

	private CClan_Confirm m_ConfirmRoot;

	public void SetUnitData(Hashtable unitData)
	{
		m_ConfirmRoot = (!unitData.ContainsKey("root")) ? null : (unitData["root"] as CClan_Confirm);

		// Unboxing needs the "playerid" value stored as a long; a missing key or an int value
		// makes this cast throw.
		PlayerID = (long)unitData["playerid"];

		if (m_DateTime != null)
		{
			// Every date part except the year is zero-padded to two digits, so month 3 and minute
			// 7 render as 03 and 07.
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
	}

	public void OnPermitButton()
	{
		// When no "root" entry was given, the reference is null and the click does nothing.
		if (m_ConfirmRoot)
			m_ConfirmRoot.OnPermit(PlayerID);
	}

	public void OnRefusalButton()
	{
		if (m_ConfirmRoot)
			m_ConfirmRoot.OnRefusal(PlayerID);
	}
}
