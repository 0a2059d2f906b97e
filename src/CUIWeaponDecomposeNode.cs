/*
 * Fills one decomposition result entry with an icon or a placeholder, the count shown as "×" plus
 * the number (e.g. 3 gives "×3"), name, rarity text and an optional sub-icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUIWeaponDecomposeNode : MonoBehaviour 
{
	[SerializeField] private Image icon;
	[SerializeField] private Text CountText;
	[SerializeField] private Text NameText;
	[SerializeField] private Image EmptyImage;
	[SerializeField] private Text RarityText;
	[SerializeField] private Image SubIcon;

	public void SetData( string iconPath , int cnt , string name , string rarityText = "" , Sprite subIconSprite = null ) {
		//アイテムアイコンがないときは代わりの素材を出す（多分どっかで使ってる）
		if( !string.IsNullOrEmpty( iconPath ) )
		{
			// The sprite loads asynchronously and the placeholder is hidden; with no path the
			// placeholder shows and the icon is hidden.
			CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync( iconPath , icon );
			EmptyImage.ValidAction( ( Image img ) => { img.gameObject.SetActive( false ); } );
		}
		else
		{
			EmptyImage.ValidAction( ( Image img ) => { img.gameObject.SetActive( true  ); } );
			icon.gameObject.SetActive( false );
		}

		CountText.ValidAction( ( Text txt ) => { txt.text = "×" + cnt.ToString();			} );
		NameText .ValidAction( ( Text txt ) => { txt.text = name;							} );
		RarityText   .ValidAction( ( Text txt ) => { txt.text = rarityText;						} );

		if( SubIcon != null )
		{
			// With no sprite the sub-icon is hidden, so a reused row doesn't keep an old one.
			if( subIconSprite != null )
			{
				SubIcon.gameObject.SetActive( true );
				SubIcon.sprite = subIconSprite;
			}
			else
			{
				SubIcon.gameObject.SetActive( false );
			}
		}
	}
	
}
