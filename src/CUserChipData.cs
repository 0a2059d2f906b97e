/*
 * Holds one owned chip entry as an id and a count. The entry can be filled from another chip
 * record, from a server item-list entry, or from the saved text form 'Id#<id>,Cnt#<count>'.
 * MakeSaveDataString writes that text and ParseSaveDataString reads it back. The parser resets the
 * object through Clear whenever the result is invalid. Def looks up the chip definition in the
 * resource database on every access.
 */
using Pb;
using System;

public class CUserChipData : IUserChipData
{
    public int chipId;

    public int count;


    private const string Str_ChipId = "Id";

    private const string Str_Count = "Cnt";


    public CUserChipData()
    {
        Clear();
    }

    public CUserChipData(IUserChipData i_Data)
    {
        CopyFrom(i_Data);
    }

    public CUserChipData(PBPlayerItemResp.Item i_Data)
    {
        CopyFrom(i_Data);
    }


    public int ChipId { get { return chipId; } }

    public int Count { get { return count; } }

    public IChipDef Def { get { return CMonoSingleton<CResourceManager>.Instance.DB.GetChipDef(ChipId); } }


    public void Clear()
    {
        chipId = 0;
        count = 0;
    }

    public void CopyFrom(IUserChipData i_Data)
    {
        if (i_Data != null)
        {
            this.chipId = i_Data.ChipId;
            this.count = i_Data.Count;
        }
        else
        {
            Clear();
        }
    }

    /// <summary>
    /// Only entries whose ItemType is the chip kind are taken; an entry of any other kind, or null,
    /// leaves the object cleared to id 0 and count 0.
    /// </summary>
    public void CopyFrom(PBPlayerItemResp.Item i_Data)
    {
        if (i_Data != null &&
                i_Data.ItemType == (int)PlayerItem.CHIP)
        {
            this.chipId = i_Data.Id;
            this.count = i_Data.Num;
        }
        else
        {
            Clear();
        }
    }


    public override bool Equals(System.Object i_Obj)
    {
        if (i_Obj == null || !this.GetType().Equals(i_Obj.GetType()))
        {
            return false;
        }
        CUserChipData cp = (CUserChipData)i_Obj;
        return this.chipId == cp.chipId && this.count == cp.count;
    }

    /// <summary>
    /// Both ints hash to their own value, so id 12 and count 3 give 12 ^ 3 = 15; swapped pairs such
    /// as 3 and 12 give the same hash, and Equals still tells them apart.
    /// </summary>
    public override int GetHashCode()
    {
        return
            this.chipId.GetHashCode() ^
            this.count.GetHashCode();
    }


    public string MakeSaveDataString()
    {
        string s = string.Empty;

        s += CUserChipData.Str_ChipId + '#' + this.chipId.ToString();
        s += ',';
        s += CUserChipData.Str_Count + '#' + this.count.ToString();

        return s;
    }

    public bool ParseSaveDataString(string i_Str)
    {
        if (!string.IsNullOrEmpty(i_Str))
        {
            // # カンマ区切りのデータ.
            string[] data = i_Str.Split(',');
            foreach (string str in data)
            {
                string[] param = str.Split('#');
                // Pieces without exactly one '#', such as 'Id#1#2', are skipped.
                if (param.Length != 2)
                {
                    continue;
                }

                // Unknown keys are ignored and a missing key keeps the field's earlier value.
                // 'Id#12,Cnt#3' gives chipId 12, count 3 and true, while 'Cnt#3' on a fresh object
                // leaves chipId 0 and fails.
                if (param[0] == CUserChipData.Str_ChipId)
                {
                    this.chipId = param[1].ToInt();
                }
                else if (param[0] == CUserChipData.Str_Count)
                {
                    this.count = param[1].ToInt();
                }
            }

            // # 不正(保存されていない場合もここにくる).
            if (this.chipId != 0 &&
                0 <= this.count)
            {
                return true;
            }
        }

        // # 不正値の場合は初期化.
        Clear();
        return false;
    }
}
