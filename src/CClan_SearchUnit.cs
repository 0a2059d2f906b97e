/*
 * One row of the clan search list. SetUnitData copies a result Hashtable into Text labels, cached
 * properties and emblem sprites. OnJoin passes the row's ClanId to the CClan_SearchList that
 * created it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CClan_SearchUnit : CMonoBehaviour
{
	[SerializeField]
	private Text clanName;

	[SerializeField]
	private Text requirement;

	[SerializeField]
	private Text clanMemberNum;

	[SerializeField]
	private Text clanPoint;

	[SerializeField]
	private Image BgEmblem;

	[SerializeField]
	private Image Emblem;

	private CClan_SearchList m_Root;

	public string ClanFrequency
	{
		get;
		private set;
	}

	public string ClanLocation
	{
		get;
		private set;
	}

	public string ClanMotto
	{
		get;
		private set;
	}

	public string Requirement
	{
		get;
		private set;
	}

	public string MainEmblemIconPass
	{
		get;
		private set;
	}

	public string BgEmblemIconPass
	{
		get;
		private set;
	}

	public bool AlreadyApply
	{
		get;
		private set;
	}

	public int ClanId
	{
		get;
		protected set;
	}

	/// <summary>
	/// Read back from the label, so it is empty when no Text is assigned.
	/// </summary>
	public string ClanName
	{
		get
		{
			return (!this.clanName) ? string.Empty : this.clanName.text;
		}
	}

	public void SetUnitData(Hashtable unitData)
	{
		// "root" is set by CClan_SearchList.CreateResultUnit; without it m_Root is null.
		this.m_Root = ((!unitData.ContainsKey("root")) ? null : (unitData["root"] as CClan_SearchList));
		this.ClanId = ((!unitData.ContainsKey("clan_id")) ? 0 : ((int)unitData["clan_id"]));
		if (this.clanName)
		{
			this.clanName.text = unitData["name"].ToString();
		}
		if (this.requirement)
		{
			this.requirement.text = unitData["requirement"].ToString();
			// Requirement is cached only when the requirement label exists.
			this.Requirement = unitData["requirement"].ToString();
		}
		// Motto, frequency and location are assigned only when IsNull reports them empty. Name and
		// requirement are rewritten on every call.
		if (this.ClanMotto.IsNull<string>())
		{
			this.ClanMotto = unitData["motto"].ToString();
		}
		if (this.clanMemberNum)
		{
			// Placeholder 0 takes member_max and placeholder 1 takes member_now. For example, max
			// 30 and now 12 give "メンバー:30/12".
			this.clanMemberNum.text = string.Format("メンバー:{0}/{1}", unitData["member_max"].ToString(), unitData["member_now"].ToString());
		}
		if (this.ClanFrequency.IsNull<string>())
		{
			this.ClanFrequency = unitData["frequency"].ToString();
		}
		if (this.ClanLocation.IsNull<string>())
		{
			this.ClanLocation = unitData["location"].ToString();
		}
		// These casts unbox, so "apply" and "clan_id" must hold boxed ints. An apply value of 1
		// marks the clan as already applied to.
		this.AlreadyApply = ((int)unitData["apply"] == 1);
		this.clanPoint.text = unitData["clan_point"].ToString();
		this.MainEmblemIconPass = unitData["main_emblem_path"].ToString();
		// An empty path only logs and leaves the current sprite in place.
		if (string.IsNullOrEmpty(this.MainEmblemIconPass))
		{
			Debug.Log("文字列に入っていませんMAIN");
		}
		else
		{
			this.Emblem.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(MainEmblemIconPass);
		}
		this.BgEmblemIconPass = unitData["bg_emblem_path"].ToString();
		if (string.IsNullOrEmpty(this.BgEmblemIconPass))
		{
			Debug.Log("文字列に入っていませんBG");
		}
		else
		{
			this.BgEmblem.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(BgEmblemIconPass);
		}
	}

	public void Apply(bool apply = true)
	{
	}

	public void OnJoin()
	{
		this.m_Root.OnJoinClan(this.ClanId);
	}

	public Image GetBgEmblem()
	{
		return this.BgEmblem;
	}

	public Image GetEmblem()
	{
		return this.Emblem;
	}
}
