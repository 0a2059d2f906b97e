using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 受け取りBOX画面: the not-yet-received list and the received log, from the user data; items the
/// player taps are marked selected for receiving
/// </summary>
public class CUIReceivingBox : MonoBehaviour
{
	[SerializeField] private CUICmnMessageWin m_CmnMessageWin = null;

	private readonly HashSet<Guid> m_SelectedIdSet = new HashSet<Guid>();

	/// <summary>
	/// The list of one box, in the user data's order.
	/// </summary>
	private List<IUserReceiveBoxData> GetList( CUIReceivingBoxScrollExItemView.EBoxType i_BoxType )
	{
		List<IUserReceiveBoxData> list = new List<IUserReceiveBoxData>();
		bool bLog = ( i_BoxType == CUIReceivingBoxScrollExItemView.EBoxType.GETED_LOG );
		CSaveDataManager.Instance.UserData.ForEachReceiveBoxData( ( IUserReceiveBoxData i_Data ) =>
		{
			if( i_Data != null && IsReceived( i_Data ) == bLog ) list.Add( i_Data );
			return true;
		} );
		return list;
	}

	private static bool IsReceived( IUserReceiveBoxData i_Data )
	{
		return i_Data.ItemCount <= 0;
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
	/// Toggles the row's selection for receiving.
	/// </summary>
	public void OnClick_GetClolumItem( IUserReceiveBoxData i_Data )
	{
		if( i_Data == null ) return;
		if( !m_SelectedIdSet.Remove( i_Data.Id ) ) m_SelectedIdSet.Add( i_Data.Id );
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
