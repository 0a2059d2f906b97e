/// <summary>
/// Clothes entry for the scroll list, adding a picked flag and the character shown as wearing it.
/// </summary>
public class SelectClothesListData : CUserClothesData
{
	public bool isPickuped
	{
		get;
		set;
	}

	public ICharacterDef EquipCharaDef
	{
		get;
		set;
	}

	public SelectClothesListData(IUserClothesData data)
		: base(data)
	{
		isPickuped = false;
	}
}
