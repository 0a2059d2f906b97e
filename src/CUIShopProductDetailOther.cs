/*
 * Shows a boost or other item with its icon, its name, and an optional description and count. Both
 * SetData overloads end in SetDataText, which hides the description or count object when that text
 * is null or empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUIShopProductDetailOther : MonoBehaviour , IUIShopProductNodeBase
{
	/// <summary> 画像</summary>
	[SerializeField]
	Image ItemImage;

	/// <summary> 個数 </summary>
	[SerializeField]
	Text CountText;

	/// <summary> 名前 </summary>
	[SerializeField]
	Text NameText;
	
	/// <summary> 説明 </summary>
	[SerializeField]
	Text descriptionText;

	public void SetData( CUIShopScrollData data )
	{
		// A bundle of several elements uses the product's own name, icon and description, with no
		// count line.
		if( data.ElementCount > 1 )
		{
			//複数あれば
			SetDataText( data.Name , data.IconResPath , data.Description , string.Empty );
		}
		else
		{
			IBoostItemDef cmd = data.GetBoostItemDef();
			// A single boost takes its icon and description from its definition. The name comes
			// from the definition only when the element count is 1; a pack of 5, for example,
			// keeps the product name.
			if( cmd != null && data.GetElement( 0 ).Count == 1 )
			{
				SetDataText( cmd.Name , cmd.IconResPath , cmd.Description , data.GetCountText() );
			}
			else if( cmd != null )
			{
				SetDataText( data.Name , cmd.IconResPath , cmd.Description , data.GetCountText() );
			}
			else
			{
				SetDataText( data.Name , data.IconResPath , data.Description , data.GetCountText() );
			}
		}
	}

	public void SetData( int itemType , int itemId )
	{
		ERewardItemType rewardType = ( ERewardItemType )itemType;

		string name = RewardUtility.GetRewardItemName( rewardType , itemId );
		string iconPath = RewardUtility.GetSpritIconPath( rewardType , itemId );
		// This count is how many the user holds, not a pack size. Only BOOST rewards fetch a
		// description.
		int count = RewardUtility.GetUserHaveCount( rewardType , itemId );
		string description = string.Empty;

		if( itemType == ( int )ERewardItemType.BOOST )
		{
			description = CMonoSingleton<CResourceManager>.Instance.DB.GetBoostItemDef( itemId ).Description;
		}

		string countText = "所持数 " + count + "個";

		SetDataText( name , iconPath , description , countText );
	}

	private void SetDataText( string name , string iconPath , string description , string countText )
	{
		NameText.text = name;
		// The icon loads asynchronously, so it can appear after the texts.
		CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync( iconPath , ItemImage , true );
		if( string.IsNullOrEmpty( description ) )
		{
			descriptionText.gameObject.SetActive( false );
		}
		else
		{
			descriptionText.text = description;
			descriptionText.gameObject.SetActive( true );
		}


		if( string.IsNullOrEmpty( countText ) )
		{
			CountText.gameObject.SetActive( false );
		}
		else
		{
			CountText.text = countText;
			CountText.gameObject.SetActive( true );
		}
	}
}
