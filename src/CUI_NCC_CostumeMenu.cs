using UnityEngine;

/// <summary>
/// Base for costume menus (character custom and item box); the defaults mean an empty list and no
/// preview until a subclass overrides them.
/// </summary>
public class CUI_NCC_CostumeMenu : CMonoBehaviour
{
	public virtual int GetNowScrollDataCount()
	{
		return 0;
	}

	public virtual CNCC_ItemData_Base GetScrollItemData( int index )
	{
		return null;
	}

	public virtual CNCC_ItemData_Base GetPreviewItemDate()
	{
		return null;
	}

	/// <summary>
	/// 装備しているキャラクターID (0: nobody)
	/// </summary>
	public virtual int GetEquipdCharacterId( int i_ClothesDefId )
	{
		return 0;
	}

	protected virtual void ApplyLocalListDispOffNewFlag( CUI_NCC_CostumeItem i_Item )
	{
	}

	/// <summary>
	/// Clears the new mark once: saves the flag, hides the icon, then lets the subclass clear its
	/// cached copy. Null data or an already seen costume does nothing.
	/// </summary>
	protected void DispOffNewMarkToSave( IUserClothesData i_UserClothesData, CUI_NCC_CostumeItem i_Item )
	{
		if( i_UserClothesData == null )
		{
			return;
		}
		if( CSaveDataManager.Instance.UserData.IsClothesNew( i_UserClothesData.ClothesId ) )
		{
			CSaveDataManager.Instance.UserData.SetClothesNew( i_UserClothesData.ClothesId, false );
			CSaveDataManager.Instance.SaveUserData();
			i_Item.SetActiveNewIcon( false, CUI_NewDispItem.NEW_MARK_TYPES.GET_ITEM );
			ApplyLocalListDispOffNewFlag( i_Item );
		}
	}
}
