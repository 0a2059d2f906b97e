/*
 * Holds one receive-box entry (type, id, count) that can be copied from any IReceiveBoxItem and
 * written to or read from a flat text form. MakeSaveDataString writes comma-separated key#value
 * pairs, and ParseSaveDataString reads them back. When the parsed result has no known type or no
 * positive count, ParseSaveDataString clears the instance and returns false.
 */
using UniLinq;
using SmartFormat.Core.Parsing;

[System.Serializable]
public class CReceiveBoxItem : IReceiveBoxItem {

    public EReceiveBoxItemType	eItemType;
    public int					itemId;
    public int					count;
    
    /// <summary>
    /// These key names are the text that MakeSaveDataString writes and ParseSaveDataString matches
    /// exactly, so renaming one stops older saved strings from restoring that field.
    /// </summary>
    const string	Str_ItemType		= "Type";
    const string	Str_ItemId			= "Id";
    const string	Str_Count				= "Count";
//	--------------------------------------------------
    public CReceiveBoxItem() {
        Clear();
    }

    public CReceiveBoxItem( IReceiveBoxItem i_Data ) {
        CopyFrom( i_Data );
    }

//	--------------------------------------------------
    public EReceiveBoxItemType ItemType {
        get {
            return eItemType;
        }
    }

    public int ItemId {
        get {
            return itemId;
        }
    }

    public int Count {
        get {
            return count;
        }
    }

//	--------------------------------------------------
    public void Clear() {
        eItemType = EReceiveBoxItemType.Unknown;
        itemId = 0;
        count = 0;
    }

    public void CopyFrom( IReceiveBoxItem i_Data ) {
        if ( i_Data != null ) {
            eItemType	= i_Data.ItemType;
            itemId	= i_Data.ItemId;
            count = i_Data.Count;
        } else {
            Clear();
        }
    }

//	--------------------------------------------------
    public override bool Equals( object i_Obj ) {
        // Comparing exact runtime types means a derived-class instance never equals a base
        // instance, even when all values match.
        if ( i_Obj == null || GetType() != i_Obj.GetType() ) {
            return false;
        }

        CReceiveBoxItem rData = ( CReceiveBoxItem )i_Obj;

        return ( eItemType == rData.eItemType &&
            itemId == rData.itemId &&
            count == rData.count
        );
    }

    public override int GetHashCode() {
        return ( eItemType.GetHashCode() ^
            itemId.GetHashCode() ^
            count.GetHashCode()
        );
    }

//	--------------------------------------------------
    public string MakeSaveDataString() {
        string strData = string.Empty;
        // The type is written as its integer value, so type 3, id 10 and count 5 give
        // Type#3,Id#10,Count#5.
        strData += Str_ItemType + "#" + ((int)eItemType).ToString();
        strData += ',';
        strData += Str_ItemId + "#" + itemId.ToString();
        strData += ',';
        strData += Str_Count + "#" + count.ToString();
        return strData;
    }

    public bool ParseSaveDataString( string i_Str ) {
        if ( !string.IsNullOrEmpty( i_Str ) ) {
            string[] strAry = i_Str.Split( ',' );
            foreach ( string strData in strAry ) {
                string[] strKeyValue = strData.Split( '#' );
                // Segments without exactly one '#' are skipped and unknown keys are ignored.
                // Fields whose key is absent keep their values from before the call.
                if ( strKeyValue.Length != 2 ) {
                    continue;
                }
                if ( strKeyValue[0] == Str_ItemType ) {
                    eItemType = (EReceiveBoxItemType)strKeyValue[1].ToInt(100);
                } else if ( strKeyValue[0] == Str_ItemId ) {
                    itemId = strKeyValue[1].ToInt();
                } else if ( strKeyValue[0] == Str_Count ) {
                    count = strKeyValue[1].ToInt();
                }
            }

            // An entry is accepted only with a known type and a count of at least 1. Anything else
            // falls through to Clear, so no partial data remains.
            if ( eItemType != EReceiveBoxItemType.Unknown && 0 < count ) {
                return true;
            }
        }

        Clear();
        return false;
    }
}
