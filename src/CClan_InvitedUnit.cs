/*
 * Fills one clan-invitation row and forwards join and refusal clicks, tagged with the clan ID, to
 * the CClan_ClanInvited given under "root". OnApply shows whether the invitation has been answered
 * by pressing or releasing the join toggle and hiding or showing the refusal button.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CClan_InvitedUnit : CMonoBehaviour
{
	public int ClanID
	{
		get;
		protected set;
	}

	public string ClanName
	{
		get { return m_ClanName != null ? m_ClanName.text : string.Empty; }
	}

	[SerializeField]
	private Text m_ClanName;

	[SerializeField]
	private Text m_ClanMembers;

	[SerializeField]
	private Text m_Frequency;

	[SerializeField]
	private Text m_Location;

	[SerializeField]
	private Text m_ClanMotto;

	[SerializeField]
	private Text m_LimitText;

	[SerializeField]
	private Button m_JoinButton;

	[SerializeField]
	private Button m_DefusalButton;

	private CClan_ClanInvited m_Root;

	public void SetUnitData(Hashtable unitData)
	{
		m_Root = (!unitData.ContainsKey("root")) ? null : (unitData["root"] as CClan_ClanInvited);

		// A missing "clan_id" gives 0; a present value must be boxed as an int.
		ClanID = (!unitData.ContainsKey("clan_id")) ? 0 : (int)unitData["clan_id"];

		if (m_ClanName != null)
		{
			m_ClanName.text = unitData["clan_name"].ToString();
		}

		if (m_ClanMembers != null)
		{
			// Member count, frequency and location are packed into this one text, with members
			// shown as current/max: 12 and 30 give 12/30.
			m_ClanMembers.text = "人数：" + unitData["clan_now"].ToString() + "/" + unitData["clan_max"].ToString() +
									"　対戦頻度：" + unitData["frequency"].ToString() +
									"　地域：" + unitData["location"].ToString();
		}

		if (m_ClanMotto != null)
		{
			m_ClanMotto.text = "モットー：" + unitData["clan_motto"].ToString();
		}

		if (m_LimitText != null)
		{
			// The year is padded to four digits here, unlike the other rows' date format.
			m_LimitText.text = string.Format("返答期限　{0:d4}/{1:d2}/{2:d2} {3:d2}:{4:d2}",
				(unitData["limit"] as Hashtable)["y"],
				(unitData["limit"] as Hashtable)["m"],
				(unitData["limit"] as Hashtable)["d"],
				(unitData["limit"] as Hashtable)["h"],
				(unitData["limit"] as Hashtable)["i"]);
		}

		// 返答状況
		if (unitData.ContainsKey("apply"))
		{
			// Any non-zero value counts as answered; with no "apply" key the buttons keep their
			// current state.
			OnApply(((int)unitData["apply"] != 0) ? true : false);
		}
	}

	public void OnJoin()
	{
		if (m_Root)
			m_Root.JoinClan(ClanID);
	}

	public void OnDefusal()
	{
		if (m_Root)
			m_Root.DefusalClan(ClanID);
	}

	public void OnApply(bool apply)
	{
		// OnClick() or OnRelease()
		if (m_JoinButton != null)
		{
			CClan_ButtonToggle toggle = m_JoinButton.gameObject.GetComponent<CClan_ButtonToggle>();
			if (toggle != null)
			{
				if (apply)
				{
					toggle.OnClick();
				}
				else
				{
					toggle.OnRelease();
				}
			}
		}

		if (m_DefusalButton != null)
		{
			// Without a CClan_ButtonToggle on the join button, only the refusal button's
			// visibility changes.
			m_DefusalButton.gameObject.SetActive(!apply);
		}
	}
}
