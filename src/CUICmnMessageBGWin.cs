/*
 * Extends the common message window with a background image that callers can read through BGImage
 * or replace with SetBG.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/*===========================================================================*/
/*! 共通メッセージ表示ウインドウ */
public class CUICmnMessageBGWin : CUICmnMessageWin
{
	/*=======================================================================*/
	/*  参照.                                                                */
	/*=======================================================================*/
	[SerializeField] private Image		m_BGImage				= null;		//!< 背景画像のイメージ.

	/*=======================================================================*/
	/*  公開.                                                                */
	/*=======================================================================*/
	//! 背景画像のImageを得る
	public Image BGImage
	{
		get
		{
			return m_BGImage;
		}
	}

	//! 背景画像をセット
	public void SetBG( Sprite		i_BGSprite )
	{
		// The sprite is assigned only when CheckValid on it returns true; otherwise the current
		// background stays.
		if( i_BGSprite.CheckValid() )
		{
			m_BGImage.sprite = i_BGSprite;
		}
	}
}
