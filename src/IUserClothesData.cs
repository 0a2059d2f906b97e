using System.Collections.Generic;

/// <summary>
/// Clothes entry: id, count, definition, and a list of character definitions from
/// GetEquipCharaDefList.
/// </summary>
public interface IUserClothesData
{
    int ClothesId               { get; }
    int Count                   { get; }
            
    IClothesDef Def             { get; }

    List<ICharacterDef> GetEquipCharaDefList();
}
