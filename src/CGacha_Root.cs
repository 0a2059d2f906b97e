/*
 * Drives the gacha screen. Start requests the machine list from the server, opens the limited
 * category and closes the weapons and dresses categories. The reply is split by machine type into
 * three Hashtable lists, and each list goes to its category's SetGachaList. Three toggle handlers
 * each open or close one category, and unassigned categories are skipped throughout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CGacha_Root : CGacha_ServerAccess{

	[SerializeField] private CGacha_BaseCategory m_LimitedObject = null;
	[SerializeField] private CGacha_BaseCategory m_WeaponsObject = null;
	[SerializeField] private CGacha_BaseCategory m_DressesObject = null;

	/// <summary>
	/// Only the request starts here, so the categories are opened and closed before any reply
	/// arrives.
	/// </summary>
	protected void Start() {
		RequestGachaMachine();

		if(m_LimitedObject != null) {
			m_LimitedObject.Open();
		}
		if(m_WeaponsObject != null) {
			m_WeaponsObject.Close();
		}
		if(m_DressesObject != null) { 
			m_DressesObject.Close();
		}
	}

	protected void RequestGachaMachine() {
		Pb.PBGachaMachine pb = new Pb.PBGachaMachine();
		// Runs as a coroutine on this object. On success the response reaches ReceiveGachaMachine,
		// and on a timeout or error FailedGachaMachine runs once the dialog is dismissed.
		StartCoroutine(RequestSeaverAccess(pb, ReceiveGachaMachine, FailedGachaMachine));
	}

	///ガチャ排出リストの取得失敗の時のコールバック
	public void FailedGachaMachine() {

	}

	///ガチャ情報を受け取った後のコールバック
	public void ReceiveGachaMachine(object obj) {
		Pb.PBGachaMachineResp resp = obj as Pb.PBGachaMachineResp;
		switch(resp.status) {
			case Pb.PBGachaMachineResp.Status.SUCCESS:{
					List<Hashtable> limited_list = new List<Hashtable>();
					List<Hashtable> weapons_list = new List<Hashtable>();
					List<Hashtable> dresses_list = new List<Hashtable>();
					// Each machine becomes one Hashtable whose keys match those read by
					// CGacha_ListUnit.SetData. The desc, num, startdate and enddate keys are also
					// filled, though SetData does not read them.
					resp.GachaMachines.ForEach((data) => {
						Hashtable param = new Hashtable();
						param["id"] = data.MachineId;
						param["type"] = data.MachineType;
						param["name"] = data.Name;
						param["desc"] = data.Description;
						param["num"] = data.Rotate;
						param["pricetype"] = data.PriceType;
						param["price"] = data.Price;
						param["startdate"] = data.StartDate;
						param["enddate"] = data.EndDate;
						param["ticketid"] = data.TicketId;
						param["ticketname"] = data.TicketName;
						param["service"] = data.ServiceFlag;
						param["banner"] = data.IconResPath;
						// A machine of any other type is dropped and reaches no category.
						switch(data.MachineType) {
							case Pb.PBGachaMachineResp.GachaMachineType.LIMITED:
								limited_list.Add(param);
								break;
							case Pb.PBGachaMachineResp.GachaMachineType.WEAPON:
								weapons_list.Add(param);
								break;
							case Pb.PBGachaMachineResp.GachaMachineType.COSTUME:
								dresses_list.Add(param);
								break;
						}
					});

					// Each assigned category gets its list on every success, even when the list is
					// empty.
					if(m_LimitedObject != null) {
						m_LimitedObject.SetGachaList(limited_list);
					}

					if(m_WeaponsObject != null) {
						m_WeaponsObject.SetGachaList(weapons_list);
					}

					if(m_DressesObject != null) {
						m_DressesObject.SetGachaList(dresses_list);
					}
				}
				break;
			// The dialog's OK action does nothing, and any status other than SUCCESS or FAILURE is
			// ignored.
			case Pb.PBGachaMachineResp.Status.FAILURE:
				OpenCommonWindowOk("リストの取得に失敗しました", "通信状態の良い場所でやり直してください", () => {
				});
				break;
		}
	}

	
	/***************************
	 * 
	 *  切り替えイベント
	 * 
	 ***************************/

	///限定ガチャボタンを押した時の処理
	public void ChangeLimitedGacha(Toggle toggle) {
		// Each handler follows its Toggle's state, opening the category when the toggle is on and
		// closing it when off.
		if(toggle == null || m_LimitedObject == null) {
			return;
		}

		if(toggle.isOn) {
			m_LimitedObject.Open();
		} else {
			m_LimitedObject.Close();
		}
	}

	public void ChangeWeaponsGacha(Toggle toggle) {
		if(toggle == null || m_WeaponsObject == null) {
			return;
		}

		if(toggle.isOn) {
			m_WeaponsObject.Open();
		} else {
			m_WeaponsObject.Close();
		}
	}

	public void ChangeDressesGacha(Toggle toggle) {
		if(toggle == null || m_DressesObject == null) {
			return;
		}

		if(toggle.isOn) {
			m_DressesObject.Open();
		} else {
			m_DressesObject.Close();
		}
	}
}
