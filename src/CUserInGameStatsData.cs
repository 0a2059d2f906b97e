/*
 * Keeps a player's in-game statistics as plain counters and enum-keyed counter dictionaries, and
 * converts them to and from a flat text form. CUserInGameStatsDataOne holds one set and computes
 * its totals over the dictionaries on every read. Its MakeSaveDataString writes "key=value"
 * entries joined by '|', and ParseSaveDataString reads them back over the current values.
 * CUserInGameStatsData owns two such sets, one per game section, and exposes their sums through
 * the same single-set interface. It nests each set's string after a section key and ':' and joins
 * the two with '/'. Both constructors of each class call Clear first, so the dictionaries and
 * sections exist before copying or parsing writes into them.
 */
using System.Collections.Generic;

//=============================================================================
//
// インゲーム戦績情報クラス
//
//=============================================================================


//-----------------------------------------------------------------------------
/**
 * インゲーム戦績情報(1虹)クラス
 */
//-----------------------------------------------------------------------------
public class CUserInGameStatsDataOne : IUserInGameStatsDataOne
{
    //-------------------------------------------------------------------------
    /** 定数群 */
    //-------------------------------------------------------------------------
    private const string Str_DeathCount                     = "DeathCnt";           // 死亡回数
    /// <summary>
    /// These strings are the keys of the save string. Each Dic key, and each Match key below, is a
    /// prefix: one entry is written per dictionary pair as prefix + enum member name + '=' + value.
    /// The plain keys are written once each. Keys must stay distinct, and no plain key may start
    /// with a prefix, or parsing would route entries to the wrong field.
    /// </summary>
    private const string Str_PlayerKillCountWeaponDic       = "KlWpCntDic";         // プレイヤー討伐(武器による)
    private const string Str_PlayerKillCountHeadShot        = "KlHdStCnt";          // プレイヤー討伐(ヘッドショット)
    private const string Str_PlayerKillCountMine            = "KlMnCnt";            // プレイヤー討伐(罠)
    private const string Str_PlayerKillCountStealth         = "KlStlCnt";           // プレイヤー討伐(スパロボ)
    private const string Str_PlayerKillCountContinuous      = "KlCntnCnt";          // プレイヤー討伐(連続討伐)
    private const string Str_PlayerDownCount                = "DwCnt";              // プレイヤー戦闘不能回数
    private const string Str_PlayerRescueCount              = "RscCnt";             // プレイヤー救出回数
    private const string Str_FieldObjectKillCountTypeDic    = "FoKlCntDic";         // フィールドオブジェクト討伐
    private const string Str_FieldObjectRepairCountTypeDic  = "FoRpCntDic";         // フィールドオブジェクト修理
    private const string Str_MineUseCount                   = "MnUsCnt";            // 罠DBぶち込み回数
    private const string Str_MedicKitUseCount               = "MdUsCnt";            // 医療箱DBぶち込み回数
    private const string Str_RepairSystemUseCount           = "RsUsCnt";            // 修理装置DBぶち込み回数
    /// <summary>
    /// These four are prefixes followed by a character name, even though their text has no Dic
    /// suffix like the three above.
    /// </summary>
    private const string Str_MatchWinCountCharaDic          = "MtWnCnt";            // キャラ別勝利数
    private const string Str_MatchLoseCountCharaDic         = "MtLsCnt";            // キャラ別敗北数
    private const string Str_MatchDrawCountCharaDic         = "MtDrCnt";            // キャラ別引分け数
    private const string Str_MatchMvpCountCharaDic          = "MtMvCnt";            // キャラ別MVP回数


    //-------------------------------------------------------------------------
    /** メンバ変数群 */
    //-------------------------------------------------------------------------
    public uint deathCount;                                     // 死亡回数
    /// <summary>
    /// Holds one counter per weapon type. The total kill count is computed from this dictionary,
    /// not stored. Clear replaces it with a fresh instance.
    /// </summary>
    public Dictionary<EWeaponType, uint> dicPlayerKillCountWeapon; // プレイヤー討伐(武器のよる)
    public uint playerKillCountHeadShot;                        // プレイヤー討伐(ヘッドショット)
    public uint playerKillCountMine;                            // プレイヤー討伐(罠)
    public uint playerKillCountStealth;                         // プレイヤー討伐(スパロボ)
    public uint playerKillCountContinuous;                      // プレイヤー討伐(連続討伐)
    public uint playerDownCount;                                // プレイヤー戦闘不能回数
    public uint playerRescueCount;                              // プレイヤー救出回数
    /// <summary>
    /// Both field-object dictionaries share the key type EFieldObjectType but are serialised under
    /// different prefixes, so a kill entry and a repair entry for the same type never overwrite
    /// each other.
    /// </summary>
    public Dictionary<EFieldObjectType, uint> dicFieldObjectKillCountType;
                                                                // フィールドオブジェクト討伐
    public Dictionary<EFieldObjectType, uint> dicFieldObjectRepairCountType;
                                                                // フィールドオブジェクト修理
    public uint mineUseCount;                                   // 罠DBぶち込み回数
    public uint medicKitUseCount;                               // 医療箱DBぶち込み回数
    public uint repairSystemUseCount;                           // 修理装置DBぶち込み回数
    /// <summary>
    /// Per-character match results. FavoriteCharacter indexes every ECharacter value in the win,
    /// lose and draw dictionaries, so those three must hold a key for each value.
    /// </summary>
    public Dictionary<ECharacter, uint> dicMatchWinCountChara;  // キャラ別勝利数
    public Dictionary<ECharacter, uint> dicMatchLoseCountChara; // キャラ別敗北数
    public Dictionary<ECharacter, uint> dicMatchDrawCountChara; // キャラ別引分け数
    public Dictionary<ECharacter, uint> dicMatchMvpCountChara;  // キャラ別MVP回数


    //-------------------------------------------------------------------------
    /** 公開変数群 */
    //-------------------------------------------------------------------------
    /* -- 合計系 -------------------------- */
    public uint DeathCount            { get { return deathCount; } }            // 死亡回数
    /// <summary>
    /// The sum covers only the weapon dictionary. Headshot, mine, stealth and continuous kills are
    /// separate counters and are not added in here.
    /// </summary>
    public uint PlayerKillCount       { get { return UserStatsDicUtil.CalcDictionaryTotal<EWeaponType>(dicPlayerKillCountWeapon); } }
                                                                                // プレイヤー討伐(武器による)
    public uint PlayerKillCountHeadShot   { get { return playerKillCountHeadShot; } }   // プレイヤー討伐(ヘッドショット)
    public uint PlayerKillCountMine       { get { return playerKillCountMine; } }       // プレイヤー討伐(罠)
    public uint PlayerKillCountStealth    { get { return playerKillCountStealth; } }    // プレイヤー討伐(スパロボ)
    public uint PlayerKillCountContinuous { get { return playerKillCountContinuous; } } // プレイヤー討伐(連続討伐)
    public uint PlayerDownCount           { get { return playerDownCount; } }           // プレイヤー戦闘不能回数
    public uint PlayerRescueCount         { get { return playerRescueCount; } }         // プレイヤー救出回数
    public uint FieldObjectKillCount  { get { return UserStatsDicUtil.CalcDictionaryTotal<EFieldObjectType>(dicFieldObjectKillCountType); } }
                                                                                // フィールドオブジェクト破壊回数
    public uint FieldObjectRepairCount{ get { return UserStatsDicUtil.CalcDictionaryTotal<EFieldObjectType>(dicFieldObjectRepairCountType); } }
                                                                                // フィールドオブジェクト修理回数
    public uint MineUseCount          { get { return mineUseCount; } }          // 罠DBぶち込み回数
    public uint MedicKitUseCount      { get { return medicKitUseCount; } }      // 医療箱DBぶち込み回数
    public uint RepairSystemUseCount  { get { return repairSystemUseCount; } }  // 修理装置DBぶち込み回数

    /// <summary>
    /// Sums wins, losses and draws; MVP counts are excluded. With 4 wins, 2 losses and 1 draw this
    /// gives 7. Each term is itself a total over its character dictionary, so a read costs three
    /// full passes.
    /// </summary>
    public uint MatchPlayCount  { get { return MatchWinCount + MatchLoseCount + MatchDrawCount; } }
                                                // 対戦プレイ回数
    public uint MatchWinCount   { get { return UserStatsDicUtil.CalcDictionaryTotal<ECharacter>(dicMatchWinCountChara); } }
                                                // 対戦勝利数
    public uint MatchLoseCount  { get { return UserStatsDicUtil.CalcDictionaryTotal<ECharacter>(dicMatchLoseCountChara); } }
                                                // 対戦敗北数
    public uint MatchDrawCount  { get { return UserStatsDicUtil.CalcDictionaryTotal<ECharacter>(dicMatchDrawCountChara); } }
                                                // 対戦引分け数
    public uint MatchMvpCount   { get { return UserStatsDicUtil.CalcDictionaryTotal<ECharacter>(dicMatchMvpCountChara); } }
                                                // 対戦MVP回数

    public ECharacter FavoriteCharacter
    {   // よく使用したキャラ
        // Chooses the character with the most matches played (win + draw + lose), scanning every
        // ECharacter value in the order Enum.GetValues returns them, which is ascending by
        // underlying value.
        get
        {
            // Starting at Unknown makes the first value visited win outright, even with zero
            // matches. If Unknown is itself one of the values visited, the value right after it
            // again wins outright.
            ECharacter eFavoriteChara = ECharacter.Unknown;
            uint uMaxMatch = 0;
            foreach( ECharacter eType in System.Enum.GetValues(typeof(ECharacter)) )
            {
                // Indexing throws KeyNotFoundException if any of the three dictionaries lacks this
                // value.
                uint uMatchCount = dicMatchWinCountChara[eType] + dicMatchDrawCountChara[eType] + dicMatchLoseCountChara[eType];
                // After the first pick, only a strictly larger total replaces it, so ties go to
                // the earlier value. With totals 5, 5 and 7 in enum order, the first takes the
                // lead, the second ties and is skipped, and the third wins.
                if ((eFavoriteChara == ECharacter.Unknown) || (uMatchCount > uMaxMatch))
                {   eFavoriteChara = eType;
                    uMaxMatch = uMatchCount;
                }
            }
            // When every total is zero, the result is the first value visited, not Unknown, unless
            // that first value is Unknown and no value follows it.
            return eFavoriteChara;
        }
    }


    /* -- 辞書読み取り系 ------------------ */
    public Dictionary<EWeaponType, uint> PlayerKillCountWeaponDictionary    { get { return dicPlayerKillCountWeapon; } }
    /// <summary>
    /// These getters hand out the live dictionaries, not copies, so callers can change the stored
    /// counts. Clear swaps in new instances, after which a reference taken earlier no longer tracks
    /// this object.
    /// </summary>
    public Dictionary<EFieldObjectType, uint> FieldObjectKillCountTypeDictionary    { get { return dicFieldObjectKillCountType; } }
    public Dictionary<EFieldObjectType, uint> FieldObjectRepairCountTypeDictionary    { get { return dicFieldObjectRepairCountType; } }
    public Dictionary<ECharacter, uint> MatchWinCountCharaDictionary { get { return dicMatchWinCountChara; } }
    public Dictionary<ECharacter, uint> MatchLoseCountCharaDictionary { get { return dicMatchLoseCountChara; } }
    public Dictionary<ECharacter, uint> MatchDrawCountCharaDictionary { get { return dicMatchDrawCountChara; } }
    public Dictionary<ECharacter, uint> MatchMvpCountCharaDictionary { get { return dicMatchMvpCountChara; } }


    //-------------------------------------------------------------------------
    /**
     * 指定要素の辞書データを取得
     * @param eType 要素タイプ
     * @return 指定要素の辞書データ
     */
    //-------------------------------------------------------------------------
    public uint GetWeaponTypeKillCount(EWeaponType eType)
    {
        // These lookups use the dictionary indexer, so a key that is not present throws
        // KeyNotFoundException rather than returning 0.
        return dicPlayerKillCountWeapon[eType];
    }

    public uint GetFieldObjectTypeKillCount(EFieldObjectType eType)
    {
        return dicFieldObjectKillCountType[eType];
    }

    public uint GetFieldObjectTypeRepairCount(EFieldObjectType eType)
    {
        return dicFieldObjectRepairCountType[eType];
    }

    public uint GetCharaMatchWinCount(ECharacter eType)
    {
        return dicMatchWinCountChara[eType];
    }

    public uint GetCharaMatchLoseCount(ECharacter eType)
    {
        return dicMatchLoseCountChara[eType];
    }

    public uint GetCharaMatchDrawCount(ECharacter eType)
    {
        return dicMatchDrawCountChara[eType];
    }

    public uint GetCharaMatchMvpCount(ECharacter eType)
    {
        return dicMatchMvpCountChara[eType];
    }


    //-------------------------------------------------------------------------
    /**
     * クリア
     */
    //-------------------------------------------------------------------------
    public void Clear()
    {
        // Clear assigns new dictionaries rather than emptying the old ones. The copy and parse
        // code depends on these fields being non-null, and every constructor runs this first.
        deathCount = 0;
        dicPlayerKillCountWeapon         = UserStatsDicUtil.NewClearDictionary<EWeaponType>();
        playerKillCountHeadShot          = 0;
        playerKillCountMine              = 0;
        playerKillCountStealth           = 0;
        playerKillCountContinuous        = 0;
        playerDownCount                  = 0;
        playerRescueCount                = 0;
        dicFieldObjectKillCountType      = UserStatsDicUtil.NewClearDictionary<EFieldObjectType>();
        dicFieldObjectRepairCountType    = UserStatsDicUtil.NewClearDictionary<EFieldObjectType>();
        mineUseCount                     = 0;
        medicKitUseCount                 = 0;
        repairSystemUseCount             = 0;
        dicMatchWinCountChara            = UserStatsDicUtil.NewClearDictionary<ECharacter>();
        dicMatchLoseCountChara           = UserStatsDicUtil.NewClearDictionary<ECharacter>();
        dicMatchDrawCountChara           = UserStatsDicUtil.NewClearDictionary<ECharacter>();
        dicMatchMvpCountChara            = UserStatsDicUtil.NewClearDictionary<ECharacter>();
    }

    //-------------------------------------------------------------------------
    /**
     * コンストラクタ
     */
    //-------------------------------------------------------------------------
    public CUserInGameStatsDataOne()
    {
        // The dictionaries are created here, since the fields start out null.
        Clear();
    }

    //-------------------------------------------------------------------------
    /**
     * コンストラクタ
     * @param i_Data インゲーム戦績情報売りデータ
     */
    //-------------------------------------------------------------------------
    public CUserInGameStatsDataOne(IUserInGameStatsDataOne i_Data)
    {
        // Clear must run before CopyFrom because CopyFrom copies into the existing dictionaries
        // rather than assigning new ones.
        Clear();
        CopyFrom(i_Data);
    }

    //-------------------------------------------------------------------------
    /**
     * インゲーム戦績情報データのコピー
     * @param i_Data インゲーム戦績情報データ
     */
    //-------------------------------------------------------------------------
    public void CopyFrom(IUserInGameStatsDataOne i_Data)
    {
        // Scalar counters are copied by value. The dictionaries are filled through CopyDictionary
        // into this object's own instances, so the source's dictionary objects are not shared by
        // reference here.
        if(i_Data != null)
        {
            deathCount = i_Data.DeathCount;
            // The source is read only through the interface, so any IUserInGameStatsDataOne can be
            // copied from, provided its dictionary getters supply what CopyDictionary expects.
            UserStatsDicUtil.CopyDictionary<EWeaponType>(dicPlayerKillCountWeapon, i_Data.PlayerKillCountWeaponDictionary);
            playerKillCountHeadShot    = i_Data.PlayerKillCountHeadShot;
            playerKillCountMine        = i_Data.PlayerKillCountMine;
            playerKillCountStealth     = i_Data.PlayerKillCountStealth;
            playerKillCountContinuous  = i_Data.PlayerKillCountContinuous;
            playerDownCount            = i_Data.PlayerDownCount;
            playerRescueCount          = i_Data.PlayerRescueCount;
            UserStatsDicUtil.CopyDictionary<EFieldObjectType>(dicFieldObjectKillCountType, i_Data.FieldObjectKillCountTypeDictionary);
            UserStatsDicUtil.CopyDictionary<EFieldObjectType>(dicFieldObjectRepairCountType, i_Data.FieldObjectRepairCountTypeDictionary);
            mineUseCount               = i_Data.MineUseCount;
            medicKitUseCount           = i_Data.MedicKitUseCount;
            repairSystemUseCount       = i_Data.RepairSystemUseCount;
            UserStatsDicUtil.CopyDictionary<ECharacter>(dicMatchWinCountChara, i_Data.MatchWinCountCharaDictionary);
            UserStatsDicUtil.CopyDictionary<ECharacter>(dicMatchLoseCountChara, i_Data.MatchLoseCountCharaDictionary);
            UserStatsDicUtil.CopyDictionary<ECharacter>(dicMatchDrawCountChara, i_Data.MatchDrawCountCharaDictionary);
            UserStatsDicUtil.CopyDictionary<ECharacter>(dicMatchMvpCountChara, i_Data.MatchMvpCountCharaDictionary);
        }
        else
        {
            // A null source resets this object to all zeros instead of leaving the old values in
            // place.
            Clear();
        }
    }
    
    //-------------------------------------------------------------------------
    /**
     * Equalsの再定義
     * @param i_Obj 比較対象オブジェクト
     * @return true:同じ false:異なる
     */
    //-------------------------------------------------------------------------
    public override bool Equals(object i_Obj)
    {
        // An exact runtime type match is required, so an instance of a derived class never equals
        // an instance of this class.
        if ((i_Obj == null) || (this.GetType() != i_Obj.GetType())) {
            return false;
        }
        // The cast cannot fail here because the type check above has already passed.
        CUserInGameStatsDataOne cData = (CUserInGameStatsDataOne)i_Obj;
        // Every counter and all seven dictionaries take part in the comparison. The && chain stops
        // at the first difference, and each dictionary is compared through EqualsDictionary.
        return (deathCount == cData.deathCount)
            && UserStatsDicUtil.EqualsDictionary<EWeaponType>(dicPlayerKillCountWeapon, cData.dicPlayerKillCountWeapon)
            && (playerKillCountHeadShot == cData.playerKillCountHeadShot)
            && (playerKillCountMine == cData.playerKillCountMine)
            && (playerKillCountStealth == cData.playerKillCountStealth)
            && (playerKillCountContinuous == cData.playerKillCountContinuous)
            && (playerDownCount == cData.playerDownCount)
            && (playerRescueCount == cData.playerRescueCount)
            && UserStatsDicUtil.EqualsDictionary<EFieldObjectType>(dicFieldObjectKillCountType, cData.dicFieldObjectKillCountType)
            && UserStatsDicUtil.EqualsDictionary<EFieldObjectType>(dicFieldObjectRepairCountType, cData.dicFieldObjectRepairCountType)
            && (mineUseCount == cData.mineUseCount)
            && (medicKitUseCount == cData.medicKitUseCount)
            && (repairSystemUseCount == cData.repairSystemUseCount)
            && UserStatsDicUtil.EqualsDictionary<ECharacter>(dicMatchWinCountChara, cData.dicMatchWinCountChara)
            && UserStatsDicUtil.EqualsDictionary<ECharacter>(dicMatchLoseCountChara, cData.dicMatchLoseCountChara)
            && UserStatsDicUtil.EqualsDictionary<ECharacter>(dicMatchDrawCountChara, cData.dicMatchDrawCountChara)
            && UserStatsDicUtil.EqualsDictionary<ECharacter>(dicMatchMvpCountChara, cData.dicMatchMvpCountChara)
        ;

    }

    //-------------------------------------------------------------------------
    /**
     * インゲーム戦績情報データのリクエストボディシリアライズ
     * @retval 文字列
     *
     * | で区切る。
     */
    //-------------------------------------------------------------------------
    public string MakeSaveDataString()
    {
        // The entry order is fixed: death count, weapon kills, the kill and rescue counters,
        // field-object kills and repairs, the three use counts, then wins, losses, draws and MVPs.
        // The parser does not depend on this order.
        string SaveDataString = string.Empty;
        // The first entry has no leading '|'. Each later entry prepends one, so the result neither
        // starts nor ends with a separator. Example: "DeathCnt=3|KlHdStCnt=0|...".
        SaveDataString += Str_DeathCount + '=' + deathCount.ToString();
        // Each pair becomes prefix + Key.ToString() + '=' + value. For a defined enum member
        // ToString gives its name, which is what ParseSaveDataString checks with Enum.IsDefined.
        // The order of these entries follows the dictionary's enumeration.
        foreach (KeyValuePair<EWeaponType, uint> KeyValue in dicPlayerKillCountWeapon)
        {
            SaveDataString += '|';
            SaveDataString += Str_PlayerKillCountWeaponDic + KeyValue.Key.ToString() + '=' + KeyValue.Value.ToString();
        }
        // Separator before the next plain counter. The same pattern repeats for each scalar below.
        SaveDataString += '|';
        SaveDataString += Str_PlayerKillCountHeadShot + '=' + playerKillCountHeadShot.ToString();
        SaveDataString += '|';
        SaveDataString += Str_PlayerKillCountMine + '=' + playerKillCountMine.ToString();
        SaveDataString += '|';
        SaveDataString += Str_PlayerKillCountStealth + '=' + playerKillCountStealth.ToString();
        SaveDataString += '|';
        SaveDataString += Str_PlayerKillCountContinuous + '=' + playerKillCountContinuous.ToString();
        SaveDataString += '|';
        SaveDataString += Str_PlayerDownCount + '=' + playerDownCount.ToString();
        SaveDataString += '|';
        SaveDataString += Str_PlayerRescueCount + '=' + playerRescueCount.ToString();
        // An empty dictionary writes nothing here, and the string stays well formed because each
        // entry brings its own separator.
        foreach (KeyValuePair<EFieldObjectType, uint> KeyValue in dicFieldObjectKillCountType)
        {
            SaveDataString += '|';
            SaveDataString += Str_FieldObjectKillCountTypeDic + KeyValue.Key.ToString() + '=' + KeyValue.Value.ToString();
        }
        foreach (KeyValuePair<EFieldObjectType, uint> KeyValue in dicFieldObjectRepairCountType)
        {
            SaveDataString += '|';
            SaveDataString += Str_FieldObjectRepairCountTypeDic + KeyValue.Key.ToString() + '=' + KeyValue.Value.ToString();
        }
        SaveDataString += '|';
        SaveDataString += Str_MineUseCount + '=' + mineUseCount.ToString();
        SaveDataString += '|';
        SaveDataString += Str_MedicKitUseCount + '=' + medicKitUseCount.ToString();
        SaveDataString += '|';
        SaveDataString += Str_RepairSystemUseCount + '=' + repairSystemUseCount.ToString();
        // The four character dictionaries are written one after another under their own prefixes,
        // so the same character name appears up to four times with different keys.
        foreach (KeyValuePair<ECharacter, uint> KeyValue in dicMatchWinCountChara)
        {
            SaveDataString += '|';
            SaveDataString += Str_MatchWinCountCharaDic + KeyValue.Key.ToString() + '=' + KeyValue.Value.ToString();
        }
        foreach (KeyValuePair<ECharacter, uint> KeyValue in dicMatchLoseCountChara)
        {
            SaveDataString += '|';
            SaveDataString += Str_MatchLoseCountCharaDic + KeyValue.Key.ToString() + '=' + KeyValue.Value.ToString();
        }
        foreach (KeyValuePair<ECharacter, uint> KeyValue in dicMatchDrawCountChara)
        {
            SaveDataString += '|';
            SaveDataString += Str_MatchDrawCountCharaDic + KeyValue.Key.ToString() + '=' + KeyValue.Value.ToString();
        }
        foreach (KeyValuePair<ECharacter, uint> KeyValue in dicMatchMvpCountChara)
        {
            SaveDataString += '|';
            SaveDataString += Str_MatchMvpCountCharaDic + KeyValue.Key.ToString() + '=' + KeyValue.Value.ToString();
        }
        // The string is built by repeated concatenation, allocating a new string at each step.
        return SaveDataString;
    }

    //-------------------------------------------------------------------------
    /**
     * インゲーム戦績情報データのレスポンスボディデシリアライズ
     * @param i_Str デシリアライズ文字列
     * @retval true:正常に読み込み完了 false：不正データ
     */
    //-------------------------------------------------------------------------
    public bool ParseSaveDataString(string i_Str)
    {
        // A null or empty string goes to the end, where everything is cleared and false is
        // returned.
        if(!string.IsNullOrEmpty(i_Str))
        {
            // Splitting "DeathCnt=3|MnUsCnt=2" gives ["DeathCnt=3", "MnUsCnt=2"]. An empty piece
            // from "||" fails the length check below and is skipped.
            string[] aSaveDataString = i_Str.Split('|');

            foreach (string OneDataString in aSaveDataString)
            {
                // Exactly one '=' is required. "DeathCnt=3" gives two parts, while "DeathCnt" or
                // "a=b=c" give one or three and are ignored without error.
                string[] aStatusDataString = OneDataString.Split('=');
                // A malformed entry is skipped, and the rest of the string is still read.
                if(aStatusDataString.Length != 2)
                {   continue;
                }
                // Exact key matches are tried before the prefix matches below. A key matching
                // nothing is silently ignored.
                if(aStatusDataString[0] == Str_DeathCount)
                {   deathCount = aStatusDataString[1].ToUInt();   continue; }
                if(aStatusDataString[0] == Str_PlayerKillCountHeadShot)
                {   playerKillCountHeadShot = aStatusDataString[1].ToUInt();   continue; }
                if(aStatusDataString[0] == Str_PlayerKillCountMine)
                {   playerKillCountMine = aStatusDataString[1].ToUInt();   continue; }
                if(aStatusDataString[0] == Str_PlayerKillCountStealth)
                {   playerKillCountStealth = aStatusDataString[1].ToUInt();   continue; }
                if(aStatusDataString[0] == Str_PlayerKillCountContinuous)
                {   playerKillCountContinuous = aStatusDataString[1].ToUInt();   continue; }
                if(aStatusDataString[0] == Str_PlayerDownCount)
                {   playerDownCount = aStatusDataString[1].ToUInt();   continue; }
                if(aStatusDataString[0] == Str_PlayerRescueCount)
                {   playerRescueCount = aStatusDataString[1].ToUInt();   continue; }
                if(aStatusDataString[0] == Str_MineUseCount)
                {   mineUseCount = aStatusDataString[1].ToUInt();   continue; }
                if(aStatusDataString[0] == Str_MedicKitUseCount)
                {   medicKitUseCount = aStatusDataString[1].ToUInt();   continue; }
                if(aStatusDataString[0] == Str_RepairSystemUseCount)
                {   repairSystemUseCount = aStatusDataString[1].ToUInt();   continue; }
                // IndexOf(...) == 0 means the key starts with the prefix. The rest of the key is
                // then taken as an enum member name.
                if(aStatusDataString[0].IndexOf(Str_PlayerKillCountWeaponDic) == 0)
                {
                    // Taking the text after the prefix yields the enum member name, which
                    // Enum.IsDefined checks below.
                    string TypeStr = aStatusDataString[0].Substring(Str_PlayerKillCountWeaponDic.Length);
                    // Enum.IsDefined with a string matches member names exactly, so an unknown or
                    // numeric name is dropped. The continue still runs, so such an entry never
                    // falls through to the later prefix checks.
                    if (System.Enum.IsDefined(typeof(EWeaponType), TypeStr))
                    {
                        EWeaponType eType = (EWeaponType)System.Enum.Parse(typeof(EWeaponType), TypeStr);
                        uint uValue = aStatusDataString[1].ToUInt();
                        // Assigning through the indexer adds the key if absent or overwrites it.
                        // If a name repeats in the string, the last value wins.
                        dicPlayerKillCountWeapon[eType] = uValue;
                    }
                    // Each prefix block ends with continue, so an entry is applied to at most one
                    // field.
                    continue;
                }
                if(aStatusDataString[0].IndexOf(Str_FieldObjectKillCountTypeDic) == 0)
                {
                    string TypeStr = aStatusDataString[0].Substring(Str_FieldObjectKillCountTypeDic.Length);
                    if (System.Enum.IsDefined(typeof(EFieldObjectType), TypeStr))
                    {
                        EFieldObjectType eType = (EFieldObjectType)System.Enum.Parse(typeof(EFieldObjectType), TypeStr);
                        uint uValue = aStatusDataString[1].ToUInt();
                        dicFieldObjectKillCountType[eType] = uValue;
                    }
                    continue;
                }
                if(aStatusDataString[0].IndexOf(Str_FieldObjectRepairCountTypeDic) == 0)
                {
                    string TypeStr = aStatusDataString[0].Substring(Str_FieldObjectRepairCountTypeDic.Length);
                    if (System.Enum.IsDefined(typeof(EFieldObjectType), TypeStr))
                    {
                        EFieldObjectType eType = (EFieldObjectType)System.Enum.Parse(typeof(EFieldObjectType), TypeStr);
                        uint uValue = aStatusDataString[1].ToUInt();
                        dicFieldObjectRepairCountType[eType] = uValue;
                    }
                    continue;
                }
                if(aStatusDataString[0].IndexOf(Str_MatchWinCountCharaDic) == 0)
                {
                    string TypeStr = aStatusDataString[0].Substring(Str_MatchWinCountCharaDic.Length);
                    if (System.Enum.IsDefined(typeof(ECharacter), TypeStr))
                    {
                        ECharacter eType = (ECharacter)System.Enum.Parse(typeof(ECharacter), TypeStr);
                        uint uValue = aStatusDataString[1].ToUInt();
                        dicMatchWinCountChara[eType] = uValue;
                    }
                    continue;
                }
                if(aStatusDataString[0].IndexOf(Str_MatchLoseCountCharaDic) == 0)
                {
                    string TypeStr = aStatusDataString[0].Substring(Str_MatchLoseCountCharaDic.Length);
                    if (System.Enum.IsDefined(typeof(ECharacter), TypeStr))
                    {
                        ECharacter eType = (ECharacter)System.Enum.Parse(typeof(ECharacter), TypeStr);
                        uint uValue = aStatusDataString[1].ToUInt();
                        dicMatchLoseCountChara[eType] = uValue;
                    }
                    continue;
                }
                if(aStatusDataString[0].IndexOf(Str_MatchDrawCountCharaDic) == 0)
                {
                    string TypeStr = aStatusDataString[0].Substring(Str_MatchDrawCountCharaDic.Length);
                    if (System.Enum.IsDefined(typeof(ECharacter), TypeStr))
                    {
                        ECharacter eType = (ECharacter)System.Enum.Parse(typeof(ECharacter), TypeStr);
                        uint uValue = aStatusDataString[1].ToUInt();
                        dicMatchDrawCountChara[eType] = uValue;
                    }
                    continue;
                }
                if(aStatusDataString[0].IndexOf(Str_MatchMvpCountCharaDic) == 0)
                {
                    string TypeStr = aStatusDataString[0].Substring(Str_MatchMvpCountCharaDic.Length);
                    if (System.Enum.IsDefined(typeof(ECharacter), TypeStr))
                    {
                        ECharacter eType = (ECharacter)System.Enum.Parse(typeof(ECharacter), TypeStr);
                        uint uValue = aStatusDataString[1].ToUInt();
                        dicMatchMvpCountChara[eType] = uValue;
                    }
                    continue;
                }
            }
            // Returns true even if no entry was recognised. Parsing only writes the fields it
            // finds, so counters absent from the string keep their previous values; call Clear
            // first for a fresh load.
            return true;
        }
        // Only a null or empty input resets this object, and that is the only case that returns
        // false.
        Clear();
        return false;
    }
}


/* ========================================================================= */
//   クラス 
/* ========================================================================= */

//-----------------------------------------------------------------------------
/**
 * インゲーム戦績情報 データクラス
 */
//-----------------------------------------------------------------------------
public class CUserInGameStatsData : IUserInGameStatsData, IUserInGameStatsDataOne
{
    //-------------------------------------------------------------------------
    /** 定数群 */
    //-------------------------------------------------------------------------
    private const string Str_InGameStoryStats = "InGVsSt";          // ゲーム別(Story)
    private const string Str_InGameVSStats    = "InGStSt";          // ゲーム別(VS)


    //-------------------------------------------------------------------------
    /** メンバ変数群 */
    //-------------------------------------------------------------------------
    public CUserInGameStatsDataOne inGameStoryStats = null;           // ゲーム別(Story)
    /// <summary>
    /// Both sections are null only until the constructor's Clear runs. Every summing member below
    /// dereferences both without a null check.
    /// </summary>
    public CUserInGameStatsDataOne inGameVSStats = null;              // ゲーム別(VS)


    //-------------------------------------------------------------------------
    /** 公開変数群 */
    //-------------------------------------------------------------------------
    /* -- 分割取得系 ---------------------- */
    public IUserInGameStatsDataOne  InGameStoryStats { get { return inGameStoryStats; } }            // ゲーム別(Story)
    /// <summary>
    /// Returns the section objects themselves, so changes made through these references act on this
    /// aggregate.
    /// </summary>
    public IUserInGameStatsDataOne  InGameVSStats { get { return inGameVSStats; } }                   // ゲーム別(VS)

    /* -- 情報取得系(IUserInGameStatsDataOne変換) -- */
    public uint DeathCount              { get { return inGameStoryStats.DeathCount + inGameVSStats.DeathCount; } }
    public uint PlayerKillCountMine     { get { return inGameStoryStats.PlayerKillCountMine + inGameVSStats.PlayerKillCountMine; } }
    public uint PlayerKillCountStealth  { get { return inGameStoryStats.PlayerKillCountStealth + inGameVSStats.PlayerKillCountStealth; } }
    public uint PlayerDownCount         { get { return inGameStoryStats.PlayerDownCount + inGameVSStats.PlayerDownCount; } }
    public uint PlayerRescueCount       { get { return inGameStoryStats.PlayerRescueCount + inGameVSStats.PlayerRescueCount; } }
    public uint FieldObjectRepairCount  { get { return inGameStoryStats.FieldObjectRepairCount + inGameVSStats.FieldObjectRepairCount; } }
    public uint MineUseCount            { get { return inGameStoryStats.MineUseCount + inGameVSStats.MineUseCount; } }
    public uint MedicKitUseCount        { get { return inGameStoryStats.MedicKitUseCount + inGameVSStats.MedicKitUseCount; } }
    public uint RepairSystemUseCount    { get { return inGameStoryStats.RepairSystemUseCount + inGameVSStats.RepairSystemUseCount; } }

    /// <summary>
    /// Each section's MatchPlayCount is already its wins + losses + draws, so this equals the sum
    /// of all six totals.
    /// </summary>
    public uint MatchPlayCount          { get { return inGameStoryStats.MatchPlayCount + inGameVSStats.MatchPlayCount; } }
    public uint MatchWinCount           { get { return inGameStoryStats.MatchWinCount + inGameVSStats.MatchWinCount; } }
    public uint MatchLoseCount          { get { return inGameStoryStats.MatchLoseCount + inGameVSStats.MatchLoseCount; } }
    public uint MatchDrawCount          { get { return inGameStoryStats.MatchDrawCount + inGameVSStats.MatchDrawCount; } }

    /// <summary>
    /// Kill totals are computed over each section's weapon dictionary and then added. Example:
    /// Story 4 and VS 6 give 10.
    /// </summary>
    public uint PlayerKillCount           { get { return inGameStoryStats.PlayerKillCount + inGameVSStats.PlayerKillCount; } }
    public uint PlayerKillCountContinuous { get { return inGameStoryStats.PlayerKillCountContinuous + inGameVSStats.PlayerKillCountContinuous; } }
    public uint PlayerKillCountHeadShot   { get { return inGameStoryStats.PlayerKillCountHeadShot + inGameVSStats.PlayerKillCountHeadShot; } }
    public uint MatchMvpCount             { get { return inGameStoryStats.MatchMvpCount + inGameVSStats.MatchMvpCount; } }
    public uint FieldObjectKillCount      { get { return inGameStoryStats.FieldObjectKillCount + inGameVSStats.FieldObjectKillCount; } }

    public ECharacter FavoriteCharacter
    {   // よく使用したキャラ
        get
        {
            ECharacter eFavoriteChara = ECharacter.Unknown;
            uint uMaxMatch = 0;
            foreach( ECharacter eType in System.Enum.GetValues(typeof(ECharacter)) )
            {
                // Reads the sections' public dictionary fields directly and adds win, draw and
                // lose across both sections. Example: Story 2 + 0 + 1 and VS 3 + 1 + 0 give 7.
                // Each dictionary must hold every ECharacter value as a key.
                uint uMatchCount
                    = inGameStoryStats.dicMatchWinCountChara[eType] + inGameStoryStats.dicMatchDrawCountChara[eType]
                        + inGameStoryStats.dicMatchLoseCountChara[eType]
                        + inGameVSStats.dicMatchWinCountChara[eType] + inGameVSStats.dicMatchDrawCountChara[eType]
                        + inGameVSStats.dicMatchLoseCountChara[eType];
                // Same selection rule as the single-section version: the first value visited wins
                // outright, and after that only a strictly larger combined total replaces it.
                if ((eFavoriteChara == ECharacter.Unknown) || (uMatchCount > uMaxMatch))
                {   eFavoriteChara = eType;
                    uMaxMatch = uMatchCount;
                }
            }
            return eFavoriteChara;
        }
    }


    /* -- 辞書読み取り系 ------------------ */
    public Dictionary<EWeaponType, uint>     PlayerKillCountWeaponDictionary            { get { return null; } }
    public Dictionary<EFieldObjectType, uint> FieldObjectKillCountTypeDictionary        { get { return null; } }
    public Dictionary<EFieldObjectType, uint>  FieldObjectRepairCountTypeDictionary     { get { return null; } }
    public Dictionary<ECharacter, uint> MatchWinCountCharaDictionary    { get { return null; } }
    public Dictionary<ECharacter, uint> MatchLoseCountCharaDictionary   { get { return null; } }
    public Dictionary<ECharacter, uint> MatchDrawCountCharaDictionary   { get { return null; } }
    public Dictionary<ECharacter, uint> MatchMvpCountCharaDictionary    { get { return null; } }


    //-------------------------------------------------------------------------
    /**
     * 指定要素の辞書データを取得
     * @param eType 要素タイプ
     * @return 指定要素の辞書データ
     */
    //-------------------------------------------------------------------------
    public uint GetWeaponTypeKillCount(EWeaponType eType)
    {
        // Each per-key total asks both sections, so the key must exist in both sections'
        // dictionaries or the indexer throws.
        return inGameStoryStats.GetWeaponTypeKillCount(eType) + inGameVSStats.GetWeaponTypeKillCount(eType);
    }

    public uint GetFieldObjectTypeKillCount(EFieldObjectType eType)
    {
        return inGameStoryStats.GetFieldObjectTypeKillCount(eType) + inGameVSStats.GetFieldObjectTypeKillCount(eType);
    }

    public uint GetFieldObjectTypeRepairCount(EFieldObjectType eType)
    {
        return inGameStoryStats.GetFieldObjectTypeRepairCount(eType) + inGameVSStats.GetFieldObjectTypeRepairCount(eType);
    }

    public uint GetCharaMatchWinCount(ECharacter eType)
    {
        return inGameStoryStats.GetCharaMatchWinCount(eType) + inGameVSStats.GetCharaMatchWinCount(eType);
    }

    public uint GetCharaMatchLoseCount(ECharacter eType)
    {
        return inGameStoryStats.GetCharaMatchLoseCount(eType) + inGameVSStats.GetCharaMatchLoseCount(eType);
    }

    public uint GetCharaMatchDrawCount(ECharacter eType)
    {
        return inGameStoryStats.GetCharaMatchDrawCount(eType) + inGameVSStats.GetCharaMatchDrawCount(eType);
    }

    public uint GetCharaMatchMvpCount(ECharacter eType)
    {
        return inGameStoryStats.GetCharaMatchMvpCount(eType) + inGameVSStats.GetCharaMatchMvpCount(eType);
    }


    //-------------------------------------------------------------------------
    /**
     * クリア
     */
    //-------------------------------------------------------------------------
    public void Clear()
    {
        // Creates new section objects rather than clearing the existing ones, so section
        // references obtained earlier keep the old data.
        inGameStoryStats = new CUserInGameStatsDataOne();
        inGameVSStats    = new CUserInGameStatsDataOne();
    }

    //-------------------------------------------------------------------------
    /**
     * コンストラクタ
     */
    //-------------------------------------------------------------------------
    public CUserInGameStatsData()
    {
        // Creates both sections; copying and parsing both write into them.
        Clear();
    }

    //-------------------------------------------------------------------------
    /**
     * コンストラクタ
     * @param i_Data インゲーム戦績情報売りデータ
     */
    //-------------------------------------------------------------------------
    public CUserInGameStatsData(IUserInGameStatsData i_Data)
    {
        // Clear must come first because CopyFrom copies into the existing sections.
        Clear();
        CopyFrom(i_Data);
    }

    //-------------------------------------------------------------------------
    /**
     * インゲーム戦績情報データのコピー
     * @param i_Data インゲーム戦績情報データ
     */
    //-------------------------------------------------------------------------
    public void CopyFrom(IUserInGameStatsData i_Data)
    {
        // A null source clears both sections.
        if(i_Data != null)
        {
            // Copies section by section into this object's own instances. If the source returns a
            // null section, CopyFrom in CUserInGameStatsDataOne clears the matching section here.
            inGameStoryStats.CopyFrom(i_Data.InGameStoryStats);
            inGameVSStats.CopyFrom(i_Data.InGameVSStats);
        }
        else
        {
            Clear();
        }
    }


    //-------------------------------------------------------------------------
    /**
     * Equalsの再定義
     * @param i_Obj 比較対象オブジェクト
     * @return true:同じ false:異なる
     */
    //-------------------------------------------------------------------------
    public override bool Equals(object i_Obj)
    {
        // Requires the exact same runtime type, as in the single-section class.
        if ((i_Obj == null) || (this.GetType() != i_Obj.GetType())) {
            return false;
        }
        CUserInGameStatsData cData = (CUserInGameStatsData)i_Obj;
        // Equal only if both sections are equal under the single-section Equals.
        return inGameStoryStats.Equals(cData.inGameStoryStats)
                && inGameVSStats.Equals(cData.inGameVSStats)
        ;
    }


    //---------------------------------------------------------------------------
    /**
     * インゲーム戦績情報データのリクエストボディシリアライズ
     * @retval 文字列
     *
     * / で区切る。
     */
    //---------------------------------------------------------------------------
    public string MakeSaveDataString()
    {
        // The result looks like "InGVsSt:" + story string + "/" + "InGStSt:" + VS string. The
        // inner strings use only '|' and '=', so ':' and '/' stay free as outer separators as long
        // as no enum member name contains them.
        string SaveDataString = string.Empty;
        // Each section's inner string is written with no escaping.
        SaveDataString += Str_InGameStoryStats + ':' + inGameStoryStats.MakeSaveDataString();
        SaveDataString += '/';
        SaveDataString += Str_InGameVSStats + ':' + inGameVSStats.MakeSaveDataString();
        return SaveDataString;
    }


    //-------------------------------------------------------------------------
    /**
     * インゲーム戦績情報データのレスポンスボディデシリアライズ
     * @param i_Str デシリアライズ文字列
     * @retval true:正常に読み込み完了 false：不正データ
     */
    //-------------------------------------------------------------------------
    public bool ParseSaveDataString(string i_Str)
    {
        // A null or empty string goes to the end, where both sections are cleared.
        if(!string.IsNullOrEmpty(i_Str))
        {
            // Splits on '/' to get one piece per section, then each piece on ':' into section key
            // and body.
            string[] aSaveDataString = i_Str.Split('/');

            foreach (string OneDataString in aSaveDataString)
            {
                // A body containing ':' would give more than two parts, and the whole section
                // would be skipped.
                string[] aStatusDataString = OneDataString.Split(':');
                // Pieces without exactly one ':' are ignored, and the other section is still read.
                if(aStatusDataString.Length != 2)
                {   continue;
                }
                // The section parser's return value is ignored. "InGVsSt:" yields an empty body,
                // which clears that section while this method still returns true.
                if(aStatusDataString[0] == Str_InGameStoryStats)
                {   inGameStoryStats.ParseSaveDataString(aStatusDataString[1]);   continue; }
                if(aStatusDataString[0] == Str_InGameVSStats)
                {   inGameVSStats.ParseSaveDataString(aStatusDataString[1]);   continue; }
            }
            // Returns true whenever the input is non-empty, even if neither key matched. A section
            // missing from the string keeps its previous values.
            return true;
        }
        // Only a null or empty input clears both sections, and only then is false returned.
        Clear();
        return false;
    }
}
