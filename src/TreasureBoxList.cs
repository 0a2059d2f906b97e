/*
 * Shows the server's treasure boxes in a fixed set of nodes and routes box actions to the open
 * window. Open sets the title and runs InitTreasureList, which sends a list request under a
 * blocking message window and waits until UpdateNodeList has run. Each reply branch ends in
 * UpdateNodeList, on errors only after OK is pressed. Node actions first hand the box to
 * treasureOpenWindowController through RetrieveNodeData. When that window reports an update, the
 * fundage panel is refreshed and the list is fetched again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using Pb;

public class TreasureBoxList : MonoBehaviour {

    private CUIFundagePanel m_FundagePanel { get { return CUIFundagePanel.instance; } }
    [SerializeField]
    Text Title;
    [SerializeField]
	List<TreasureBoxNode> nodeList;

    [SerializeField]
	TreasureOpenWindowController treasureOpenWindowController;
    [SerializeField]
	CUICmnMessageWin cmnMessageWin;

	List<PBTreasureListResp.TreasureBox> boxDataList;

    /// <summary>
    /// Set false when a fetch starts and true by UpdateNodeList; InitTreasureList polls it.
    /// </summary>
    private bool InitListEnd;
    /// <summary>
    /// Ensures the first-time tutorial is launched at most once per instance, even when the list is
    /// fetched again.
    /// </summary>
    private bool TutolialFirstPass;

    private static TreasureBoxList m_Instance;

    /// <summary>
    /// Creates the window from the prefab on first use and reuses it afterwards. Each call
    /// reparents it if a parent is given, resets its local position and reopens it, which fetches
    /// the list again. Returns null only when the instantiated object is not a GameObject.
    /// </summary>
    public static TreasureBoxList GetInstance(Transform i_Parent)
    {
        if (m_Instance == null)
        {
            GameObject obj = UnityEngine.Object.Instantiate(CResourceManager.Instance.Load("Prefabs/UI/OutGame/TreasureOpenWindow"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            if (obj == null)
                return null;
            m_Instance = obj.GetComponent<TreasureBoxList>();
        }
        if (i_Parent != null)
        {
            m_Instance.gameObject.transform.parent = i_Parent;
        }
        m_Instance.gameObject.transform.localPosition = new Vector3(0, 0, 0);
        m_Instance.Open();

        return m_Instance;
    }

    void Start()
    {
        // Sleep control stays off while this list is alive; EnableSleep turns it back on.
        DisableSleep();
    }

    public void EnableSleep()
    {
        if (CMonoSingleton<HomeSceneSleepController>.Instance == null)
        {
            return;
        }

        CMonoSingleton<HomeSceneSleepController>.Instance.enabled = true;
    }

    public void DisableSleep()
    {
        if (CMonoSingleton<HomeSceneSleepController>.Instance == null)
        {
            return;
        }

        CMonoSingleton<HomeSceneSleepController>.Instance.enabled = false;
    }

    public void Open () 
	{
		// Shows a zero count until the server reply replaces it.
		Title.text = "宝箱  " + "0/4";
        gameObject.SetActive(true);

        StartCoroutine(InitTreasureList());
	}

    public IEnumerator InitTreasureList()
    {
        InitListEnd = false;
        GetTreasureList();
        while (!InitListEnd)
        {
            yield return new WaitForEndOfFrame();    
        }
    }

	public void GetTreasureList()
	{
        // The back key is blocked while the request is pending and re-enabled as soon as any reply
        // arrives.
        BackKeyContoroller.Instance.DisableBackKey();

        OpenCmnMessageWin("通信中", "サーバと通信しています・・・・");

		PBTreasureList treasureList = new PBTreasureList ();

		CMonoSingleton<CWebSocketManager>.Instance.Send (treasureList, this, (EWebSockResult i_Result, object i_pbRespObj) => {

			PBTreasureListResp pbRespBody = i_pbRespObj as PBTreasureListResp;

            BackKeyContoroller.Instance.EnableBackKey();

            // Error, timeout and a missing body share one path: the wait window closes, an error
            // window opens, and the nodes are rebuilt from the data already held once OK is
            // pressed.
            if ( i_Result == EWebSockResult.Error
				|| i_Result == EWebSockResult.Timeout
				|| pbRespBody.IsNull() )
			{
                CloseCmnMessageWin(()=>{

                    OpenCmnMessageWin("通信エラー", "通信に失敗しました。\n通信状態の良い場所で再度お試しください。", CUICmnMessageWin.EButtonSet.Ok,
                                        (int buttonId) =>
                                        {
                                            UpdateNodeList();
                                        });
                });					
				return;
			}

			switch(pbRespBody.status) {
				case PBTreasureListResp.Status.SUCCESS:
                    // The tutorial runs only while its first-view flag is unset; the home button,
                    // the header return button and the back key are disabled for it here.
                    bool Tutolial = CMonoSingleton<CSaveDataManager>.Instance.UserData.IsViewedFirstCheckOnly(ETutorialFirstView.TreasureBoxRecieve);
                    if (!Tutolial && !TutolialFirstPass)
                    {
                        TutolialFirstPass = true;
                        BackKeyContoroller.Instance.DisableBackKey();
                        CUIFundagePanel.instance.SetButtonEnable(CUIFundagePanel.EButton.Home,false);
                        HomeSceneManager.instance.SetHeaderTitleReturnButtonEnable(false);
                        CUITutorialAdventure.GetInstanceWithCheck(ETutorialFirstView.TreasureBox,null,null);
                    }
                    CloseCmnMessageWin(()=>{

						// A null box list leaves the previous data and title in place.
						if (pbRespBody.TreasureBoxes != null)
						{
							boxDataList = pbRespBody.TreasureBoxes;
							Title.text = "宝箱  " + boxDataList.Count.ToString() + "/4";
						}
						
						UpdateNodeList();
                        HomeSceneManager.instance.SetTreasureSticker(boxDataList.Count);
                    });
				    break;
				
				// FAILURE and any unknown status show the same error window as a transport
				// failure.
				case PBTreasureListResp.Status.FAILURE:
				default:
                    CloseCmnMessageWin(()=>{
                        OpenCmnMessageWin("通信エラー", "通信に失敗しました。\n通信状態の良い場所で再度お試しください。", CUICmnMessageWin.EButtonSet.Ok,
                                        (int buttonId) =>
                                        {
                                            UpdateNodeList();
                                        });
                    });				    
				    break;
			}
		});
	}

	/// <summary>
	/// Fills every node in order: node i gets box i, and nodes past the box count get null and show
	/// as empty. For example, 2 boxes and 4 nodes give data, data, null, null. A missing list
	/// becomes empty, so all nodes clear.
	/// </summary>
	private void UpdateNodeList()
	{

		if (boxDataList == null)
		{
			boxDataList = new List<PBTreasureListResp.TreasureBox>();
		}

		for (int i = 0; i < nodeList.Count; i++) {
			if (nodeList[i].IsNull()) {
                UnityEngine.Debug.Log ("NULL");
				continue;
            }

			if (i < boxDataList.Count) {
				nodeList [i].ChangeData (i, boxDataList [i]);
			}
			else {
				nodeList [i].ChangeData (i, null);
			}
		}

        InitListEnd = true;
	}

	public void OpenTreasureBox(TreasureBoxNode node)
	{

		if (!RetrieveNodeData(node))
		{
			return;
		}

		treasureOpenWindowController.OnClickOpenStartButton();

	}

	public void OpenTreasureBoxImmediately(TreasureBoxNode node)
	{
		if (!RetrieveNodeData(node))
		{
			return;
		}

		treasureOpenWindowController.OnClickSpeedOpenButton();
	}

	public void ReceiveTreasureBox(TreasureBoxNode node)
	{
		if (!RetrieveNodeData(node))
		{
			return;
		}

		treasureOpenWindowController.OnClickRecieveButton();
	}

	/// <summary>
	/// Returns false for an empty slot so the caller does nothing. Otherwise it opens the window
	/// with the box and whether any box is already past CLOSE, before the caller triggers the
	/// button action.
	/// </summary>
	private bool RetrieveNodeData(TreasureBoxNode node)
	{
		if (node.CacheData == null)
		{
			return false;
		}

		int boxId = node.CacheData.Id;

		treasureOpenWindowController.OpenFromTreasureMenu (node.CacheData, CheckOpeningBox(), (bool update) => {

			if (update)
			{
                
				m_FundagePanel.ValidAction( panel => panel.RefreshPanel() );
                StartCoroutine(InitTreasureList());
			}
		});
		return true;		
	}

	private void RemoveBox(int boxId)
	{
		boxDataList.RemoveAll((PBTreasureListResp.TreasureBox b)=>{
            return b.Id == boxId;
            });
	}

	/// <summary>
	/// True if at least one held box has a status other than CLOSE; false when no data is held.
	/// </summary>
	public bool CheckOpeningBox()
	{
		bool isOpening = false;

		if (boxDataList != null)
		{
			foreach(PBTreasureListResp.TreasureBox box in boxDataList)
			{
				if ( box.Status != PBTreasureListResp.TreasureBox.BoxStatus.CLOSE )
				{
					isOpening = true;
					break;
				}
			}
		}

		return isOpening;
	}

	/// <summary>
	/// Each call replaces the window's click callback; a click closes and hides the window before
	/// passing the button id on.
	/// </summary>
	public void OpenCmnMessageWin(string Title,string Message,CUICmnMessageWin.EButtonSet buttonSet = CUICmnMessageWin.EButtonSet.None, Action<int> callback = null)
	{
		cmnMessageWin.IsVisible = true;
		cmnMessageWin.TitleText = Title;
		cmnMessageWin.SetMessageText (0,Message) ;
		cmnMessageWin.ButtonSet = buttonSet;
		cmnMessageWin.OnButtonClickCallback = (int buttonId) =>
		{
			cmnMessageWin.Close(() => 
			{
				cmnMessageWin.IsVisible  = false;
                if (callback != null)
                {
				    callback(buttonId);
                }
			});
        };
        cmnMessageWin.Open();
	}

	public void CloseCmnMessageWin(Action callback)
	{
		cmnMessageWin.Close(() => 
		{
			cmnMessageWin.IsVisible  = false;
            if (callback != null)
            {
                callback.Invoke();
            }
		});			
	}



	public void Close()
	{
        BackHistoryManager.Instance.PopAction();
        gameObject.SetActive(false);
	}
}
