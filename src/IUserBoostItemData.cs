using UnityEngine;

/// <summary>
/// User boost item entry: id, count and definition.
/// </summary>
public interface IUserBoostItemData
{
    int BoostItemId { get; }
    int Count { get; }

    IBoostItemDef Def { get; }
}
