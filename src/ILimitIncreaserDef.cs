/*
 * Read-only limit increaser definition: id, category, character, increase size, and the name,
 * description and icon path for display.
 */
using UnityEngine;

public interface ILimitIncreaserDef
{
    int Id                  { get; }
    ELimitIncreaseCategory Category { get; }
    ECharacter Character    { get; }
    int IncreaseSize        { get; }
    string Name             { get; }
    string Description      { get; }
    string IconResPath      { get; }
}
