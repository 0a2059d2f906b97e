/*
 * Shows clan search results as a list of unit prefabs and sends join requests for them. SetData
 * takes the result list and RefreshResultList rebuilds the children under m_TreeRoot, giving each
 * unit a back-reference so its join button reaches OnJoinClan. RequestJoinClan remembers the clan
 * id and runs the server request as a coroutine. ReceiveJoinClan uses that id to find the unit
 * again and shows a dialog for each response status.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Pb;
using UnityEngine;
using UnityEngine.UI;

public class CClan_SearchList : CClan_BaseFrame
{
	[SerializeField]
	private GameObject m_ListUnit;

	[SerializeField]
	private Transform m_TreeRoot;

	[SerializeField]
	private CClan_BaseFrame m_SearchControl;

	[SerializeField]
	private GameObject m_EmptyList;

	[SerializeField]
	private CUICmnMessageWin m_ClanInfoWindow;

	/// <summary>
	/// Id of the last join request. ReceiveJoinClan looks the unit up by it, so only the most
	/// recent request's id is kept.
	/// </summary>
	private int m_TmpClanId;

	private List<Hashtable> m_ResultList = new List<Hashtable>();

    public override void Open()
    {
        base.Open(); 
    }

	public override void SetData(Hashtable data)
	{
		// Without a "list" key nothing happens and the previous results stay on screen.
		if (data.ContainsKey("list"))
		{
			this.m_ResultList = (data["list"] as List<Hashtable>);
			this.RefreshResultList();
		}
	}

	public void OnChangeTerm()
	{
		this.Close();
		if (this.m_SearchControl)
		{
			this.m_SearchControl.Open();
		}
	}

	/// <summary>
	/// Old children are destroyed first, so each call replaces the list instead of adding to it.
	/// With no results, only m_EmptyList is shown.
	/// </summary>
	protected void RefreshResultList()
	{
		if (this.m_TreeRoot)
		{
			for (int i = this.m_TreeRoot.childCount - 1; i >= 0; i--)
			{
				UnityEngine.Object.Destroy(this.m_TreeRoot.GetChild(i).gameObject);
			}
		}
		if (this.m_ResultList.Count > 0)
		{
			for (int i = 0; i < this.m_ResultList.Count; i++)
			{
				this.CreateResultUnit(this.m_ResultList[i]);
			}
			this.m_EmptyList.SetActive(false);
		}
		else
		{
			this.m_EmptyList.SetActive(true);
		}
	}

	protected void CreateResultUnit(Hashtable unitData)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.m_ListUnit);
		CClan_SearchUnit component = gameObject.GetComponent<CClan_SearchUnit>();
		if (!component)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		else
		{
			// Writes into the caller's own Hashtable, so the entry in m_ResultList keeps a "root"
			// key afterwards. SetUnitData reads it to wire OnJoin.
			unitData["root"] = this;
			gameObject.SetActive(true);
			component.SetUnitData(unitData);
			// SetParent keeps the world transform, so the scale is reset to one after parenting.
			component.transform.SetParent(this.m_TreeRoot);
			component.transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Scans only the direct children and returns the first unit whose ClanId matches. It returns
	/// null when the root is missing or no unit matches.
	/// </summary>
	public CClan_SearchUnit FindUnitFromTree(int clanId)
	{
		if (!this.m_TreeRoot)
		{
			return null;
		}
		for (int i = 0; i < this.m_TreeRoot.childCount; i++)
		{
			CClan_SearchUnit component = this.m_TreeRoot.GetChild(i).gameObject.GetComponent<CClan_SearchUnit>();
			if (!component)
			{
				continue;
            }
            if (component.ClanId == clanId)
			{
				return component;
			}
		}
		return null;
	}

	public void OnJoinClan(int clanId)
	{
		Hashtable hashtable = new Hashtable();
		Debug.Log("クランID" + clanId);
		hashtable["clan_id"] = clanId;
		this.RequestJoinClan(hashtable);
    }

	protected void RequestJoinClan(Hashtable data)
	{
		PBJoinClan pBJoinClan = new PBJoinClan();
		// A missing "clan_id" key sends clan id 0.
		pBJoinClan.ClanId = ((!data.ContainsKey("clan_id")) ? 0 : ((int)data["clan_id"]));
		this.m_TmpClanId = pBJoinClan.ClanId;
		base.StartCoroutine(base.RequestServerAccess(pBJoinClan, new Action<object>(this.ReceiveJoinClan), new Action(this.FailedJoinClan)));
	}

	protected void FailedJoinClan()
	{
	}

	public void ReceiveJoinClan(object obj)
	{
		PBJoinClanResp pBJoinClanResp = obj as PBJoinClanResp;
		// If no unit with that id is left under m_TreeRoot, the response is dropped without a
		// dialog. Statuses not listed below also show nothing.
		CClan_SearchUnit unit = this.FindUnitFromTree(this.m_TmpClanId);
		if (unit)
		{
			switch (pBJoinClanResp.status)
			{
			case PBJoinClanResp.Status.SUCCESS:
				this.OpenCommonWindowOk(unit.ClanName + "に参加申請を送りました。", delegate
				{
					unit.Apply(true);
				});
				break;

			// The not-found, full and no-join errors remove the unit from the list once the dialog
			// is dismissed. The already-a-member error reloads the clan root instead.
			case PBJoinClanResp.Status.ERROR_CLAN_NOT_FOUND:
				this.OpenCommonWindowOk("申請しようとしたクランが存在しません。", delegate
				{
					UnityEngine.Object.Destroy(unit.gameObject);
				});
				break;

			case PBJoinClanResp.Status.ERROR_CLAN_MEMBER_OVER:
				this.OpenCommonWindowOk("申請しようとしたクランに空きがないため\n参加申請することができませんでした。", delegate
				{
					UnityEngine.Object.Destroy(unit.gameObject);
				});
				break;

			case PBJoinClanResp.Status.ERROR_CLAN_BELONG_ALREADY:
				this.OpenCommonWindowOk("すでにクランに所属しています。\nクランページに移動します。", delegate
				{
					CGameInfo_Clan.ReloadClanRoot();
				});
				break;

			case PBJoinClanResp.Status.ERROR_CLAN_NO_JOIN:
				this.OpenCommonWindowOk("申請しようとしたクランには参加することはできません。", delegate
				{
					UnityEngine.Object.Destroy(unit.gameObject);
				});
				break;

			case PBJoinClanResp.Status.ERROR_CLAN_APPLY_ALREADY:
				this.OpenCommonWindowOk(unit.ClanName + "にはすでに参加申請をしています。", delegate
				{
				});
				break;

			case PBJoinClanResp.Status.ERROR_EXCEED_APPLICATIONS_NUMBER:
				this.OpenCommonWindowOk("申請数上限まで申請済みです。\n申請したクランの返答をお待ち下さい。\n\n※ 申請は２４時間で自動で解除されます", delegate
				{
				});
				break;
			}
		}
	}

	/// <summary>
	/// When no window is assigned it stops at once and the callback never runs. Otherwise the
	/// message goes into slot 0 and slot 1 is cleared. Any button closes the window, passes its id
	/// to the callback and then hides the window. The coroutine ends when WindowState reads 0.
	/// </summary>
	protected IEnumerator OpenWindowInternal(string message, CUICmnMessageWin.EButtonSet buttonset, Action<int> callback)
	{
		if (!this.m_ClanInfoWindow)
		{
			yield break;
		}
		this.m_ClanInfoWindow.IsVisible = true;
		this.m_ClanInfoWindow.SetMessageText(0, message);
		this.m_ClanInfoWindow.SetMessageText(1, string.Empty);
		this.m_ClanInfoWindow.ButtonSet = buttonset;
		this.m_ClanInfoWindow.OnButtonClickCallback = delegate(int buttonId)
		{
			this.m_ClanInfoWindow.Close(delegate
			{
				callback(buttonId);
				this.m_ClanInfoWindow.IsVisible = false;
			});
		};
		this.m_ClanInfoWindow.Open(null, -1f, null);
		while (this.m_ClanInfoWindow.WindowState != 0)
		{
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// The button id is dropped, so okCallback runs for both OK and Cancel.
	/// </summary>
	public void OpenClanInfoWindowOk(string message, Action okCallback)
	{
		base.StartCoroutine(this.OpenWindowInternal(message, CUICmnMessageWin.EButtonSet.OkCancel, delegate(int buttonId)
		{
			okCallback();
		}));
	}

	/// <summary>
	/// Fills the ClanInfomation component on the same window from the unit's cached values and
	/// emblem images, then opens the window with an empty callback.
	/// </summary>
	public void OpenClanInfoWindow(CClan_SearchUnit inClanData)
	{
		CClan_SearchUnit inData = inClanData;
		ClanInfomation component = this.m_ClanInfoWindow.GetComponent<ClanInfomation>();
		component.InfoInit();
		component.SetCallBackSerchList();
		component.SetClanClanMotto(inData.ClanMotto);
		component.SetClanRequirement(inData.Requirement);
		component.SetClanLocation(inData.ClanLocation);
		component.SetClanFrequency(inData.ClanFrequency);
		component.SetAlreadyApply(inData.AlreadyApply);
		component.SetBgEmblem(inData.GetBgEmblem());
		component.SetEmblem(inData.GetEmblem());
		component.SetClanId(inClanData.ClanId);
		this.OpenClanInfoWindowOk("ClanInfomation", delegate
		{
		});
	}
}
