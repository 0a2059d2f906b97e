/*
 * Builds clan search requests from either a keyword or three dropdown conditions, sends them, and
 * passes the results to a separate list frame. Initialize fills the dropdowns from CGameInfo_Clan
 * once. The toggle handlers switch m_TermsType, and OnSearch reads it to choose which keys go into
 * the request table. RequestClanSearch maps that table onto a PBClanSearch, and ReceiveClanSearch
 * turns each returned clan into a Hashtable row for m_SearchList. The condition popup sets
 * m_TermsType to true when it opens and back to false when it closes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Pb;

public class CClan_ClanSearchControl : CClan_BaseFrame
{
	[SerializeField]	private InputField m_KeywordField = null;
	[SerializeField]	private Dropdown m_FrequencyDropdown = null;
	[SerializeField]	private Dropdown m_LocationDropdown = null;
	[SerializeField]	private Dropdown m_MemberNumDropdown = null;
	[SerializeField]	private GameObject m_SearchTerms = null;
	[SerializeField]	private GameObject m_SearchKeyword = null;
	[SerializeField]	private CClan_BaseFrame m_SearchList = null;
	[SerializeField]	private CClan_ButtonToggle m_SearchButton = null;
	[SerializeField]	private CUICmnMessageWin m_SerchWindow = null;
	[SerializeField]	private Text m_SerchWord = null;
	private string m_saveSerchWord = null;

	/// <summary>
	/// True selects condition search and false selects keyword search. Only OnSearch reads it.
	/// </summary>
	private bool m_TermsType = false;

	private bool m_Initialize = false;

	// ------------------------------------------------------------
	// MonoBehaviour
	public void Awake()
	{
		Initialize();
	}

	protected void Initialize()
	{
		if (m_Initialize) {
			return;
		}
		if (m_FrequencyDropdown) {
			m_FrequencyDropdown.ClearOptions();
			List<string> frequencyList = new List<string>();
			for (int i=0; i<CGameInfo_Clan.GetFrequencyStringNum(); ++i) {
				frequencyList.Add(CGameInfo_Clan.GetFrequencyString(i));
			}
			m_FrequencyDropdown.AddOptions(frequencyList);
		}
		if (m_LocationDropdown) {
			m_LocationDropdown.ClearOptions();
			List<string> locationList = new List<string>();
			for (int i=0; i<CGameInfo_Clan.GetLocationStringNum(); ++i) {
				// Location names start at index 1, so dropdown entry n shows location n+1.
				// OnSearch adds 1 back to match.
				locationList.Add(CGameInfo_Clan.GetLocationString(i+1));
			}
			m_LocationDropdown.AddOptions(locationList);

			// Selects entry 12, which is location 13 after the shift. That is the same value
			// OnSearch sends when the dropdown is absent.
			m_LocationDropdown.value = 12;
		}
		if (m_MemberNumDropdown) {
			m_MemberNumDropdown.ClearOptions();
			List<string> membersTermsList = new List<string>();
			for (int i=0; i<CGameInfo_Clan.GetMembersTermsStringNum(); ++i) {
				membersTermsList.Add(CGameInfo_Clan.GetMembersTermsString(i));
			}
			m_MemberNumDropdown.AddOptions(membersTermsList);
		}

		m_TermsType = false;
		
		m_Initialize = true;
	}
	
	public override void Open()
	{
		Initialize();
		base.Open();
	}

	public override void SetData(Hashtable data)
	{
	}

	public void OnTerms(Toggle toggle)
	{
		// A toggle turning off is ignored, so only the newly selected toggle sets the mode.
		if (!toggle || !toggle.isOn) {
			return;
		}
		// 条件検索にトグル
		m_TermsType = true;
		Open();
	}

	public void OnKeyword(Toggle toggle)
	{
		if (!toggle || !toggle.isOn) {
			return;
		}
		// キーワード検索にトグル
		m_TermsType = false;
		Open();
	}

	public void OnKeywordEdit()
	{
		if (!m_KeywordField) {
			return;
		}
		if (m_SearchButton) {
			// A non-empty keyword calls OnRelease on the search button, and an empty one calls
			// OnClick.
			if (m_KeywordField.text != string.Empty) {
				m_SearchButton.OnRelease();
			}
			else {
				m_SearchButton.OnClick();
			}
		}
	}
	
	public void OnSearch()
	{
		Hashtable data = new Hashtable();

		if (m_TermsType) {
			// Frequency and member indices are sent as they are; location gets +1 to undo the
			// offset. Missing dropdowns fall back to 0, 13 and 4.
			data["frequency"] = (!m_FrequencyDropdown) ? 0 : m_FrequencyDropdown.value;
			data["location"] = (!m_LocationDropdown) ? 13 : m_LocationDropdown.value+1;
			data["member"] = (!m_MemberNumDropdown) ? 4 : m_MemberNumDropdown.value;
			// The heading is built from the same values the request will carry, passed back
			// through the CGameInfo_Clan getters.
			m_SerchWord.text = string.Format("条件「{0}」「{1}」「{2}」の検索結果が出ました", CGameInfo_Clan.GetFrequencyString((int)data["frequency"]), CGameInfo_Clan.GetLocationString((int)data["location"]), CGameInfo_Clan.GetMembersTermsString((int)data["member"]));
		}
		else {
			data["keyword"] = (!m_KeywordField) ? string.Empty : m_KeywordField.text;
			m_SerchWord.text = null;
			// Reads m_KeywordField.text directly rather than the "keyword" value stored above.
			m_SerchWord.text = string.Format("「{0}」で以下の検索結果が出ました", m_KeywordField.text);
		}

		RequestClanSearch(data);
	}

	protected void RequestClanSearch(Hashtable data)
	{
		PBClanSearch request = new PBClanSearch();
		// Each missing key becomes null or a NO_ value, so a keyword search sends no conditions
		// and a condition search sends a null keyword. The ints are cast straight to the enums, so
		// dropdown order must match the enum values.
		request.Keyword = (!data.ContainsKey("keyword")) ?
			null : data["keyword"].ToString();
		request.frequency = (!data.ContainsKey("frequency")) ?
			PBClanSearch.Frequency.NO_FREQUENCY : (PBClanSearch.Frequency)data["frequency"];
		request.place = (!data.ContainsKey("location")) ?
			PBClanSearch.Place.NO_PLACE : (PBClanSearch.Place)data["location"];
		request.member_num = (!data.ContainsKey("member")) ?
			PBClanSearch.MemberNum.NO_MEMBER_NUM : (PBClanSearch.MemberNum)data["member"];

		StartCoroutine(RequestServerAccess(
			request,
			ReceiveClanSearch,
			FailedClanSearch
		));
	}

	protected void FailedClanSearch()
	{
	}

	protected void ReceiveClanSearch(System.Object obj)
	{
		PBClanSearchResp response = obj as PBClanSearchResp;
		switch (response.status) {
		// All three success statuses take the same path. An empty ClanList gives an empty list,
		// and the list frame is still opened.
		case PBClanSearchResp.Status.SUCCESS:
		case PBClanSearchResp.Status.SUCCESS_DATA_NOT_FOUND:
		case PBClanSearchResp.Status.SUCCESS_TOO_MANY_SEARCH_RESULTS:
			{
				if (m_SearchList) {
					Hashtable listData = new Hashtable();
					List<Hashtable> searchList = new List<Hashtable>();
					response.ClanList.ForEach(clan => {
						Hashtable unitData = new Hashtable();
						unitData["name"] = clan.Name;
						unitData["motto"] = clan.Motto;
						unitData["member_now"] = clan.MemberNum;
						unitData["member_max"] = clan.MemberMaxNum;
						// Each field is stored both as its numeric id and as its display string.
						unitData["location_id"] = (int)clan.place;
						unitData["location"] = CGameInfo_Clan.GetLocationString((int)clan.place);
						unitData["frequency_id"] = (int)clan.frequency;
						unitData["frequency"] = CGameInfo_Clan.GetFrequencyString((int)clan.frequency);
						unitData["requirement_id"] = (int)clan.requirement;
						unitData["requirement"] = CGameInfo_Clan.GetRequirementString((int)clan.requirement);
						unitData["apply"] = clan.ApplyFlg;
						unitData["clan_id"] = clan.ClanId;
						unitData["clan_point"] = clan.ClanPoint;
						unitData["bg_emblem_path"] = clan.BgEmblemPath;
						unitData["main_emblem_path"] = clan.MainEmblemPath;
						searchList.Add(unitData);
					});
					listData["list"] = searchList;
					m_SearchList.SetData(listData);
					m_SearchList.Open();
				}
			}
			break;
		case PBClanSearchResp.Status.ERROR_INVALID_SEARCH_VALUE:
			OpenCommonWindowOk( "検索に不正な値が使用されています。", ()=>{} );
			break;
		case PBClanSearchResp.Status.ERROR_HAVE_JOINED:
			OpenCommonWindowOk( "すでにクランに所属しています。\nクランページに移動します。", ()=>{ CGameInfo_Clan.ReloadClanRoot(); } );
			break;
		case PBClanSearchResp.Status.FAILURE:
			OpenCommonWindowOk( "不明なエラー", ()=>{} );
			break;
		}
	}

	/// ---------------------------------------------------
	/// 検索条件ポップアップ

	/// <summary>
	/// 条件設定画面ポップアップ
	/// </summary>
	public void OpenSerchConditionWindow(){
		// The popup's close callback sets this back to false. A search made after the popup closes
		// uses keyword mode unless a toggle changes it.
		m_TermsType = true;
		Openm_SerchWindowOk("SerchCondition",()=>{});
	}

	protected IEnumerator OpenWindowInternal(string  message, CUICmnMessageWin.EButtonSet buttonset, System.Action<int> callback)
	{
		if (!m_SerchWindow) {
			yield break;
		}
		// Message 0 gets the text and message 1 is cleared before the window opens.
		m_SerchWindow.IsVisible = true;
		m_SerchWindow.SetMessageText(0, message);
		m_SerchWindow.SetMessageText(1, string.Empty);
		m_SerchWindow.ButtonSet = buttonset;
		
		m_SerchWindow.OnButtonClickCallback = (buttonId) => {
			// The caller's callback runs inside Close's completion, and the window is hidden only
			// after that.
			m_SerchWindow.Close(() => {
				m_TermsType = false;
				callback(buttonId);
				m_SerchWindow.IsVisible = false;
			});
		};
		
		m_SerchWindow.Open();
		
		// 選択が終わるまでブロック
		while(m_SerchWindow.WindowState != CUICmnMessageWin.EWindowState.Closed) 
		{
			yield return null;
		}
	}
	
	public void Openm_SerchWindowOk( string message, System.Action okCallback ){
		// Adapts okCallback, which takes no arguments, to the button-id callback and ignores the
		// id.
		StartCoroutine( OpenWindowInternal( message, CUICmnMessageWin.EButtonSet.Ok, (buttonId) => { okCallback(); } ) );
	}
}
