/*
 * Holds a gacha ticket id and its owned count, filled from another IUserGachaTicketData, from a
 * Pb.PBGachaTicketsResp.GachaTicket message, or from its own Id#..,Cnt#.. text form.
 * MakeSaveDataString and ParseSaveDataString round-trip the two fields. Parsing succeeds only for
 * a non-zero id with a non-negative count.
 */
using UniLinq;
using SmartFormat.Core.Parsing;

public class CUserGachaTicketData : IUserGachaTicketData {

    public int			gachaTicketId;
    public int			count;

    const string	Str_GachaTicketId	= "Id";
    const string	Str_Count			= "Cnt";

//	--------------------------------------------------
    public CUserGachaTicketData() {
        Clear();
    }

    public CUserGachaTicketData( IUserGachaTicketData i_Data ) {
        CopyFrom( i_Data );
    }
    public CUserGachaTicketData(Pb.PBGachaTicketsResp.GachaTicket i_Data ) {
        CopyFrom( i_Data );
    }

//	--------------------------------------------------
    public int GachaTicketId {
        get {
            return gachaTicketId;
        }
    }

    public int Count {
        get {
            return count;
        }
    }

//	--------------------------------------------------
    public void Clear() {
        gachaTicketId = 0;
        count = 0;
    }

    public void CopyFrom( IUserGachaTicketData i_Data ) {
        if ( i_Data != null ) {
            gachaTicketId	= i_Data.GachaTicketId;
            count = i_Data.Count;
        } else {
            Clear();
        }
    }

    /// <summary>
    /// Maps the message's TicketId and Num onto this class's fields. A null message resets both to
    /// 0 instead of leaving the old values.
    /// </summary>
    public void CopyFrom( Pb.PBGachaTicketsResp.GachaTicket i_Data ) {
        if ( i_Data != null ) {
            gachaTicketId = i_Data.TicketId;
            count = i_Data.Num;
        } else {
            Clear();
        }
    }


//	--------------------------------------------------
    public override bool Equals( object i_Obj ) {
        if ( i_Obj == null || GetType() != i_Obj.GetType() ) {
            return false;
        }

        CUserGachaTicketData rData = ( CUserGachaTicketData )i_Obj;

        return ( gachaTicketId == rData.gachaTicketId &&
            count == rData.count
        );
    }

    public override int GetHashCode() {
        return ( gachaTicketId.GetHashCode() ^
                count.GetHashCode()
        );
    }

//	--------------------------------------------------
    public string MakeSaveDataString() {
        string strData = string.Empty;
        // For id 7 and count 0 the text is Id#7,Cnt#0. The count key here is Cnt, not the Count
        // key used for receive-box items.
        strData += Str_GachaTicketId + "#" + gachaTicketId.ToString();
        strData += ',';
        strData += Str_Count + "#" + count.ToString();
        return strData;
    }

    public bool ParseSaveDataString( string i_Str ) {
        if ( !string.IsNullOrEmpty( i_Str ) ) {
            string[] strAry = i_Str.Split( ',' );
            foreach ( string strData in strAry ) {
                string[] strKeyValue = strData.Split( '#' );
                // Malformed segments and unknown keys are skipped. Fields whose key is missing
                // keep their previous values until the check below.
                if ( strKeyValue.Length != 2 ) {
                    continue;
                }
                if ( strKeyValue[0] == Str_GachaTicketId ) {
                    gachaTicketId = strKeyValue[1].ToInt();
                } else if ( strKeyValue[0] == Str_Count ) {
                    count = strKeyValue[1].ToInt();
                }
            }

            // A count of 0 is accepted, so a ticket the user holds none of still parses. A
            // negative count or an id of 0 clears the instance and returns false.
            if ( gachaTicketId != 0 && 0 <= count ) {
                return true;
            }
        }

        Clear();
        return false;
    }
}
