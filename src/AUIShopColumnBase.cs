using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ショップの各ページ(列)の基底; also keeps the player's clan level that clan-limited products are shown against
/// </summary>
public abstract class AUIShopColumnBase : MonoBehaviour
{
	private static int s_PlayerClanLevel = 0;

	public static int PlayerClanLevel { get { return s_PlayerClanLevel; } }

	/// <summary>
	/// Set from the clan info reply.
	/// </summary>
	public static void registerPlayerClanLevelForShow( int i_Level )
	{
		s_PlayerClanLevel = i_Level;
	}

	/// <summary>
	/// このページに並べる商品の種類
	/// </summary>
	[SerializeField]
	protected EShopItemType m_ItemType;

	/// <summary>
	/// 商品一覧
	/// </summary>
	[SerializeField]
	protected CUIShopScrollController m_ScrollController;

	/// <summary>
	/// 商品ノードのボタンから購入を呼ぶショップ
	/// </summary>
	[SerializeField]
	protected CUIShopManager m_ShopManager;

	private bool m_IsSetNodeButton = false;

	/// <summary>
	/// ページが開かれた時の初期化
	/// </summary>
	public virtual void PageInit()
	{
		if( SingletonBase<ShopDataManager>.Instance.IsIniteShopData )
		{
			SetList();
			return;
		}
		// The server's shop list overwrites the shipped defs first; a refused list leaves the shipped ones.
		StartCoroutine( CMonoSingleton<CResourceManager>.Instance.SrvSynC_Shop( null , ( bool i_Success ) =>
		{
			SingletonBase<ShopDataManager>.Instance.InitializeFromLocalDef( SetList , null );
		} ) );
	}

	/// <summary>
	/// 購入後の更新
	/// </summary>
	public virtual void CallbackBuyAfter()
	{
		PageInit();
	}

	/// <summary>
	/// このページに並べる商品
	/// </summary>
	protected virtual List<CUIShopScrollData> GetDataList()
	{
		return SingletonBase<ShopDataManager>.Instance.GetScrollDataList( m_ItemType );
	}

	private void SetList()
	{
		m_ScrollController.SetDataList( GetDataList() );

		// 各ノードのボタンはショップの購入を呼ぶ
		if( m_IsSetNodeButton )
		{
			return;
		}
		m_IsSetNodeButton = true;
		foreach( var node in m_ScrollController.m_NodeBaseList )
		{
			CUIShopScrollNode shopNode = node as CUIShopScrollNode;
			node.GetComponent<Button>().onClick.AddListener( () => m_ShopManager.OnClickShopNode( shopNode ) );
		}
	}
}
