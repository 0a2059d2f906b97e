using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 所属クランのページ (CClan_Belong's base frame): name, emblems, the clan's information and the
/// member rows; member actions (greeting, player info)
/// </summary>
public class CClan_MyClan : CClan_BaseFrame
{
	[SerializeField] private Text m_ClanName = null;
	[SerializeField] private Image m_MainEmblem = null;
	[SerializeField] private Image m_BgEmblem = null;
	[SerializeField] private CClan_BaseFrame m_InformationView = null;	// CClan_MainInformationView
	[SerializeField] private GameObject m_ListUnit = null;				// CClan_MemberUnit
	[SerializeField] private Transform m_TreeRoot = null;

	private CClan_Belong m_Belong = null;

	/// <summary>
	/// i_Data: "root" the CClan_Belong, "info" the clan, "members" the rows
	/// </summary>
	public override void SetData( Hashtable i_Data )
	{
		m_Belong = i_Data["root"] as CClan_Belong;
		Hashtable info = ( i_Data["info"] as Hashtable ) ?? new Hashtable();
		if( m_ClanName != null ) m_ClanName.text = ( info["name"] ?? string.Empty ).ToString();
		SetEmblem( m_MainEmblem, info["main_emblem_path"] as string );
		SetEmblem( m_BgEmblem, info["bg_emblem_path"] as string );
		if( m_InformationView != null ) m_InformationView.SetData( info );

		if( m_TreeRoot )
		{
			for( int i = m_TreeRoot.childCount - 1; i >= 0; --i )
			{
				Destroy( m_TreeRoot.GetChild( i ).gameObject );
			}
		}
		List<Hashtable> members = i_Data["members"] as List<Hashtable>;
		if( members == null ) return;
		foreach( Hashtable member in members )
		{
			GameObject unitObject = Instantiate( m_ListUnit );
			CClan_MemberUnit unit = unitObject.GetComponent<CClan_MemberUnit>();
			if( !unit )
			{
				Destroy( unitObject );
				continue;
			}
			member["root"] = this;
			unitObject.SetActive( true );
			unit.SetUnitData( member );
			unit.transform.SetParent( m_TreeRoot );
			unit.transform.localScale = Vector3.one;
		}
	}

	// An empty path keeps the prefab's sprite.
	private void SetEmblem( Image i_Image, string i_Path )
	{
		if( i_Image == null || string.IsNullOrEmpty( i_Path ) ) return;
		i_Image.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>( i_Path );
	}

	public Sprite GetMainEmblemSprite()
	{
		return ( m_MainEmblem == null ) ? null : m_MainEmblem.sprite;
	}

	public Sprite GetBGEmblemSprite()
	{
		return ( m_BgEmblem == null ) ? null : m_BgEmblem.sprite;
	}

	/// <summary>
	/// メンバーのプレイヤー情報を開く: the clan page's member pop-up, with the viewer's role
	/// </summary>
	public void OpenPlayerInformation( Hashtable i_Req )
	{
		if( m_Belong != null ) m_Belong.OpenMemberPop( i_Req );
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
			OpenCommonWindowOk( ok ? "あいさつしました。" : "あいさつできませんでした。", () => {} );
		} );
	}
}
