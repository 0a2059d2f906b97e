// @file CUserBaseMapData.cs

using System;
using Pb;


/// <summary>
/// Holds one base map entry as an id and a count, filled from a PBPlayerItemResp.Item, from another
/// IUserBaseMapData, or from a saved text string. The item copy accepts only records whose ItemType
/// is EItemType.BaseMap and zeroes both fields otherwise. MakeSaveDataString and
/// ParseSaveDataString form a round trip over the text form "BMapId#&lt;id&gt;,Cnt#&lt;count&gt;".
/// Def looks up the static definition for the current id through the resource manager's DB on every
/// read, so it follows any later change to baseMapId.
/// </summary>
public class CUserBaseMapData : IUserBaseMapData
{
    public int baseMapId = 0;
    public int count = 0;

    #region constant

    private const string Str_BaseMapId = "BMapId";
    private const string Str_Count = "Cnt";



    #endregion

    #region IUserBaseMapData

    public int BaseMapId
    {
        get
        {
            return baseMapId;
        }
    }

    public int Count
    {
        get
        {
            return count;
        }
    }

    public IBaseMapDef Def
    {
        get
        {
            return CMonoSingleton<CResourceManager>.Instance.DB.GetBaseMapDef(BaseMapId);
        }
    }

    public void Clear()
    {
        baseMapId = 0;
        count = 0;
    }

    public void CopyFrom(PBPlayerItemResp.Item i_Data)
    {
        // A null record or one of another item type resets both fields to zero, so a reused
        // instance keeps no earlier values.
        if (i_Data == null || i_Data.ItemType != (int)EItemType.BaseMap)
        {
            Clear();
            return;
        }

        baseMapId = i_Data.Id;
        count = i_Data.Num;
    }

    public void CopyFrom(IUserBaseMapData i_Data)
    {
        if (i_Data == null)
        {
            Clear();
            return;
        }

        baseMapId = i_Data.BaseMapId;
        count = i_Data.Count;
    }

    #endregion

    /// <summary>
    /// 생성자.
    /// </summary>
    public CUserBaseMapData()
    {
        Clear();
    }

    public CUserBaseMapData(IUserBaseMapData i_Data)
    {
        CopyFrom(i_Data);
    }

    public CUserBaseMapData(PBPlayerItemResp.Item i_Data)
    {
        CopyFrom(i_Data);
    }

    /// <summary>
    /// Equality compares id and count and requires the exact same runtime type, so an instance of a
    /// subclass never equals one of this class.
    /// </summary>
    public override bool Equals(object i_Obj)
    {
        if (i_Obj == null || GetType() != i_Obj.GetType())
        {
            return false;
        }

        CUserBaseMapData rInfo = (CUserBaseMapData)i_Obj;
        return baseMapId == rInfo.baseMapId
            && count == rInfo.count;
    }

    /// <summary>
    /// XOR keeps the hash consistent with Equals; swapped pairs such as id 2 count 7 and id 7 count
    /// 2 collide, which a hash may do.
    /// </summary>
    public override int GetHashCode()
    {
        return baseMapId.GetHashCode()
            ^ count.GetHashCode();
    }

    /// <summary>
    /// For id 5 and count 3 this builds "BMapId#5,Cnt#3".
    /// </summary>
    public string MakeSaveDataString()
    {
        string strData = string.Empty;

        strData += Str_BaseMapId;
        strData += '#';
        strData += baseMapId.ToString();
        strData += ',';

        strData += Str_Count;
        strData += '#';
        strData += count.ToString();

        return strData;
    }

    public bool ParseSaveDataString(string i_Str)
    {
        if (!string.IsNullOrEmpty(i_Str))
        {
            string[] dataAry = i_Str.Split(',');
            foreach (string item in dataAry)
            {
                // A piece without exactly one '#' is skipped and an unknown key is ignored; a key
                // given twice keeps its last value.
                string[] pairData = item.Split('#');
                if (pairData.Length != 2)
                {
                    continue;
                }

                if (pairData[0] == Str_BaseMapId)
                {
                    baseMapId = pairData[1].ToInt();
                }
                else if (pairData[0] == Str_Count)
                {
                    count = pairData[1].ToInt();
                }
            }

            // A key missing from the string leaves that field at its current value, so success
            // needs the resulting id nonzero and count not negative; otherwise, and for null or
            // empty input, both fields are cleared and false is returned.
            if (0 != baseMapId && 0 <= count)
            {
                return true;
            }
        }

        Clear();
        return false;
    }

}
