/*
 * Coordinates a base frame with four pop-up frames and a ranking button. Open shows the ranking
 * button, requests the apply log from the server and leaves only the base frame open, while Close
 * shuts every frame. SetData reads the owner's role from the "info" table and passes the same
 * table, with this frame added under "root", to the base, edit and approve frames. When the
 * apply-log reply arrives, its entries become plain tables and go to the approve pop-up as its
 * "list", so that pop-up gets data from SetData and from the reply.
 */
using Pb;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CClan_Belong : CClan_BaseFrame
{
	[SerializeField]
	private CClan_BaseFrame m_BaseFrame = null;

	[SerializeField]
	private CClan_BaseFrame m_MemberPop = null;

	[SerializeField]
	private CClan_BaseFrame m_EditPop = null;

	[SerializeField]
	private CClan_BaseFrame m_ApprovePop = null;

	[SerializeField]
	private CClan_BaseFrame m_GreetPop = null;

	[SerializeField]
	private Button m_RankingButton = null;

	/// <summary>
	/// Set only in SetData. It is true when the "info" table has a "leader" key, whatever that
	/// key's value is.
	/// </summary>
	public bool IsOwnerLeader
	{
		get;
		protected set;
	}

	public bool IsOwnerSubLeader
	{
		get;
		protected set;
	}

	public override void Open()
	{
		base.Open();

		this.m_RankingButton.gameObject.SetActive(true);

		// The request is sent on every Open. Its reply arrives later through a coroutine and
		// refills the approve pop-up.
		this.RequestClanApplyLog();

		if (this.m_BaseFrame)
		{
			this.m_BaseFrame.Open();
		}

		// The pop-ups are closed so that each Open starts with only the base frame showing.
		if (this.m_MemberPop)
		{
			this.m_MemberPop.Close();
		}

		if (this.m_EditPop)
		{
			this.m_EditPop.Close();
		}

		if (this.m_ApprovePop)
		{
			this.m_ApprovePop.Close();
		}

		if (this.m_GreetPop)
		{
			this.m_GreetPop.Close();
		}
	}

	public override void Close()
	{
		base.Close();

		if (this.m_BaseFrame)
		{
			this.m_BaseFrame.Close();
		}

		if (this.m_MemberPop)
		{
			this.m_MemberPop.Close();
		}

		if (this.m_EditPop)
		{
			this.m_EditPop.Close();
		}

		if (this.m_ApprovePop)
		{
			this.m_ApprovePop.Close();
		}

		if (this.m_GreetPop)
		{
			this.m_GreetPop.Close();
		}
	}

	public override void SetData(Hashtable data)
	{
		// This is written into the caller's table, so every frame that is given this table below
		// can reach this object through "root".
		data["root"] = this;

		// Both flags are reset first, so a table without "info" leaves the owner with no role. A
		// "leader" key takes precedence: if both keys exist, only IsOwnerLeader becomes true.
		this.IsOwnerLeader = false;
		this.IsOwnerSubLeader = false;
		if (data.ContainsKey("info") == true)
		{
			Hashtable info = data["info"] as Hashtable;
			if (info.ContainsKey("leader") == true)
			{
				this.IsOwnerLeader = true;
			}
			else if (info.ContainsKey("subleader") == true)
			{
				this.IsOwnerSubLeader = true;
			}
		}

		// The member pop-up is not given this table. It gets its data later through OpenMemberPop.
		if (this.m_BaseFrame)
		{
			this.m_BaseFrame.SetData(data);
			this.m_BaseFrame.Open();
		}

		if (this.m_EditPop)
		{
			this.m_EditPop.SetData(data);
		}

		if (this.m_ApprovePop)
		{
			this.m_ApprovePop.SetData(data);
		}
	}

	public void OpenMemberPop(Hashtable data)
	{
		if (this.m_MemberPop)
		{
			// Adds at most one role flag to the caller's table and never removes a flag that is
			// already there.
			if (this.IsOwnerLeader == true)
			{
				data["owner_leader"] = true;
			}
			else if (this.IsOwnerSubLeader == true)
			{
				data["owner_subleader"] = true;
			}

			this.m_MemberPop.SetData(data);
			this.m_MemberPop.Open();
		}
	}

	public void OpenInformationPop()
	{
		if (this.m_EditPop)
		{
			this.m_EditPop.Open();
		}
	}

	public void OpenApprovePop()
	{
		if (this.m_ApprovePop)
		{
			this.m_ApprovePop.Open();
		}
	}

	public void OpenGreetPop()
	{
		if(this.m_GreetPop)
		{
			this.m_GreetPop.Open();
		}
	}

	protected void RequestClanApplyLog()
	{
		PBClanApplyLog request = new PBClanApplyLog();
		StartCoroutine(this.RequestServerAccess(request,
			(object obj) =>
			{
				this.ReceiveClanApplyLog(obj);
			},
			() =>
			{
				this.FailedClanApplyLog();
			}
		));
	}

	protected void FailedClanApplyLog()
	{

	}

	protected void ReceiveClanApplyLog(object obj)
	{
		PBClanApplyLogResp respons = obj as PBClanApplyLogResp;

		Hashtable data = new Hashtable();
		List<Hashtable> list = new List<Hashtable>();

		switch (respons.status)
		{
			case PBClanApplyLogResp.Status.SUCCESS:
			case PBClanApplyLogResp.Status.SUCCESS_TOO_MANY_LOG:
				{
					// Each log entry becomes a table with "datetime", "playerid", "name" and
					// "level" keys.
					respons.ApplyLogs.ForEach((PBClanApplyLogResp.ApplyLog log) =>
					{
						Hashtable node = new Hashtable();

						Hashtable datetime = new Hashtable();
						// SendDate is read as UTC ticks and converted to local time. Only the year
						// through the minute is kept, so seconds are dropped.
						DateTime timestamp = new DateTime(log.SendDate, DateTimeKind.Utc).ToLocalTime();
						datetime["y"] = timestamp.Year;
						datetime["m"] = timestamp.Month;
						datetime["d"] = timestamp.Day;
						datetime["h"] = timestamp.Hour;
						datetime["i"] = timestamp.Minute;
						node["datetime"] = datetime;

						node["playerid"] = log.PlayerId;
						node["name"] = log.PlayerName;
						node["level"] = log.Level;

						list.Add(node);
					});
					break;
				}
			// For these statuses the list stays empty, but it is still sent below, so the approve
			// pop-up receives an empty list.
			case PBClanApplyLogResp.Status.SUCCESS_LOG_NOT_FOUND:
				{
					break;
				}
			case PBClanApplyLogResp.Status.ERROR_UNAUTHORIZED_PLAYER:
				{
					break;
				}
			case PBClanApplyLogResp.Status.FAILURE:
				{
					break;
				}
		}

		data["list"] = list;
		if (this.m_ApprovePop)
		{
			this.m_ApprovePop.SetData(data);
		}
	}
}
