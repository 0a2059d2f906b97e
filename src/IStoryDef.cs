/*
 * Story definition from the database: story type, page number and page index, an unlock condition,
 * name, icon, detail text and script path, in-game settings, a reward list id, an open character
 * id list, a base medal and base exp, and stamina plus bot-added stamina.
 */
using System.Collections.Generic;

public interface IStoryDef : CDataBase.IDataBaseDef
{
    EStoryType StoryType                        { get; }
    int PageNo                                  { get; }
    int PageIndex                               { get; }
    /// <summary>
    /// The unlock rule comes as an IUnlock, which holds a condition enum and an integer value.
    /// </summary>
    IUnlock UnlockParam                         { get; }
    string Name                                 { get; }
    string IconResPath                          { get; }
    string DetailText                           { get; }
    string ScriptResPath                        { get; }
    /// <summary>
    /// An IInGameSettings that carries the rule, the field, the map ids and the team entries for
    /// this story.
    /// </summary>
    IInGameSettings InGameSettings              { get; }
    int RewardListId                            { get; }
    List<int> OpenCharaIdList                   { get; }
    int BaseMedal                               { get; }
    int BaseExp                                 { get; }
    int Stamina                                 { get; }
    int BotAddStamina                           { get; }
}
