/*
 * Lists the user's receive-box entries in the pooled scroll view and records which ones are
 * selected for pickup. Start reads the entries from save data, reverses them, passes them to
 * ScrollViewSetup and marks each one unselected. Items write their state through select and read
 * it back through getSelectState. The accept button picks up each selected entry, rebuilds the
 * list and raises m_onAcceptance; the select-all and deselect-all buttons only raise their events.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class CReservBoxScroll : AScrollView< IUserReceiveBoxData > {

	[SerializeField]
	private Button AcceptanceButton;
	[SerializeField]
	private Button AllSelectButton;
	[SerializeField]
	private Button AllDeselectButton;




	public event Action m_onAllSelect;
	public event Action m_onAcceptance;
	public event Action m_onAllDeselect;




	private CSaveDataManager savMan{ get { return CMonoSingleton<CSaveDataManager>.Instance; } }
	private CResourceManager resMan{ get { return CMonoSingleton<CResourceManager>.Instance; } }

	/// <summary>
	/// Listeners are added once per component. The select-all and deselect-all handlers call
	/// whoever is subscribed at the moment of the click.
	/// </summary>
	protected  override void Awake(){
		AcceptanceButton.onClick.AddListener(Acceptance);
		AllSelectButton.onClick.AddListener(delegate() {
			if(m_onAllSelect != null){
				m_onAllSelect();
			}
		});
		AllDeselectButton.onClick.AddListener(delegate() {
			if(m_onAllDeselect != null){
				m_onAllDeselect();
			}
		});
	}

	
	/// <summary>
	/// Selection state per entry, keyed by the data objects themselves. setData replaces it
	/// whenever the list is rebuilt.
	/// </summary>
	private Dictionary<IUserReceiveBoxData, bool> m_SelectStatelist =  new Dictionary<IUserReceiveBoxData, bool>();
	 
	// Use this for initialization
	protected override void Start () {
		base.Start();
		setData();
	}

	void setData(){
		List<IUserReceiveBoxData> l_list = new List<IUserReceiveBoxData>();
		savMan.UserData.ForEachReceiveBoxData(delegate(IUserReceiveBoxData data) {
			Debug.Log("受け取った後にコレが出てたらまだデータある"+ data.Title);
			l_list.Add(data);
			return true;
		});
		 
		// Reversed so entries appear in the opposite order from the save data's enumeration.
		l_list.Reverse();
		if(l_list == null){
			Debug.LogError("nullってる");
		}
		ScrollViewSetup(l_list);
		// Rebuilt after setup so every listed entry starts unselected; Add throws if the same
		// entry appears twice.
		m_SelectStatelist = new Dictionary<IUserReceiveBoxData, bool>();
		foreach(var item in l_list){
			m_SelectStatelist.Add(item, false);
		}
	}

	public void select(IUserReceiveBoxData data, bool IsSelect){
		// The indexer adds an entry that is not in the dictionary instead of throwing.
		m_SelectStatelist[data] = IsSelect;
	}

	void Sale(){
	}

	void Acceptance(){
		Debug.Log("受け取り処理実行");
		int acceptanceCount = 0;
		// The dictionary is only read here while pickups change the save data; setData replaces it
		// afterwards.
		foreach(var item in m_SelectStatelist)
		{
			if(item.Value){
				savMan.UserData.PickUpReceiveBoxData(item.Key.Id);//リスト削除notページングのJSONにはパラメーターいじれないので注意
				++acceptanceCount;
			}
		}
		 
		// Rebuilding from save data resets the selection before listeners are notified. The sound
		// plays only if at least one entry was picked up.
		setData();
		m_onAcceptance();

		//プレゼントが空ではないなら、プレゼントの獲得音を鳴らす
		if (0 < acceptanceCount)
		{
			CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Get);
		}
	}

	public bool getSelectState(IUserReceiveBoxData data){
		// An unknown entry counts as unselected.
		if(m_SelectStatelist.ContainsKey(data)){
			return m_SelectStatelist[data];
		}
		return false;
	}
	
	// Update is called once per frame
	internal override void Update () {
		base.Update();
	}
}
