/*
 * Message window that lists weapons for repair and reports completion to the server. GetInstance
 * lazily creates one shared window from a prefab and reparents it. The two Open methods build list
 * data from saved user weapons or from weapon defs, open the window, and then hand the data to the
 * list controller. RepairFinsh sends the listed ids, marks each successful weapon as repaired in
 * save data, and closes the window with 1, or with 0 on error or timeout.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponListWindow : AUIMessageWin
{
	private System.Action<int> closeAction;

	[SerializeField]
	private SelectWeaponListController dataListController;

	[SerializeField]
	private CUICmnMessageWin m_CmnMessageWin;

	List<SelectWeaponListData> dataList;

	private static WeaponListWindow m_Instance;

	public static WeaponListWindow GetInstance (Transform i_Parent)
	{
		// The cached window is reused across calls; Unity's null check also treats a destroyed
		// window as missing, so in that case the prefab is loaded again.
		if (m_Instance == null) {
			var tPrefab = CMonoSingleton<CResourceManager>.Instance.Load ("Prefabs/UI/OutGame/WeaponListWindow");
			var tGO = Instantiate (tPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			if (tGO == null)
				return null;
			m_Instance = tGO.GetComponent<WeaponListWindow> ();
		}
		if (i_Parent != null) {
			// Assigning parent keeps the world position, so localPosition is zeroed afterwards to
			// place the window at the parent's origin.
			m_Instance.gameObject.transform.parent = i_Parent;
		}
		m_Instance.gameObject.transform.localPosition = Vector3.zero;
		return m_Instance;
	}

	#region // - - - - - - - - [OnClick]リストに登録する方法
	/// <summary>
	/// リストに登録する方法
	/// </summary>
	/// <param name="weaponIds"></param>
	/// <param name="callback"></param>
	public void OpenWithId (List<long> weaponIds, System.Action<int> callback)
	{
		closeAction = callback;
		// With no ids the window stays hidden and the callback gets 0 at once through ValidAction.
		if (weaponIds == null || weaponIds.Count <= 0) {
            callback.ValidAction((act)=> 
            {
            	act.Invoke(0);
            });
			return;
		}

		gameObject.SetActive (true);

		dataList = new List<SelectWeaponListData> ();
		foreach (var weaponId in weaponIds) {
			// Ids with no saved user weapon data are skipped.
			IUserWeaponData userWeaponData = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetWeaponData (weaponId);
			if (userWeaponData != null) {
				SelectWeaponListData element = new SelectWeaponListData (userWeaponData);
				dataList.Add (element);
			}
		}

		// Registers RepairFinsh as the back-history action that OnClickRepairFinshButton invokes.
		BackHistoryManager.Instance.AddAction (delegate {
			RepairFinsh ();
		});

		Open (() => {			
			// The list is filled only after the open finishes, plus a short delay.
			this.DelayAction (0.01f, () => {
				dataListController.SetDataList (dataList);
			});
		});
	}
	#endregion

	#region // - - - - - - - - [OnClick]リストに登録する方法
	/// <summary>
	/// リストに登録する方法
	/// </summary>
	/// <param name="weaponIds"></param>
	/// <param name="callback"></param>
	public void OpenWithWeaponDefId (List<ResultMaintenanceController.BrokenWeaponInfo> weaponIds, System.Action<int> callback)
	{
		closeAction = callback;
		Debug.Log("============================================");
		Debug.Log("here open with weapon def is called ");
		if (weaponIds == null || weaponIds.Count <= 0) {
	Debug.Log("============================================");
			Debug.Log("weapon id is null "+(weaponIds == null) +" weaponIds.Count <= 0 " + (weaponIds == null || weaponIds.Count <= 0));

            callback.ValidAction((act)=> 
            {
            	act.Invoke(0);
            });
			return;
		}
    Debug.Log("============================================");
			Debug.Log("opened called ");
		gameObject.SetActive (true);

		dataList = new List<SelectWeaponListData> ();
		foreach (var weaponInfo in weaponIds) {
			// Each weapon id is cast to int for the def lookup, and each entry's level selects the
			// broken-weapon data from that def.
			var def = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef((int)weaponInfo.weaponId);
			var brokenWeaponData = def.GetBrokenUserWeaponData(weaponInfo.level);


			
	Debug.Log("============================================");
			Debug.Log("data is null " + brokenWeaponData);
			if (brokenWeaponData != null) {
				SelectWeaponListData element = new SelectWeaponListData (brokenWeaponData);
				dataList.Add (element);
			}
		}
	Debug.Log("============================================");
			Debug.Log("datalist Count " + dataList.Count);

		// Unlike OpenWithId, this path registers no back-history action.
		Open (() => {			
			this.DelayAction (0.01f, () => {
				dataListController.SetDataList (dataList);
			});
		});
	}
	#endregion

	// --------------- 修復完了処理を発行
	public void OnClickRepairFinshButton()
	{
		BackHistoryManager.Instance.InvokeAction();
	}

	//----------------- 修復完了処理
	private void RepairFinsh()
	{
        Pb.PBWeaponRepairReceipt reqPbObj = new Pb.PBWeaponRepairReceipt();
        reqPbObj.WeaponIds = new List<long>();
        foreach(var weaponData in dataList)
        {
            reqPbObj.WeaponIds.Add(weaponData.BelongingId);
        }

        // A buttonless message window stays up while the request is pending; every response path
        // closes it before this window closes.
        m_CmnMessageWin.OpenCommonWindowNoButton("通信中", "サーバと通信しています・・・・");

        CMonoSingleton<CWebRequestManager>.Instance.Send(reqPbObj, this, (i_Result, i_pbRespObj) =>
        {
            // On Error or Timeout the window closes with 0 and save data is left unchanged.
            if(i_Result == EWebSockResult.Error ||
               i_Result == EWebSockResult.Timeout)
            {
                m_CmnMessageWin.CloseCmnWindow(()=>{CloseWindow(0);});
                return;
            }

    	    Pb.PBWeaponRepairReceiptResp respPbObj = i_pbRespObj as Pb.PBWeaponRepairReceiptResp;

            if(respPbObj.RepaireReceipts != null)
            {
                foreach(var removeInfo in respPbObj.RepaireReceipts)
                {
                    // Only SUCCESS receipts whose weapon exists in save data are updated; the
                    // window still closes with 1 when none succeed.
                    if(removeInfo.status == Pb.PBWeaponRepairReceiptResp.RepairReceipt.Status.SUCCESS)
                    {
                        var tEquipWeapon = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetWeaponData(removeInfo.WeaponId);
                        if(tEquipWeapon != null)
                        {
                            SetRepairFinish(tEquipWeapon);
                        }
                    }
                }
            }
            
            m_CmnMessageWin.CloseCmnWindow (()=>{CloseWindow(1);});
    	}, EWebSockSelect.Request, true);
	}

	public void CloseWindow(int backId)
	{
		Close (()=>{
			// closeAction receives 0 for an empty open or a failed request and 1 after a completed
			// one; the object is deactivated once the close finishes.
			if(closeAction != null)
				closeAction(backId);
            gameObject.SetActive(false);
		});
	}

    private void SetRepairFinish(IUserWeaponData data)
    {
        // Builds a CUserWeaponData from the saved weapon, resets its repair state and stores it
        // back through SetWeaponData.
        var userData = new CUserWeaponData(data);
        userData.ResetRepair();
    	CMonoSingleton<CSaveDataManager>.Instance.UserData.SetWeaponData (userData);
    }
}
