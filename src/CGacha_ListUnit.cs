/*
 * Holds one gacha machine's data for a list entry. The data comes either from a Hashtable built by
 * CGacha_Root or from a protobuf machine record. Selecting the entry passes it to
 * CGameInfo_Gacha.CallGachaExecute. IsDayOnce picks out free, once-a-day limited machines, and
 * such an entry destroys its own GameObject when it is listed with a cleared service flag and
 * again after a result.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CGacha_ListUnit : MonoBehaviour {

	public string Name { get; protected set; }
	public int MachineID { get; protected set; }
	public int MachineType { get; protected set; }
	public int PriceType { get; protected set; }
	public int Price { get; protected set; }
	public int TicketID { get; protected set; }
	public string TicketName { get; protected set; }
	public bool ServiceFlag { get; protected set; }

	[SerializeField] private Image m_BannerImage = null;

	[SerializeField] private Text m_DummyListText = null;

	protected CGacha_BaseCategory m_Root = null;

	public void SetData(Hashtable data) {
		// A missing key falls back to 0, an empty string or null, while a present key must hold a
		// boxed int for the casts below.
		m_Root = data.ContainsKey("root")? data["root"] as CGacha_BaseCategory: null;
		MachineID = data.ContainsKey("id")? (int)data["id"]: 0;
		MachineType = data.ContainsKey("type")? (int)data["type"]: 0;
		Name = data.ContainsKey("name")? data["name"].ToString(): string.Empty;
		PriceType = data.ContainsKey("pricetype")? (int)data["pricetype"]: 0;
		Price = data.ContainsKey("price")? (int)data["price"]: 0;
		TicketID = data.ContainsKey("ticketid")? (int)data["ticketid"]: 0;
		// A "ticketname" key that is present but null also gives an empty string.
		TicketName = data.ContainsKey("ticketname")? (data["ticketname"] == null)? string.Empty: data["ticketname"].ToString(): string.Empty;
		ServiceFlag = data.ContainsKey("service") && (bool)data["service"];

		// The banner keeps its current sprite when the key is absent or the resource load returns
		// null.
		if(m_BannerImage != null) {
			if(data.ContainsKey("banner")) {
				Sprite sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>((string)data["banner"]);
				if(sprite != null) {
					m_BannerImage.sprite = sprite;
				}
			}
		}

		// A free once-a-day limited machine whose service flag is already cleared removes its own
		// entry when it is listed.
		if(IsDayOnce(false) && ServiceFlag == false) {
			Destroy(this.gameObject);
		}
	}

	public void SetData(Pb.PBGachaMachineResp.GachaMachine data) {
		// Unlike the Hashtable overload, this one leaves the root null, sets no banner and never
		// removes the entry.
		m_Root = null;
		MachineID = data.MachineId;
		MachineType = (int)data.MachineType;
		Name = data.Name;
		PriceType = (int)data.PriceType;
		Price = data.Price;
		TicketID = data.TicketId;
		TicketName = data.TicketName;
		ServiceFlag = data.ServiceFlag;
	}

	public void OnSelect() {
		Debug.Log($"ID == {MachineID} Type == {MachineType}");
		CGameInfo_Gacha.CallGachaExecute(this);
	}

	/// <summary>
	/// Clearing the flag marks the day's free draw as spent, so a once-a-day entry then removes
	/// itself.
	/// </summary>
	public void OnResult() {
		ServiceFlag = false;
		if(IsDayOnce(false)) {
			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// With service true, the default, a cleared service flag is rejected first. Passing false
	/// skips that check. Example: a free limited machine with Price 1 and its flag cleared returns
	/// false by default but true with false.
	/// </summary>
	public bool IsDayOnce(bool service = true) {
		if(service && ServiceFlag == false) {
			return false;
		}

		if(PriceType != (int)Pb.PBGachaMachineResp.GachaPriceType.FREE) { //無料以外は対象外
			return false;
		}

		if(MachineType != (int)Pb.PBGachaMachineResp.GachaMachineType.LIMITED) { //限定ガチャ以外は対象外
			return false;
		}

		//ここから先は
		//限定ガチャの「無料」ガチャ
		//ということとなる


		if(Price != 1) { //一日ガチャのため、一度きりガチャは対象外
			return false;
		}

		return true;
	}

}
