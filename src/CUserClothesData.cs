/*
 * Holds one owned clothing item as an id and a count, with the same copy, equality and
 * 'Id#<id>,Cnt#<count>' save-string handling as the chip record. GetEquipCharaDefList finds which
 * of the player's characters wear this item. It looks up the item's definition and walks each
 * character held by the save-data manager. It collects the definitions of the characters whose
 * matching clothing slot holds this id.
 */
using Pb;
using System;
using System.Collections.Generic;

public class CUserClothesData : IUserClothesData
{
    public int clothesId;

    public int count;


    private const string Str_ClothesId = "Id";

    private const string Str_Count = "Cnt";


    public CUserClothesData()
    {
        Clear();
    }

    public CUserClothesData(IUserClothesData i_Data)
    {
        CopyFrom(i_Data);
    }

    public CUserClothesData(PBPlayerItemResp.Item i_Data)
    {
        CopyFrom(i_Data);
    }


    public int ClothesId { get { return clothesId; } }

    public int Count { get { return count; } }

    public IClothesDef Def { get { return CMonoSingleton<CResourceManager>.Instance.DB.GetClothesDef(ClothesId); } }

    public List<ICharacterDef> GetEquipCharaDefList()
    {
        var list = new List<ICharacterDef>();

        var clothesDef = CMonoSingleton<CResourceManager>.Instance.DB.GetClothesDef(ClothesId);
        // An id with no definition in the database yields an empty, non-null list.
        if (clothesDef == null) return list;

        CMonoSingleton<CSaveDataManager>.Instance.UserData.ForEachCharacterData(userCharacterData =>
        {
            var equip = false;
            // The slot compared follows the item's position: a combined tops-and-bottoms piece is
            // checked in the tops slot only, and a position not listed here never counts as
            // equipped.
            switch (clothesDef.ClothesPosition)
            {
                case EClothesPosition.Tops:
                case EClothesPosition.TopsAndBottoms:
                    if (userCharacterData.ClothesIdTops == clothesDef.Id) equip = true;
                    break;
                case EClothesPosition.Bottoms:
                    if (userCharacterData.ClothesIdBottoms == clothesDef.Id) equip = true;
                    break;
                case EClothesPosition.AccessoryFace:
                    if (userCharacterData.ClothesIdFace == clothesDef.Id) equip = true;
                    break;
                case EClothesPosition.AccessoryHead:
                    if (userCharacterData.ClothesIdHead == clothesDef.Id) equip = true;
                    break;
            }
            if (equip) list.Add(userCharacterData.Def);
            // The callback returns true for every character, whether or not it matched.
            return true;
        });

        return list;
    }


    public void Clear()
    {
        clothesId = 0;
        count = 0;
    }

    public void CopyFrom(IUserClothesData i_Data)
    {
        if (i_Data != null)
        {
            this.clothesId = i_Data.ClothesId;
            this.count = i_Data.Count;
        }
        else
        {
            Clear();
        }
    }

    public void CopyFrom(PBPlayerItemResp.Item i_Data)
    {
        // Only entries of the clothes item type are taken; any other type, or null, clears the
        // record to id 0 and count 0.
        if (i_Data != null &&
                i_Data.ItemType == (int)PlayerItem.CLOTHES)
        {
            this.clothesId = i_Data.Id;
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
        CUserClothesData cp = (CUserClothesData)i_Obj;
        return this.clothesId == cp.clothesId && this.count == cp.count;
    }

    /// <summary>
    /// Both ints hash to their own value, so id 40 and count 2 give 40 ^ 2 = 42.
    /// </summary>
    public override int GetHashCode()
    {
        return
            this.clothesId.GetHashCode() ^
            this.count.GetHashCode();
    }


    public string MakeSaveDataString()
    {
        string s = string.Empty;

        s += CUserClothesData.Str_ClothesId + '#' + this.clothesId.ToString();
        s += ',';
        s += CUserClothesData.Str_Count + '#' + this.count.ToString();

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
                if (param.Length != 2)
                {
                    continue;
                }

                // Missing keys keep their earlier values, and the parse succeeds only with a
                // non-zero id and a non-negative count. 'Id#40,Cnt#0' returns true, while
                // 'Id#0,Cnt#2' clears the record and returns false.
                if (param[0] == CUserClothesData.Str_ClothesId)
                {
                    this.clothesId = param[1].ToInt();
                }
                else if (param[0] == CUserClothesData.Str_Count)
                {
                    this.count = param[1].ToInt();
                }
            }

            // # 不正(保存されていない場合もここにくる).
            if (this.clothesId != 0 &&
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
