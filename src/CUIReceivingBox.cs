using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 受け取りBOX画面: fetches the box from the server when it opens, lists it, picks up a row's item
/// with its button or every row with the receive button, and fetches the received log for the log tab
/// </summary>
public class CUIReceivingBox : MonoBehaviour
{
	[SerializeField] private CUICmnMessageWin m_CmnMessageWin = null;
	[SerializeField] private CScrollEx m_BoxScrollEx = null;	// 受信箱 (CUIReceivingBoxScrollExItemView)
	[SerializeField] private CScrollEx m_LogScrollEx = null;	// 受信済みログ (CUIReceivingBoxScrollEx_GetLogItemView)

	private readonly HashSet<Guid> m_SelectedIdSet = new HashSet<Guid>();
	private List<IUserReceiveBoxData> m_LogList = new List<IUserReceiveBoxData>();

	private void Start()
	{
		CSaveDataManager.Instance.GetUserDataReceiveBoxDataAsync( ( CUserData.EDBResult i_Result, List<IUserReceiveBoxData> i_List, int i_TotalCount ) =>
		{
			ShowList( CUIReceivingBoxScrollExItemView.EBoxType.NONE_GET_ITEM );
		} );
	}

	/// <summary>
	/// Builds the scroll's rows again (the scroll starts disabled and is first enabled here).
	/// </summary>
	private void ShowList( CUIReceivingBoxScrollExItemView.EBoxType i_BoxType )
	{
		bool bLog = ( i_BoxType == CUIReceivingBoxScrollExItemView.EBoxType.GETED_LOG );
		CScrollEx scrollEx = bLog ? m_LogScrollEx : m_BoxScrollEx;
		if( scrollEx == null ) return;
		if( !scrollEx.enabled ) { scrollEx.enabled = true; }
		else if( bLog ) { scrollEx.ChangeController<CUIReceivingBoxScrollEx_GetLogItemView>(); }
		else { scrollEx.ChangeController<CUIReceivingBoxScrollExItemView>(); }
	}

	/// <summary>
	/// The list of one box: the box in the user data's order, the log as the server sent it.
	/// </summary>
	private List<IUserReceiveBoxData> GetList( CUIReceivingBoxScrollExItemView.EBoxType i_BoxType )
	{
		if( i_BoxType == CUIReceivingBoxScrollExItemView.EBoxType.GETED_LOG ) return m_LogList;
		List<IUserReceiveBoxData> list = new List<IUserReceiveBoxData>();
		CSaveDataManager.Instance.UserData.ForEachReceiveBoxData( ( IUserReceiveBoxData i_Data ) =>
		{
			if( i_Data != null ) list.Add( i_Data );
			return true;
		} );
		return list;
	}

	public int GetNowScrollDataCount( CUIReceivingBoxScrollExItemView.EBoxType i_BoxType )
	{
		return GetList( i_BoxType ).Count;
	}

	public IUserReceiveBoxData GetScrollItemData( CUIReceivingBoxScrollExItemView.EBoxType i_BoxType, int i_Index )
	{
		List<IUserReceiveBoxData> list = GetList( i_BoxType );
		return ( 0 <= i_Index && i_Index < list.Count ) ? list[i_Index] : null;
	}

	public bool IsSelectedId( Guid i_Id )
	{
		return m_SelectedIdSet.Contains( i_Id );
	}

	/// <summary>
	/// A row's receive button: picks up that row's item.
	/// </summary>
	public void OnClick_GetClolumItem( IUserReceiveBoxData i_Data )
	{
		if( i_Data == null ) return;
		m_SelectedIdSet.Add( i_Data.Id );
		OnClick_Receive();
	}

	/// <summary>
	/// 受け取りボタン: picks up the row given (or, with none, every row); a row the server refuses
	/// for the cap gets the money-over warning
	/// </summary>
	public void OnClick_Receive()
	{
		if( m_SelectedIdSet.Count == 0 ) GetList( CUIReceivingBoxScrollExItemView.EBoxType.NONE_GET_ITEM ).ForEach( d => m_SelectedIdSet.Add( d.Id ) );
		if( m_SelectedIdSet.Count == 0 ) return;
		CSaveDataManager.Instance.PickUpUserDataReceiveBoxDataAsync( new List<Guid>( m_SelectedIdSet ), ( CUserData.EDBResult i_Result, List<KeyValuePair<Guid, CUserData.EDBResult>> i_ErrorList ) =>
		{
			m_SelectedIdSet.Clear();
			foreach( var error in i_ErrorList )
			{
				IUserReceiveBoxData data = CSaveDataManager.Instance.UserData.GetReceiveBoxData( error.Key );
				if( error.Value == CUserData.EDBResult.FailedLimitOver && data != null && data.GetItem( 0 ) != null )
				{
					CreateMoneyOverWarningWindow( data.GetItem( 0 ).ItemType );
					break;
				}
			}
			ShowList( CUIReceivingBoxScrollExItemView.EBoxType.NONE_GET_ITEM );
		} );
	}

	/// <summary>
	/// ログタブ: fetches the received log from the server and lists it
	/// </summary>
	public void OnClick_LogTab()
	{
		CSaveDataManager.Instance.GetUserDataReceivedDataHistoryAsync( ( CUserData.EDBResult i_Result, List<IUserReceiveBoxData> i_List, int i_TotalCount ) =>
		{
			m_LogList = i_List;
			ShowList( CUIReceivingBoxScrollExItemView.EBoxType.GETED_LOG );
		} );
	}

	/// <summary>
	/// 所持上限を超える時の警告
	/// </summary>
	public void CreateMoneyOverWarningWindow( EReceiveBoxItemType i_eType )
	{
		string name = ( i_eType == EReceiveBoxItemType.MEDAL ) ? "Medal" : "Gold";
		if( m_CmnMessageWin != null ) m_CmnMessageWin.OpenCommonWindowOk( "所持上限", "所持" + name + "の上限を超えるため受け取れません。" );
	}
}
