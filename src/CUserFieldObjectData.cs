/*
 * Holds a user's field-object record (belonging id, object id, fatigue, level, placed-on-map flag)
 * and converts it to and from a comma-separated key#value string. The constructor and CopyFrom
 * fill all five fields from another IUserFieldObjectData, or reset them through Clear when given
 * null. ParseSaveDataString overwrites only the fields whose keys it finds. It accepts the result
 * only when both ids are non-zero and otherwise clears the instance.
 */
using UniLinq;
using System.Globalization;
using SmartFormat.Core.Parsing;

public class CUserFieldObjectData : IUserFieldObjectData {

    public long			belongingId;
    public int			fieldObjectId;
    public float		fatigue;
    public int			level;
    public bool			onMap;

    /// <summary>
    /// These short keys form the saved text, so renaming one stops older strings from restoring
    /// that field.
    /// </summary>
    const string	Str_BelongingId	= "BId";
    const string	Str_FieldObjId	= "Id";
    const string	Str_Fatigue		= "Fat";
    const string	Str_Level		= "Lv";
    const string	Str_OnMap		= "Map";

//	--------------------------------------------------
    public CUserFieldObjectData() {
        Clear();
    }

    public CUserFieldObjectData( IUserFieldObjectData i_Data ) {
        CopyFrom( i_Data );
    }

//	--------------------------------------------------
    public long BelongingId {
        get {
            return belongingId;
        }
    }

    public int FieldObjectId {
        get {
            return fieldObjectId;
        }
    }

    public float Fatigue {
        get {
            return fatigue;
        }
    }

    public int Level {
        get {
            return level;
        }
    }

    public bool OnMap {
        get {
            return onMap;
        }
    }

//	--------------------------------------------------
    public void Clear() {
        belongingId = 0;
        fieldObjectId = 0;
        fatigue = 0;
        level = 0;
        onMap = false;
    }

    public void CopyFrom( IUserFieldObjectData i_Data ) {
        if ( i_Data != null ) {
            belongingId		= i_Data.BelongingId;
            fieldObjectId	= i_Data.FieldObjectId;
            fatigue			= i_Data.Fatigue;
            level			= i_Data.Level;
            onMap			= i_Data.OnMap;
        } else {
            Clear();
        }
    }

//	--------------------------------------------------
    public override bool Equals( object i_Obj ) {
        // Only an object of exactly this runtime type can match, and all five fields must be
        // identical, with fatigue compared exactly.
        if ( i_Obj == null || GetType() != i_Obj.GetType() ) {
            return false;
        }

        CUserFieldObjectData rData = ( CUserFieldObjectData )i_Obj;

        return ( belongingId == rData.belongingId &&
            fieldObjectId == rData.fieldObjectId &&
            fatigue == rData.fatigue &&
            level == rData.level &&
            onMap == rData.OnMap
        );
    }

    public override int GetHashCode() {
        return ( belongingId.GetHashCode() ^
            fieldObjectId.GetHashCode() ^
            fatigue.GetHashCode() ^
            level.GetHashCode() ^
            onMap.GetHashCode()
        );
    }

//	--------------------------------------------------
    public string MakeSaveDataString() {
        string strData = string.Empty;
        // For belongingId 12, fieldObjectId 3, fatigue 0.5, level 2 and onMap true, this builds
        // BId#12,Id#3,Fat#0.5,Lv#2,Map#True, because bool.ToString gives True or False.
        strData += Str_BelongingId + "#" + belongingId.ToString();
        strData += ',';
        strData += Str_FieldObjId + "#" + fieldObjectId.ToString();
        strData += ',';
        // fatigue is written with the invariant culture, so the text form does not depend on the
        // current culture's number format.
        strData += Str_Fatigue + "#" + fatigue.ToString( CultureInfo.InvariantCulture );
        strData += ',';
        strData += Str_Level + "#" + level.ToString();
        strData += ',';
        strData += Str_OnMap + "#" + onMap.ToString();
        return strData;
    }

    public bool ParseSaveDataString( string i_Str ) {
        if ( !string.IsNullOrEmpty( i_Str ) ) {
            string[] strAry = i_Str.Split( ',' );
            foreach ( string strData in strAry ) {
                string[] strKeyValue = strData.Split( '#' );
                // Segments that don't split into exactly a key and a value are skipped, and
                // unknown keys are ignored. Absent keys leave their fields unchanged until the
                // failure path clears them.
                if ( strKeyValue.Length != 2 ) {
                    continue;
                }
                if ( strKeyValue[0] == Str_BelongingId ) {
                    belongingId = strKeyValue[1].ToLong();
                } else if ( strKeyValue[0] == Str_FieldObjId ) {
                    fieldObjectId = strKeyValue[1].ToInt();
                } else if ( strKeyValue[0] == Str_Fatigue ) {
                    fatigue = strKeyValue[1].ToFloat();
                } else if ( strKeyValue[0] == Str_Level ) {
                    level = strKeyValue[1].ToInt();
                } else if ( strKeyValue[0] == Str_OnMap ) {
                    onMap = strKeyValue[1].ToBool();
                }
            }

            // Fatigue, level and onMap may be zero or missing, because only the two ids decide
            // success. For example, BId#12,Lv#2 fails and clears everything since Id is absent.
            if ( belongingId != 0 && fieldObjectId != 0 ) {
                return true;
            }
        }

        Clear();
        return false;
    }
}
