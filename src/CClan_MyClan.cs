using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 所属クランのページ: emblems, member actions (greeting, player info)
/// </summary>
public class CClan_MyClan : CClan_Base
{
	[SerializeField] private Image m_MainEmblem = null;
	[SerializeField] private Image m_BgEmblem = null;
	[SerializeField] private CClan_EditPop m_PlayerInfoPop = null;

	public Sprite GetMainEmblemSprite()
	{
		return ( m_MainEmblem == null ) ? null : m_MainEmblem.sprite;
	}

	public Sprite GetBGEmblemSprite()
	{
		return ( m_BgEmblem == null ) ? null : m_BgEmblem.sprite;
	}

	/// <summary>
	/// メンバーのプレイヤー情報を開く (the member row's Hashtable goes to the popup as is)
	/// </summary>
	public void OpenPlayerInformation( Hashtable i_Req )
	{
		if( m_PlayerInfoPop == null ) return;
		m_PlayerInfoPop.SetData( i_Req );
		m_PlayerInfoPop.Open();
	}

	/// <summary>
	/// あいさつを送る: i_Req["playerid"] is the member's player id (boxed long)
	/// </summary>
	public void RequestClanGreeting( Hashtable i_Req )
	{
		if( i_Req == null || !i_Req.ContainsKey( "playerid" ) ) return;

		Pb.PBClanGreeting pb = new Pb.PBClanGreeting();
		pb.TargetPlayerId = (long)i_Req["playerid"];
		CWebSocketManager.Instance.Send( pb, this, ( i_Result, i_pbRespObj ) =>
		{
			bool ok = ( i_Result == EWebSockResult.Success ) && ( i_pbRespObj is Pb.PBClanGreetingResp );
			OpenCommonWindowOk( ok ? "あいさつしました。" : "あいさつできませんでした。", null );
		} );
	}
}
