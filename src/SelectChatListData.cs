/// <summary>
/// Chat message entry for the list and slot views, adding a picked flag, an owned flag and the shop
/// item that sells it.
/// </summary>
public class SelectChatListData : CUserChatMessageData
{
	public bool isPickuped
	{
		get;
		set;
	}

	public bool isUserHave
	{
		get;
		set;
	}

	public IShopItemDef ShopDef
	{
		get;
		set;
	}

	/// <summary>
	/// Built from owned user data, so it is always marked owned.
	/// </summary>
	public SelectChatListData(IUserChatMessageData data)
		: base(data)
	{
		isPickuped = false;
		isUserHave = true;
	}

	public SelectChatListData(IChatMessageDef def)
	{
		isPickuped = false;
		isUserHave = def.IsUserHave;
		chatMessageId = def.Id;
	}

	/// <summary>
	/// Owned exactly when no shop item is given; a null definition gives message id 0.
	/// </summary>
	public SelectChatListData(IChatMessageDef def, IShopItemDef shopDef)
	{
		isPickuped = false;
		ShopDef = shopDef;
		isUserHave = shopDef == null;
		if (def != null)
		{
			chatMessageId = def.Id;
		}
		else
		{
			chatMessageId = 0;
		}
	}
}
