/*
 * Serializable definition of an item that raises a selection limit: category, target character,
 * increase amount, display text and icon path, each exposed through a read-only property.
 */
using System;
using UnityEngine;

//
// 選択上限拡張アイテムタイプ制御用定義クラス
//
[Serializable]
public class CLimitIncreaserDef : ILimitIncreaserDef
{
    public const int InvalidId = 0;

    public int id;
    public ELimitIncreaseCategory eCategory;
    public ECharacter eCharacter;
    /// <summary>
    /// Amount by which the limit is raised; no range check is made here.
    /// </summary>
    public int increaseSize;
    public string name;
	[Multiline(2)]
    public string description;
    public string iconResPath;  //!< アイコン画像のDB登録パス

    public int Id
    {
        get { return id; }
    }

    public ELimitIncreaseCategory Category
    {
        get { return eCategory; }
    }

    public ECharacter Character
    {
        get { return eCharacter; }
    }

    public int IncreaseSize
    {
        get { return increaseSize; }
    }

    public string Name
    {
        get { return name; }
    }

    public string Description
    {
        get { return description; }
    }

    public string IconResPath
    {
        get { return iconResPath; }
    }
}
