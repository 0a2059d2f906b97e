/*
 * Fills a chat product's title and voice line, either from shop scroll data or from a chat message
 * definition looked up by item id.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUIShopProductDetailChat : MonoBehaviour , IUIShopProductNodeBase
{
	/// <summary> キャラ名 タイトル </summary>
	[SerializeField]
	Text NameText;

	/// <summary> ボイス テキスト </summary>
	[SerializeField]
	Text VoiceText;
	
	/// <summary>
	/// 購入データ登録
	/// </summary>
	/// <param name="item">商品データ（他のタブと共通の構造）</param>
	public void SetData( CUIShopScrollData data )
	{
		// A bundle shows only its product name.
		if( data.ElementCount > 1 )
		{
			NameText.text = data.Name;
			VoiceText.text = string.Empty;
		}
		else
		{
			var cmd = data.GetChatItemDef();

			//キャラボイスの情報をdbから取得
			ICharacterDef charDef = null;
			if( cmd != null )
			{
				// The chat item's character type is converted to an id before the character
				// lookup. If either lookup fails, the title is blank and the product name fills
				// the voice line.
				int nCharacterType = CMonoSingleton<CResourceManager>.Instance.DB.CharacterTypeToId( cmd.Character );
				charDef = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef( nCharacterType );
			}

			if( cmd != null && charDef != null )
			{
				NameText.text = charDef.Name + " 専用ラジオチャット";
				VoiceText.text = cmd.Name;
			}
			else
			{
				NameText.text = string.Empty;
				VoiceText.text = data.Name;
			}
		}
	}

	public void SetData( int itemType , int itemId )
	{
		IChatMessageDef chatDef = CMonoSingleton<CResourceManager>.Instance.DB.GetChatMessageDef( itemId );

		if( chatDef != null )
		{
			NameText.text = chatDef.Name;
		}
		else
		{
			NameText.text = "取得エラー";
		}
	}
}
