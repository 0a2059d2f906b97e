/*
 * Serializable game-rule record holding a name, a description, nested rule data and bot definition
 * ID lists for teams 0 and 1, plus a wave table of enemy bot entries. Clear resets everything to
 * empty defaults. CopyFrom rebuilds this record from any IGameRuleDef and falls back to Clear on
 * null. Both constructors route through these two methods, so after either one the rule data and
 * both lists are non-null. The bot accessors recognize only teams 0 and 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ルール情報。
/// </summary>
[Serializable]
public class CGameRuleDef : IGameRuleDef
{
    public const int InvalidId = 0;
	public const int DefaultId = 100000001;

    //==========================================
    // 項目定義
    //==========================================
    public int id; //!< ID
    public string name;  //!< 名前
    [Multiline(2)]
    public string description;  //!< 説明文
    public CGameRuleData gameRuleData; //!< ルール情報
    public List<int> botDefIdListTeam0;  //!< ボット定義マスタID
    public List<int> botDefIdListTeam1;  //!< ボット定義マスタID

    public CGameRuleDef()
    {
        Clear();
    }

    public CGameRuleDef(IGameRuleDef i_Def)
    {
        CopyFrom(i_Def);
    }

    //==========================================
    // プロパティ
    //==========================================

    /// <summary>
    /// ID
    /// </summary>
    public int Id { get { return id; } }
    /// <summary>
    /// 名前
    /// </summary>
    public string Name { get { return name; } }
    /// <summary>
    /// 説明文
    /// </summary>
    public string Description { get { return description; } }
    /// <summary>
    /// ルール情報
    /// </summary>
    public IGameRuleData GameRuleData { get { return gameRuleData; } }

	public bool endlessLastWave;
	
    //==========================================
    // メソッド
    //==========================================

    public int GetBotDefCount(int i_TeamId)
    {
        // Team IDs other than 0 and 1, and null lists, report zero bots.
        switch (i_TeamId)
        {
            case 0:
                return ((botDefIdListTeam0 != null) ? botDefIdListTeam0.Count : 0);
            case 1:
                return ((botDefIdListTeam1 != null) ? botDefIdListTeam1.Count : 0);
            default:
                return 0;
        }
    }
    public int GetBotDefId(int i_TeamId, int i_Index)
    {
        // Bounds are checked through GetBotDefCount, so an unknown team, a negative index or an
        // index past the list returns 0 instead of throwing.
        if (i_Index < 0 || GetBotDefCount(i_TeamId) <= i_Index) { return 0; }
        
        switch (i_TeamId)
        {
            case 0: return botDefIdListTeam0[i_Index];
            case 1: return botDefIdListTeam1[i_Index];
            default:
                return 0;
        }
    }

    public void Clear()
    {
        id = InvalidId;
        name = string.Empty;
        description = string.Empty;
        // Existing rule data and lists are cleared in place rather than replaced, so any other
        // holder of those objects also sees the reset.
        if (gameRuleData == null) { gameRuleData = new CGameRuleData(); }
        else { gameRuleData.Clear(); }

        if (botDefIdListTeam0 == null) { botDefIdListTeam0 = new List<int>(); }
        else { botDefIdListTeam0.Clear(); }
        if (botDefIdListTeam1 == null) { botDefIdListTeam1 = new List<int>(); }
        else { botDefIdListTeam1.Clear(); }
    }

    public void CopyFrom(IGameRuleDef i_Def)
    {
        if (i_Def == null)
        {
            Clear();
            return;
        }

        id = i_Def.Id;
        name = i_Def.Name;
        description = i_Def.Description;
        // A new rule-data object is built from the source's instead of keeping a reference to it.
        gameRuleData = new CGameRuleData(i_Def.GameRuleData);

        if (botDefIdListTeam0 == null) { botDefIdListTeam0 = new List<int>(); }
        else { botDefIdListTeam0.Clear(); }
        // IDs are read one at a time through the interface accessors, so the copy works for any
        // IGameRuleDef implementation, not only this class.
        for (int i = 0; i < i_Def.GetBotDefCount(0); ++i)
        {
            botDefIdListTeam0.Add(i_Def.GetBotDefId(0, i));
        }

        if (botDefIdListTeam1 == null) { botDefIdListTeam1 = new List<int>(); }
        else { botDefIdListTeam1.Clear(); }
        for (int i = 0; i < i_Def.GetBotDefCount(1); ++i)
        {
            botDefIdListTeam1.Add(i_Def.GetBotDefId(1, i));
        }
    }

	
	/// <summary>
	/// Per-wave enemy lists; neither Clear nor CopyFrom touches this array or endlessLastWave.
	/// </summary>
	public WaveDef[] Waves;
	
	[Serializable]
	public class WaveDef
	{
		public EnemyBotInfo[] Enemys;
	}
	
	[Serializable]
	public class EnemyBotInfo
	{
		/// <summary>
		/// NPCID
		/// </summary>
		public int EnemyID;
		
		/// <summary>
		/// AIレベル
		/// </summary>
		public int AILevel;
		
		/// <summary>
		/// キャラクターレベル
		/// </summary>
		public int CharaLevel; 
	}
	
}
