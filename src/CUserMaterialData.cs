/*
 * Holds a material id and its owned count, filled from another IUserMaterialData, from a
 * Pb.PBPlayerItemResp.Item message, or from its Id#..,Cnt#.. text form. It also exposes the
 * material's definition, looked up by id. Parsing succeeds for a non-zero id with a count of 0 or
 * more, and otherwise clears the instance.
 */
using UniLinq;
using SmartFormat.Core.Parsing;

public class CUserMaterialData : IUserMaterialData {

    public int			materialId;
    public int			count;

    const string	Str_MaterialId			= "Id";
    const string	Str_Count				= "Cnt";

//	--------------------------------------------------
    public CUserMaterialData() {
        Clear();
    }

    public CUserMaterialData( IUserMaterialData i_Data ) {
        CopyFrom( i_Data );
    }
    public CUserMaterialData(Pb.PBPlayerItemResp.Item i_Data) {
        CopyFrom( i_Data );
    }

//	--------------------------------------------------
    public int MaterialId {
        get {
            return materialId;
        }
    }

    public int Count {
        get {
            return count;
        }
    }

    /// <summary>
    /// Looks the definition up in the CResourceManager singleton's DB on every access, using the
    /// current MaterialId. Nothing is cached.
    /// </summary>
    public IMaterialDef Def {
        get {
            return CMonoSingleton< CResourceManager >.Instance.DB.GetMaterialDef( MaterialId );
        }
    }

//	--------------------------------------------------
    public void Clear() {
        materialId = 0;
        count = 0;
    }

    public void CopyFrom( IUserMaterialData i_Data ) {
        if ( i_Data != null ) {
            materialId	= i_Data.MaterialId;
            count = i_Data.Count;
        } else {
            Clear();
        }
    }

    public void CopyFrom( Pb.PBPlayerItemResp.Item i_Data ) {
        // Only items whose ItemType equals 1 are taken. Any other item resets id and count to 0,
        // just as a null one does, so the result alone can't tell the two cases apart.
        if ( i_Data != null&&i_Data.ItemType == 1) {
            materialId = i_Data.Id;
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

        CUserMaterialData rData = ( CUserMaterialData )i_Obj;

        return ( materialId == rData.materialId &&
            count == rData.count
        );
    }

    public override int GetHashCode() {
        return ( materialId.GetHashCode() ^
                count.GetHashCode()
        );
    }

//	--------------------------------------------------
    public string MakeSaveDataString() {
        string strData = string.Empty;
        // For material 5 with 12 owned, this writes Id#5,Cnt#12.
        strData += Str_MaterialId + "#" + materialId.ToString();
        strData += ',';
        strData += Str_Count + "#" + count.ToString();
        return strData;
    }

    public bool ParseSaveDataString( string i_Str ) {
        if ( !string.IsNullOrEmpty( i_Str ) ) {
            string[] strAry = i_Str.Split( ',' );
            foreach ( string strData in strAry ) {
                string[] strKeyValue = strData.Split( '#' );
                // Segments without a single '#' and unknown keys are skipped. Missing keys leave
                // the previous field values in place.
                if ( strKeyValue.Length != 2 ) {
                    continue;
                }
                if ( strKeyValue[0] == Str_MaterialId ) {
                    materialId = strKeyValue[1].ToInt();
                } else if ( strKeyValue[0] == Str_Count ) {
                    count = strKeyValue[1].ToInt();
                }
            }

            // A material id of 0 or a negative count rejects the string and clears both fields.
            if ( materialId != 0 && 0 <= count ) {
                return true;
            }
        }

        Clear();
        return false;
    }
}
