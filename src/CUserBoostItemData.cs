// @file CUserBoostItemData.cs

using System;
using Pb;


/// <summary>
/// Holds one in-game booster entry as an id and a count, filled from a PBPlayerItemResp.Item, from
/// another IUserBoostItemData, or from a saved text string. The item copy accepts only records
/// whose ItemType is EItemType.InGameBooster, and clears both fields for any other record.
/// MakeSaveDataString writes "Id#&lt;id&gt;,Cnt#&lt;count&gt;" and ParseSaveDataString reads it
/// back, returning whether a usable entry resulted. Def resolves the static booster definition for
/// boostItemId through the resource manager's DB each time it is read.
/// </summary>
public class CUserBoostItemData : IUserBoostItemData
{
    public int boostItemId = 0;
    public int count = 0;

    #region constant

    private const string Str_BoostItemId = "Id";
    private const string Str_Count = "Cnt";



    #endregion

    #region IUserBoostItemData

    public int BoostItemId
    {
        get
        {
            return boostItemId;
        }
    }

    public int Count
    {
        get
        {
            return count;
        }
    }

    public IBoostItemDef Def
    {
        get
        {
            return CMonoSingleton<CResourceManager>.Instance.DB.GetBoostItemDef(boostItemId);
        }
    }

    public void Clear()
    {
        boostItemId = 0;
        count = 0;
    }

    public void CopyFrom(IUserBoostItemData i_Data)
    {
        // Copying from null zeroes the entry instead of keeping old values.
        if (i_Data == null)
        {
            Clear();
            return;
        }

        boostItemId = i_Data.BoostItemId;
        count = i_Data.Count;
    }

    public void CopyFrom(PBPlayerItemResp.Item i_Data)
    {
        if (i_Data == null)
        {
            // A null record clears the entry, just like a record of a non-booster type below.
            Clear();
            return;
        }

        //타입이 인게임 부스터인것만 사용한다.
        if (i_Data.ItemType != (int)EItemType.InGameBooster)
        {
            Clear();
            return;
        }

        boostItemId = i_Data.Id;
        count = i_Data.Num;
    }

    #endregion

    /// <summary>
    /// 생성자.
    /// </summary>
    public CUserBoostItemData()
    {
        Clear();
    }

    public CUserBoostItemData(IUserBoostItemData i_Data)
    {
        CopyFrom(i_Data);
    }

    public CUserBoostItemData(PBPlayerItemResp.Item i_Data)
    {
        CopyFrom(i_Data);
    }

    /// <summary>
    /// Two entries are equal only when they have the same runtime type, id and count.
    /// </summary>
    public override bool Equals(object i_Obj)
    {
        if (i_Obj == null || GetType() != i_Obj.GetType())
        {
            return false;
        }

        CUserBoostItemData rInfo = (CUserBoostItemData)i_Obj;
        return boostItemId == rInfo.boostItemId
            && count == rInfo.count;
    }

    /// <summary>
    /// XOR of the two fields matches Equals; pairs with the values swapped give the same hash.
    /// </summary>
    public override int GetHashCode()
    {
        return boostItemId.GetHashCode()
            ^ count.GetHashCode();
    }

    /// <summary>
    /// For id 12 and count 4 this builds "Id#12,Cnt#4".
    /// </summary>
    public string MakeSaveDataString()
    {
        string strData = string.Empty;

        strData += Str_BoostItemId;
        strData += '#';
        strData += boostItemId.ToString();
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
                // Pieces split on ',' must hold exactly one '#'; others are skipped. Because the
                // id key here is "Id", a string written by CUserBaseMapData sets only the count.
                string[] pairData = item.Split('#');
                if (pairData.Length != 2)
                {
                    continue;
                }

                if (pairData[0] == Str_BoostItemId)
                {
                    boostItemId = pairData[1].ToInt();
                }
                else if(pairData[0] == Str_Count)
                {
                    count = pairData[1].ToInt();
                }
            }

            // Fields absent from the input keep their previous values, so the id must end nonzero
            // and the count zero or more; any other result, or null or empty input, clears the
            // entry and returns false.
            if (0 != boostItemId && 0 <= count)
            {
                return true;
            }
        }

        Clear();
        return false;
    }

}
