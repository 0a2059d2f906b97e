/*
 * Shows a clan's greeting history as two lists, sent and received, switched by toggles. Open
 * chains two server requests: the sent-history reply is stored and then triggers the
 * received-history request, and only that second reply builds the rows. m_TmpType tracks which
 * request is in flight, while m_GreetType tracks which list the toggles have selected, so the two
 * can differ. Each reply entry becomes a Hashtable of date parts, name, level and weapon name,
 * which CClan_GreetUnit rows read back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CClan_Greet : CClan_BaseFrame
{
	protected GreetType m_TmpType;

	[SerializeField]
	private GameObject m_ListUnit = null;

	[SerializeField]
	private Transform m_TreeRoot = null;

	private List<Hashtable> m_GreetingList = new List<Hashtable>();

	private List<Hashtable> m_GreetedList = new List<Hashtable>();

	/// <summary>
	/// Starts on the sent list, matching the first request Open makes.
	/// </summary>
	protected int m_GreetType = (int)GreetType.ACTIVE;

	protected enum GreetType : int
	{
		ACTIVE = 0,     // 送信履歴
		PASSIVE = 1,    // 受信履歴
	}

	public override void Open()
	{
		base.Open();

		RequestClanGreetHistory(GreetType.ACTIVE);
	}

	public override void SetData(Hashtable data)
	{
	}

	/// <summary>
	/// クラン挨拶履歴のリクエストする.
	/// </summary>
	protected void RequestClanGreetHistory(GreetType type)
	{
		Pb.PBGreetingHistory greetHistory = new Pb.PBGreetingHistory();
		greetHistory.Flag = (int)type;
		m_TmpType = type;
		StartCoroutine(
			RequestServerAccess(
				greetHistory,
				ReceiveClanGreetHistory,
				delegate () 
				{
					FailedClanGreetHistory();
				}));
	}

	/// <summary>
	/// クラン挨拶履歴のリクエスト失敗.
	/// </summary>
	protected void FailedClanGreetHistory()
	{
		Close();
	}
	
	/// <summary>
	/// クラン挨拶履歴のレスポンス受信.
	/// </summary>
	protected void ReceiveClanGreetHistory(object obj)
	{
		Pb.PBGreetingHistoryResp resp = obj as Pb.PBGreetingHistoryResp;
		switch (resp.status)
		{
			// DATA_NOT_FOUND shares this path, so the list is cleared and the chain continues even
			// when there is no history.
			case Pb.PBGreetingHistoryResp.Status.SUCCESS:
			case Pb.PBGreetingHistoryResp.Status.DATA_NOT_FOUND:
				{
					List<Hashtable> list = (m_TmpType == GreetType.ACTIVE) ? m_GreetingList : m_GreetedList;
					list.Clear();
					resp.GreetingHistoryList.ForEach(delegate (Pb.PBGreetingHistoryResp.GreetingHistory greet)
					{
						Hashtable unitData = new Hashtable();
						Hashtable datetime = new Hashtable();
						DateTime convertDatetime;
						IWeaponDef weaponDef;
						// GreetingDate is read as UTC ticks and shown in local time.
						DateTime dateTime = new DateTime(greet.GreetingDate, DateTimeKind.Utc);
						convertDatetime = dateTime.ToLocalTime();
						weaponDef = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(greet.MasterWeaponId);

						datetime["y"] = convertDatetime.Year;
						datetime["m"] = convertDatetime.Month;
						datetime["d"] = convertDatetime.Day;
						datetime["h"] = convertDatetime.Hour;
						datetime["i"] = convertDatetime.Minute;

						unitData["datetime"] = datetime;
						unitData["name"] = greet.GreetingPlayerName;
						unitData["level"] = greet.GreetingPlayerLevel;
						// An unknown weapon ID yields an empty weapon name instead of a null
						// entry.
						unitData["weapon"] = weaponDef == null ? string.Empty : weaponDef.Name;

						list.Add(unitData);
					});

					// Requesting received history only after the sent reply keeps one request in
					// flight, and the redraw waits for both lists.
					if (m_TmpType == GreetType.ACTIVE)
					{
						RequestClanGreetHistory(GreetType.PASSIVE);
					}
					else
					{
						RefreshGreetHistory();
					}
				}
				break;

			case Pb.PBGreetingHistoryResp.Status.FAILURE:
			default:
				OpenCommonWindowOk("不明なエラー", delegate ()
				{
					Close();
				});
				break;
		}
	}

	protected void RefreshGreetHistory()
	{
		if (m_TreeRoot)
		{
			// Existing rows are destroyed before rebuilding, so switching lists never stacks rows.
			for (int i = m_TreeRoot.childCount - 1; i >= 0; i--)
			{
				Destroy(m_TreeRoot.GetChild(i).gameObject);
			}
		}

		List<Hashtable> list = new List<Hashtable>();
		if (m_GreetType == (int)GreetType.ACTIVE)
		{
			list = m_GreetingList;
		}
		else
		{
			list = m_GreetedList;
		}

		for (int i = 0; i < list.Count; i++)
		{
			CreateGreetUnit(list[i]);
		}
	}

	protected void CreateGreetUnit(Hashtable unitData)
	{
		GameObject obj = Instantiate(m_ListUnit);

		CClan_GreetUnit unit = obj.GetComponent<CClan_GreetUnit>();
		// A prefab lacking CClan_GreetUnit is discarded so no empty row appears.
		if (!unit)
		{
			Destroy(obj);
			return;
		}

		obj.SetActive(true);

		unit.SetUnitData(unitData);
		unit.transform.SetParent(m_TreeRoot);
		// SetParent keeps the world transform by default, which can alter local scale; this resets
		// it.
		unit.transform.localScale = Vector3.one;
	}

	public void OnGreeting(Toggle toggle)
	{
		// Toggles fire when switched both on and off; acting only on the one switched on avoids a
		// double redraw.
		if (!toggle || !toggle.isOn)
			return;

		m_GreetType = (int)GreetType.ACTIVE;
		RefreshGreetHistory();
	}

	public void OnGreeted(Toggle toggle)
	{
		if (!toggle || !toggle.isOn)
			return;

		m_GreetType = (int)GreetType.PASSIVE;
		RefreshGreetHistory();
	}

	public void OnClose()
	{
		Close();
	}
}
