/*
 * Serializable story-mode battle setup naming a game rule, a field, player and enemy map IDs, and
 * two arrays of team entries, each with a bot ID, an AI level and a character level. Entries are
 * resolved against the database held by the resource manager singleton. The rule is looked up by
 * ID on every access, and player-team queries consult each entry's bot definition. A slot whose
 * bot ID is 0 counts as empty.
 */
using System;
using UnityEngine;

/// <summary>
/// ストーリーゲーム内設定。
/// </summary>
[Serializable]
public class CInGameSettings : IInGameSettings
{
    public const int InvalidId = 0;

    //==========================================
    // 項目定義
    //==========================================
    [SerializeField]
    private int gameRuleId;  //!< ゲームルール情報のDB登録ID
    [SerializeField]
    private EGameFieldType gameFieldId;  //!< ゲームマップのDB登録ID
    [SerializeField]
    private int playerMapId;    // プレイヤーが落下する部隊マップを指定
    [SerializeField]
    private int enemyMapId;     // 敵チームが落下する部隊マップを指定
    [SerializeField]
    private CEntryCharacter[] playerTeamCharacters;    //!< 味方キャラクター
    [SerializeField]
    private CEntryCharacter[] enemyTeamCharacters;    //!< 敵キャラクター

    //==========================================
    // プロパティ
    //==========================================

    /// <summary>
    /// ゲームルール情報
    /// </summary>
    public IGameRuleDef GameRuleDef { get { return CMonoSingleton<CResourceManager>.Instance.DB.GetGameRuleDef(this.gameRuleId); } }
    /// <summary>
    /// ゲームルール情報のDB登録ID
    /// </summary>
    public int GameRuleId { get { return this.gameRuleId; } }
    /// <summary>
    /// ゲームフィールド
    /// </summary>
    public EGameFieldType GameFieldId { get { return this.gameFieldId; } }

    /// <summary>
    /// プレイヤーマップID
    /// </summary>
    public int PlayerMapID { get { return playerMapId; } }
    /// <summary>
    /// エネミーマップID
    /// </summary>
    public int EnemyMapID { get { return enemyMapId; } }

    //==========================================
    // クラス
    //==========================================

    /// <summary>
    /// 参加キャラクター制御用クラス。
    /// </summary>
    [Serializable]
    public class CEntryCharacter
    {
        [SerializeField]
        private int id;       //!< ボットのマスタターテーブルID
        public int aiLevel;    //!< AIレベル
        public int charaLevel; //!< キャラクターレベル
        
        public int Id
        {
            get { return this.id; }
        }
    }
    
    //==========================================
    // メソッド
    //==========================================
    private CEntryCharacter GetEntryCharacter(int index, CEntryCharacter[] teamCharacters)
    {
        // A negative or too-large index, or a slot whose ID is 0, gives null so callers can treat
        // unused slots as absent; the array itself must be non-null for the Length check.
        return (index < 0 || index >= teamCharacters.Length || teamCharacters[index].Id == 0) ? null : teamCharacters[index];
    }
    
    public CEntryCharacter PlayerTeam(int index)
    {
        CEntryCharacter entryInfo = this.GetEntryCharacter(index, this.playerTeamCharacters);
        if (entryInfo != null)
        {
            IBotDef botDef = CMonoSingleton<CResourceManager>.Instance.DB.GetBotDef(entryInfo.Id);
            // A player slot whose bot definition is flagged SameNowSelectChara is also reported as
            // empty.
            if (botDef != null && botDef.SameNowSelectChara)
            {
                return null;
            }
        }
        return entryInfo;
    }
    
    /// <summary>
    /// Searches only the player team and returns the first entry whose bot ID matches, or null when
    /// none matches or the array is null.
    /// </summary>
    public CEntryCharacter GetEntryInfoFromBotId(int botId)
    {
        if (playerTeamCharacters == null)
        {
            return null;
        }

        for (int i = 0; i < playerTeamCharacters.Length; ++i)
        {
            CEntryCharacter entry = playerTeamCharacters[i];
            if (entry != null && entry.Id == botId)
            {
                return entry;
            }
        }
        return null;
    }
    
    /// <summary>
    /// Enemy slots are not filtered through bot definitions, unlike PlayerTeam.
    /// </summary>
    public CEntryCharacter EnemyTeam(int index)
    {
        return this.GetEntryCharacter(index, this.enemyTeamCharacters);
    }
    
    /// <summary>
    /// Matches by the character ID of each entry's bot definition rather than by the bot ID itself;
    /// entries whose definition is not found are skipped.
    /// </summary>
    public bool ContainPlayerTeam(int charaId)
    {
        foreach (CEntryCharacter entry in this.playerTeamCharacters)
        {
            if (entry != null)
            {
                IBotDef botDef = CMonoSingleton<CResourceManager>.Instance.DB.GetBotDef(entry.Id);
                if (botDef != null && charaId == botDef.CharacterId)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
