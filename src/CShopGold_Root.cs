using System;
using UnityEngine;

/// <summary>
/// Gold購入画面のルート: buys an in-app product by its id through the store (which answers unpaid
/// unless a purchase succeeds) and sends the receipt to the server
/// </summary>
public class CShopGold_Root : MonoBehaviour
{
	[SerializeField] private CUICmnMessageWin m_CmnMessageWin = null;

	public void OpenCommonWindowOk( string i_Message, Action i_OkCallback )
	{
		if( m_CmnMessageWin == null ) { if( i_OkCallback != null ) i_OkCallback(); return; }
		m_CmnMessageWin.OpenCommonWindowOk( string.Empty, i_Message, i_OkCallback );
	}

	public void RequestBuy( EIAPID i_ApiId )
	{
		Purchaser.Instance.BuyProductID( i_ApiId.ToString(),
			( product ) =>
			{
				Purchaser.Instance.SendPurchase( product, ( status ) =>
				{
					OpenCommonWindowOk( ( status == Pb.PBPaymentStartResp.Status.SUCCESS ) ? "購入しました。" : "購入に失敗しました。", null );
				} );
			},
			( product, reason ) =>
			{
				OpenCommonWindowOk( "購入に失敗しました。", null );
			} );
	}
}
