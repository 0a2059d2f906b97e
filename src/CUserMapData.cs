/*
 * Describes a user's map: CUserMapObjectData is one placed object (belonging id, grid X/Z, team
 * id, rotation), and CUserMapData is a map id, a base map id and an ordered list of those objects.
 * Both copy from their interface types by value, and CUserMapData builds a fresh
 * CUserMapObjectData for each entry. In the saved text, the map writes comma-separated key#value
 * pairs and nests each object as an Obj# value whose own fields are colon-separated, so the inner
 * ':' never clashes with the outer ',' and '#' splits. Parsing a map hands each Obj# value to
 * CUserMapObjectData.ParseSaveDataString and keeps only the objects that parse.
 */
using System.Collections.Generic;
using UniLinq;

public class CUserMapObjectData : IUserMapObjectData {

    public long			fieldObjectBelongingId;
    public int			gridPosX;
    public int			gridPosZ;
    public int teamId;
    public EFieldRotation rotation;

//	--------------------------------------------------
    public CUserMapObjectData() {
        Clear();
    }

    public CUserMapObjectData( IUserMapObjectData i_Data ) {
        CopyFrom( i_Data );
    }

//	--------------------------------------------------
    // 設置オブジェクトBelongingId.
    public long FieldObjectBelongingId {
        get {
            return fieldObjectBelongingId;
        }
    }

    public int GridPosX {
        get {
            return gridPosX;
        }
    }

    public int GridPosZ {
        get {
            return gridPosZ;
        }
    }

    public int TeamId {
        get {
            return teamId;
        }
    }
    public EFieldRotation Rotation {
        get {
            return rotation;
        }


    }
//	--------------------------------------------------
    public void Clear() {
        fieldObjectBelongingId = 0;
        gridPosX = 0;
        gridPosZ = 0;
        teamId = 0;
        rotation = EFieldRotation.None;
    }

    public void CopyFrom( IUserMapObjectData i_Data ) {
        if ( i_Data != null ) {
            fieldObjectBelongingId	= i_Data.FieldObjectBelongingId;
            gridPosX	= i_Data.GridPosX;
            gridPosZ	= i_Data.GridPosZ;
            teamId = i_Data.TeamId;
            rotation = i_Data.Rotation;
        } else {
            Clear();
        }
    }

//	--------------------------------------------------
    public override bool Equals( object i_Obj ) {
        if ( i_Obj == null || GetType() != i_Obj.GetType() ) {
            return false;
        }

        CUserMapObjectData rData = ( CUserMapObjectData )i_Obj;

        return ( fieldObjectBelongingId == rData.fieldObjectBelongingId &&
                gridPosX == rData.gridPosX &&
                gridPosZ == rData.GridPosZ &&
                teamId == rData.teamId &&
                rotation == rData.rotation
        );
    }

    public override int GetHashCode() {
        return ( fieldObjectBelongingId.GetHashCode() ^
                gridPosX.GetHashCode() ^
                gridPosZ.GetHashCode() ^
                teamId.GetHashCode() ^
                rotation.GetHashCode()
        );
    }

  //--------------------------------------------------
    public string MakeSaveDataString() {
        string strData = string.Empty;
        // Fields are written by position. For example, belonging id 42 at grid 3,5 for team 1
        // gives 42:3:5:1, then ':' and the rotation's enum name, and ParseSaveDataString depends
        // on this exact order and count.
        strData += fieldObjectBelongingId.ToString();
        strData += ':';
        strData += gridPosX.ToString();
        strData += ':';
        strData += gridPosZ.ToString();
        strData += ':';
        strData += teamId.ToString();
        strData += ':';
        strData += rotation.ToString();
        return strData;
    }
    public bool ParseSaveDataString(string i_Str) {
        if ( !string.IsNullOrEmpty( i_Str ) ) {
            string[] strAry = i_Str.Split( ':' );
            // Three fields is the older layout without team and rotation, so those two fields are
            // left as they were. On a new instance that means 0 and EFieldRotation.None.
            if ( strAry.Length == 3 ) {
                // 旧
                fieldObjectBelongingId = strAry[0].ToLong();
                gridPosX        = strAry[1].ToInt();
                gridPosZ        = strAry[2].ToInt();
            
                if(fieldObjectBelongingId != 0){
                return true;
                }
            }else if ( strAry.Length == 5 ) {
                fieldObjectBelongingId = strAry[0].ToLong();
                gridPosX        = strAry[1].ToInt();
                gridPosZ        = strAry[2].ToInt();
                teamId          = strAry[3].ToInt();
                // Enum.IsDefined with a string checks for a matching member name. An unknown or
                // numeric text therefore yields EFieldRotation.None instead of reaching
                // Enum.Parse.
                rotation        = System.Enum.IsDefined( typeof( EFieldRotation ) , strAry[4]) ? (EFieldRotation)System.Enum.Parse(typeof(EFieldRotation), strAry[4]) : EFieldRotation.None;
                if(fieldObjectBelongingId != 0){
                    return true;
                }
            }
        }

        // This is reached for any other field count or for belonging id 0, so a rejected string
        // leaves no partial values behind.
        Clear();
        return false;
    }
}

public class CUserMapData : IUserMapData {

    public int			mapId;
    public int			baseMapId;

    public List< CUserMapObjectData >	objectList;

    /// <summary>
    /// -1 marks a map with no id. Clear and the default constructor set it, and ParseSaveDataString
    /// fails while mapId still holds this value.
    /// </summary>
    public static int InvalidId = -1;

    const string	Str_MapId					= "Id";
    const string	Str_BaseMapId				= "BMapId";
    const string	Str_Obj						= "Obj";

//	--------------------------------------------------
    public CUserMapData() {
        mapId = InvalidId;
        baseMapId = 0;
        objectList = new List< CUserMapObjectData >();
    }

    /// <summary>
    /// Requires a non-null source. Each object is copied into a new CUserMapObjectData, so the two
    /// maps share no entries.
    /// </summary>
    public CUserMapData( IUserMapData i_Data ) {
        mapId = i_Data.MapId;
        baseMapId = i_Data.BaseMapId;
        objectList = new List< CUserMapObjectData >();
        for ( int i = 0; i < i_Data.ObjectCount; i++ ) {
            objectList.Add( new CUserMapObjectData( i_Data.GetObjectData( i ) ) );
        }
    }

//	--------------------------------------------------
    public int MapId {
        get {
            return mapId;
        }
    }

    public int BaseMapId {
        get {
            return baseMapId;
        }
    }

    public int ObjectCount {
        get {
            return ( objectList == null ? 0 : objectList.Count );
        }
    }

    /// <summary>
    /// Returns null for a negative or out-of-range index instead of throwing.
    /// </summary>
    public IUserMapObjectData GetObjectData( int i_Index ) {
        if ( objectList == null || i_Index < 0 || objectList.Count <= i_Index ) {
            return null;
        }
        return objectList[ i_Index ];
    }

//	--------------------------------------------------
    public void Clear() {
        mapId = InvalidId;
        baseMapId = 0;
        objectList.Clear();
    }

    public void CopyFrom( IUserMapData i_Data ) {
        mapId = i_Data.MapId;
        baseMapId = i_Data.BaseMapId;
        objectList.Clear();
        for ( int i = 0; i < i_Data.ObjectCount; i++ ) {
            objectList.Add( new CUserMapObjectData( i_Data.GetObjectData( i ) ) );
        }
    }

//	--------------------------------------------------
    public override bool Equals( object i_Obj ) {
        if ( i_Obj == null || GetType() != i_Obj.GetType() ) {
            return false;
        }

        CUserMapData rData = ( CUserMapData )i_Obj;

        // SequenceEqual compares objects pairwise and in order through CUserMapObjectData.Equals,
        // so the same objects in a different order make the maps unequal.
        return ( mapId == rData.mapId &&
            baseMapId == rData.baseMapId &&
            objectList.SequenceEqual( rData.objectList )
        );
    }

    /// <summary>
    /// objectList is hashed by its contents in order, so equal maps give equal hash codes.
    /// </summary>
    public override int GetHashCode() {
        int hash = ( mapId.GetHashCode() ^
            baseMapId.GetHashCode()
        );
        foreach ( CUserMapObjectData objData in objectList ) {
            // Worked example: mapId 2 and baseMapId 0 give 2, and one object with hash h then
            // gives 62 + h. Overflow wraps in the default unchecked context.
            hash = hash * 31 + objData.GetHashCode();
        }
        return hash;
    }
//	--------------------------------------------------
    public string MakeSaveDataString() {
        string strData = string.Empty;
        strData += Str_MapId + "#" + mapId.ToString();
        strData += ',';
        strData += Str_BaseMapId + "#" + baseMapId.ToString();
        // Each object adds ,Obj# plus its colon form. Map 2 on base 1 with one object therefore
        // reads Id#2,BMapId#1,Obj#42:3:5:1: followed by the rotation name.
        foreach ( CUserMapObjectData userObjectData in objectList ) {
            strData += ',';
            strData += Str_Obj + "#" + userObjectData.MakeSaveDataString();
        }
        return strData;
    }

    public bool ParseSaveDataString( string i_Str ) {
        if ( !string.IsNullOrEmpty( i_Str ) ) {
            string[] strAry = i_Str.Split( ',' );
            foreach ( string strData in strAry ) {
                string[] strKeyValue = strData.Split( '#' );
                if ( strKeyValue.Length != 2 ) {
                    continue;
                }
                if ( strKeyValue[0] == Str_MapId ) {
                    mapId = strKeyValue[1].ToInt( InvalidId );
                } else if ( strKeyValue[0] == Str_BaseMapId ) {
                    baseMapId = strKeyValue[1].ToInt();
                } else if ( strKeyValue[0] == Str_Obj ) {
                    // Objects that fail to parse are dropped without failing the map. Parsed ones
                    // are appended to whatever objectList already holds, since the list isn't
                    // emptied first.
                    CUserMapObjectData userObjectData = new CUserMapObjectData();
                    if ( userObjectData.ParseSaveDataString( strKeyValue[1] ) ) {
                        objectList.Add( userObjectData );
                    }
                }
            }

            // Only the map id decides success. A string with objects but no Id key clears the map,
            // objects included, and returns false.
            if ( mapId != InvalidId ) {
                return true;
            }
        }

        Clear();
        return false;
    }
}
