/*
 * Holds one received-box entry (id, receive and expiry dates, title, message and a list of
 * CReceiveBoxItem). It can be filled from another IUserReceiveBoxData, from either of two protobuf
 * messages, or from its own save string. MakeSaveDataString and ParseSaveDataString form a round
 * trip: each value is written as key#value and the pairs are joined by commas. Text and nested
 * item strings are Base64-encoded so their contents cannot hold those separators. Every
 * constructor leaves itemList allocated, which Equals, GetHashCode and the parser rely on.
 */
using System;
using System.Collections.Generic;


public class CUserReceiveBoxData : IUserReceiveBoxData
{
	public Guid		id;
	public DateTime	receiveDate;
	public DateTime	expireDate;
	public string	title;
	public string	message;
	/// <summary>
	/// Allocated by every constructor; Clear and CopyFrom empty it in place instead of replacing
	/// the list object.
	/// </summary>
	public List<CReceiveBoxItem>	itemList;
	
	
	/// <summary>
	/// Code page passed to the Base64 extensions for the title, the message and the nested item
	/// strings.
	/// </summary>
	private const string		BASE64_CODEPAGE = "UTF-8";
	/// <summary>
	/// Keys written before '#' in the save string; if one is renamed, strings saved under the old
	/// key are skipped by ParseSaveDataString.
	/// </summary>
	private const string		Str_MessageId		= "Id";
	private const string		Str_ReceiveDate		= "RcvDate";
	private const string		Str_ExpireDate		= "ExpDate";
	private const string		Str_Title			= "Title";
	private const string		Str_Message			= "Msg";
	private const string		Str_ItemListItem	= "Item";
	
	
	
	
	public CUserReceiveBoxData()
	{
		Clear();
	}
	
	public CUserReceiveBoxData( IUserReceiveBoxData i_Data )
	{
		CopyFrom( i_Data );
	}
	
	public CUserReceiveBoxData( Pb.PBReceiveItemBoxListResp.ReceiveItem i_pbData )
	{
		CopyFrom( i_pbData );
	}
	
	public CUserReceiveBoxData( Pb.PBReceiveItemHistoryListResp.ReceiveHistoryItem i_pbData )
	{
		CopyFrom( i_pbData );
	}
	
	
	
	
	//	プロパティ
	public Guid Id					{ get { return id; } }
	public DateTime ReceiveDate		{ get { return receiveDate; } }
	public DateTime ExpireDate		{ get { return expireDate; } }
	public string Title				{ get { return title; } }
	public string Message			{ get { return message; } }
	public int ItemCount			{ get { return ( ( itemList == null )?( 0 ):( itemList.Count ) ); } }
	
	
	public void Clear()
	{
		id			= Guid.Empty;
		receiveDate	= DateTime.MinValue;
		expireDate	= DateTime.MinValue;
		title		= string.Empty;
		message		= string.Empty;
		if ( itemList == null ){
			itemList	= new List<CReceiveBoxItem>();
		}else{
			itemList.Clear();
		}
	}
	
	/// <summary>
	/// Adds a new CReceiveBoxItem built from each source item rather than storing the source's
	/// objects; a null source resets this instance to the cleared state.
	/// </summary>
	public void CopyFrom( IUserReceiveBoxData i_Data )
	{
		if ( i_Data != null ){
			id			= i_Data.Id;
			receiveDate = i_Data.ReceiveDate;
			expireDate	= i_Data.ExpireDate;
			title		= i_Data.Title;
			message		= i_Data.Message;
			if ( itemList == null ){
				itemList	= new List<CReceiveBoxItem>();
			}else{
				itemList.Clear();
			}
			for ( int i = 0 ; i < i_Data.ItemCount ; i++ )
			{
				IReceiveBoxItem item	= i_Data.GetItem( i );
				CReceiveBoxItem copyed	= new CReceiveBoxItem( item );
				itemList.Add( copyed );
			}
		}else{
			Clear();
		}
	}
	
	/// <summary>
	/// Requires the exact same runtime type, then compares every field and the items pairwise by
	/// index, so the same items in a different order are unequal.
	/// </summary>
	public override bool Equals( object i_Obj )
	{
		if ( i_Obj == null ){
			return false;
		}
		
		if ( GetType() != i_Obj.GetType() ){
			return false;
		}
		
		CUserReceiveBoxData	other = (CUserReceiveBoxData)i_Obj;
		if ( id 		!= other.id			)	return	false;
		if ( receiveDate!= other.receiveDate)	return	false;
		if ( expireDate	!= other.expireDate	)	return	false;
		if ( title		!= other.title		)	return	false;
		if ( message	!= other.message	)	return	false;
		
		int		itemCount = itemList.Count;
		if ( itemCount != other.itemList.Count ){
			return false;
		}
		
		for ( int i = 0 ; i < itemCount ; i++ )
		{
			CReceiveBoxItem thisItem  = itemList[ i ];
			CReceiveBoxItem otherItem = other.itemList[ i ];
			
			if ( !thisItem.Equals( otherItem )){
				return false;
			}
		}
		
		return true;
	}

	/// <summary>
	/// Only the item count is mixed in, not the items themselves, which keeps the hashes of any two
	/// instances that Equals accepts identical.
	/// </summary>
	public override int GetHashCode()
	{
		return	id.GetHashCode()
				^ receiveDate.GetHashCode()
				^ expireDate.GetHashCode()
				^ title.GetHashCode()
				^ message.GetHashCode()
				^ itemList.Count.GetHashCode();
	}
	
	
	/// <summary>
	/// Returns null instead of throwing for an index outside 0..ItemCount-1; the returned item is
	/// the stored instance.
	/// </summary>
	public IReceiveBoxItem GetItem( int i_Index )
	{
		if ( itemList == null ){
			return null;
		}
		if ( i_Index < 0 || itemList.Count <= i_Index ){
			return	null;
		}
		
		return	itemList[ i_Index ];
	}
	
	
	
	/// <summary>
	/// With one item the result looks like
	/// Id#&lt;guid&gt;,RcvDate#&lt;ticks&gt;,ExpDate#&lt;ticks&gt;,Title#&lt;b64&gt;,Msg#&lt;b64&gt;,Item#&lt;b64&gt;;
	/// dates are stored as raw Ticks, so their DateTimeKind is not kept.
	/// </summary>
	public string MakeSaveDataString()
	{
		string	saveStr = string.Empty;
		saveStr	+= Str_MessageId	+	'#'		+	id.ToString();
		saveStr	+= ','	+	Str_ReceiveDate	+	'#'		+	receiveDate.Ticks.ToString();
		saveStr	+= ','	+	Str_ExpireDate	+	'#'		+	expireDate.Ticks.ToString();
		saveStr	+= ','	+	Str_Title		+	'#'		+	title.Base64Encode( BASE64_CODEPAGE );
		saveStr	+= ','	+	Str_Message		+	'#'		+	message.Base64Encode( BASE64_CODEPAGE );
		
		foreach( var item in itemList )
		{
			string	itemStr = item.MakeSaveDataString();
			// The item's whole save string is encoded as one value so that its own commas and '#'
			// stay inside a single field.
			saveStr	+= ','	+	Str_ItemListItem	+	'#'		+	itemStr.Base64Encode( BASE64_CODEPAGE );
		}
		
		return	saveStr;
	}
	
	/// <summary>
	/// Fills only the fields whose keys appear and appends parsed items to itemList; entries
	/// without exactly one '#' or with an unknown key are skipped. It returns true only when an id
	/// other than Guid.Empty was read; otherwise, including for null or empty input, the instance
	/// is cleared and false is returned.
	/// </summary>
	public bool ParseSaveDataString( string i_Str )
	{
		if ( !string.IsNullOrEmpty( i_Str ) )
		{
			string[]	dataList = i_Str.Split( ',' );
			foreach( var item in dataList )
			{
				string[]	valueList = item.Split( '#' );
				if ( valueList.Length != 2 )	continue;
				
				if ( valueList[0] == Str_MessageId ){
					id	= new Guid( valueList[1] );
				}
				else
				if ( valueList[0] == Str_ReceiveDate ){
					receiveDate	= new DateTime( valueList[1].ToLong() );
				}
				else
				if ( valueList[0] == Str_ExpireDate ){
					expireDate	= new DateTime( valueList[1].ToLong() );
				}
				else
				if ( valueList[0] == Str_Title ){
					title = valueList[1].Base64Decode( BASE64_CODEPAGE );
				}
				else
				if ( valueList[0] == Str_Message ){
					message = valueList[1].Base64Decode( BASE64_CODEPAGE );
				}
				else
				if ( valueList[0] == Str_ItemListItem ){
					string	itemStr = valueList[1].Base64Decode( BASE64_CODEPAGE );
					
					CReceiveBoxItem	boxItem = new CReceiveBoxItem();
					// An item whose own parse fails is dropped without failing the whole entry.
					if ( boxItem.ParseSaveDataString( itemStr ) ){
						itemList.Add( boxItem );
					}
				}
			}
			
			if ( id != Guid.Empty ){
				return	true;
			}
		}
		
		Clear();
		return	false;
	}
	
	

	//	Pb から変換
	public void CopyFrom( Pb.PBReceiveItemBoxListResp.ReceiveItem i_pbData )
	{
		Clear();
		if ( i_pbData.CheckNull() ){
			return;
		}
		
		id						= CSystemManager.ToGuid( i_pbData.Id );
		title					= i_pbData.Name;
		message					= i_pbData.Description;
		// Protobuf values are taken as tick counts and marked UTC; a negative ExpireDate maps to
		// DateTime.MinValue, the same value Clear uses.
		receiveDate				= new DateTime( i_pbData.DistributionDate, 	DateTimeKind.Utc );
		if ( i_pbData.ExpireDate < 0 ){
			expireDate			= DateTime.MinValue;
		}
		else{
			expireDate			= new DateTime( i_pbData.ExpireDate,		DateTimeKind.Utc );
		}
		
		// Each protobuf entry carries one item, so after this path the list holds exactly one
		// entry.
		CReceiveBoxItem	item 	= new CReceiveBoxItem();
		EReceiveBoxItemType	t 	= GetTALLERIARecvItemTypeFromPB( i_pbData.ItemType );
		
		item.eItemType			= t;
		item.itemId				= i_pbData.MasterId;
		item.count				= i_pbData.Num;
		
		itemList.Add( item );
	}
	
	public void CopyFrom( Pb.PBReceiveItemHistoryListResp.ReceiveHistoryItem i_pbData )
	{
		Clear();
		if ( i_pbData.CheckNull() ){
			return;
		}
		
		// A fresh random id is made on every call, so converting the same history entry twice
		// gives instances that Equals treats as different; expiry stays at DateTime.MinValue.
		id				= Guid.NewGuid();
		title			= i_pbData.Name;
		message			= i_pbData.Description;
		receiveDate		= new DateTime( i_pbData.ReceiveDate, DateTimeKind.Utc );
		expireDate		= DateTime.MinValue;
		
		CReceiveBoxItem	item 	= new CReceiveBoxItem();
		EReceiveBoxItemType	t 	= GetTALLERIARecvItemTypeFromPB( i_pbData.ItemType );
		
		item.eItemType			= t;
		item.itemId				= i_pbData.MasterId;
		item.count				= i_pbData.Num;
		
		itemList.Add( item );
	}
	
	
	/// <summary>
	/// Any protobuf value not listed falls through to Unknown, the same result as ITEM_TYPE_NONE.
	/// </summary>
	public static EReceiveBoxItemType GetTALLERIARecvItemTypeFromPB( int i_ItemTypePB )
	{
		EReceiveBoxItemType	et 	= EReceiveBoxItemType.Unknown;
		switch ( i_ItemTypePB )
		{
			case (int)Pb.ItemType.ITEM_TYPE_BOOST:			et	= EReceiveBoxItemType.BOOST;		break;
			case (int)Pb.ItemType.ITEM_TYPE_MATERIAL:		et	= EReceiveBoxItemType.MATERIAL;		break;
			case (int)Pb.ItemType.ITEM_TYPE_RADIO:			et	= EReceiveBoxItemType.RADIO;		break;
			case (int)Pb.ItemType.ITEM_TYPE_MAP:			et	= EReceiveBoxItemType.MAP;			break;
			case (int)Pb.ItemType.ITEM_TYPE_WEAPON:			et	= EReceiveBoxItemType.WEAPON;		break;
			case (int)Pb.ItemType.ITEM_TYPE_COSTUME:		et	= EReceiveBoxItemType.COSTUME;		break;
			case (int)Pb.ItemType.ITEM_TYPE_MEDAL:			et	= EReceiveBoxItemType.MEDAL;		break;
			case (int)Pb.ItemType.ITEM_TYPE_GIFT_GOLD:		et	= EReceiveBoxItemType.GIFT_GOLD;	break;
			case (int)Pb.ItemType.ITEM_TYPE_GACHA_TICKET:	et	= EReceiveBoxItemType.GACHA_TICKET;	break;
			case (int)Pb.ItemType.ITEM_TYPE_EXP:			et	= EReceiveBoxItemType.EXP;			break;
			case (int)Pb.ItemType.ITEM_TYPE_CHIP:			et	= EReceiveBoxItemType.CHIP;			break;
			case (int)Pb.ItemType.ITEM_TYPE_CHARACTER:		et	= EReceiveBoxItemType.Character;	break;
			case (int)Pb.ItemType.ITEM_TYPE_PAID_GOLD:		et	= EReceiveBoxItemType.PAID_GOLD;	break;
			case (int)Pb.ItemType.ITEM_TYPE_NONE:			et	= EReceiveBoxItemType.Unknown;		break;
		}
		
		return	et;
	}
}
