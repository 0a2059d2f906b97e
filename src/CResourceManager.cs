using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using Photon;
using PhotonHashtable = ExitGames.Client.Photon.Hashtable;

#if UNITY_EDITOR
using UnityEditor;
#endif

/// <summary>
/// リソース管理
/// </summary>
public class CResourceManager : CMonoSingleton<CResourceManager>
{
    CDataBase m_DataBase = null;
    
    /// <summary>日本/英語</summary>
    public enum ELanguage
    {
        Localized = 0,
        English,
    }

    public static bool isTutorialPlay = false;
    public static string OPENING_MOVIE_NAME = "talleria_op_fix.mp4";
    private const string NETSETING_SO_PATH = "ScriptableObjects/NetworkSettings";

    /// <summary> ダウンロード中断中か</summary>
    public bool DownLoadPause = false;
    /// <summary> 最後にダウンロードが更新された時間 </summary>
    public float DownLoadLastCheckTime = 0;
    /// <summary> エラーメッセージを表示中か </summary>
    public bool DownLoadErrorOpen = false;

    /// <summary> ダウンロード試行カウント </summary>
    public int DownLoadRetryCount = 1;

    // アセットバンドルのURL
    private string m_AssetBundleUrl = string.Empty;
    // アセットバンドルのURLの後置文字列
    private string m_AssetBundleUrlPostfix = string.Empty;
    // サウンドのURL
    private string m_SoundUrl = string.Empty;
    // ムービーのURL
    private string m_MovieUrl = string.Empty;

    // 資源更新対応のキューシート情報(キー:キューシート名)
    public Dictionary<string, CAdxManager.CueSheetInfo> m_SoundUpdateDictKeyName = new Dictionary<string, CAdxManager.CueSheetInfo>();
    // 資源更新対応のキューシート情報(キー:キューシートタイプ)
    public Dictionary<int, CAdxManager.CueSheetInfo> m_SoundUpdateDictKeyType = new Dictionary<int, CAdxManager.CueSheetInfo>();

    // アセットバンドル名
    protected string[] m_AssetBundleNames = new string[] { "scriptable/boostdef", "scriptable/chipdef" };

    // ストーリー演出のScriptableObject
    [SerializeField] CSO_StoryPageSettings m_soStoryPageSettings = null;
    // CSO_AssetBundleSetDef.
    CSO_AssetBundleSetDef assetBundleSetDef;

    /// <summary>リソースバージョン</summary>
    public int ResourceVersion
    {
        get;
        private set;
    }

    /// <summary>サウンドリソース情報</summary>
    public List<CSO_ResourceVersion.SoundVersionInfo> SoundResourceList
    {
        get;
        private set;
    }

    /// <summary>アセットバンドルのURL</summary>
    public string AssetBundleUrl
    {
        get { return m_AssetBundleUrl + m_AssetBundleUrlPostfix; }
        set { m_AssetBundleUrl = value; }
    }

    /// <summary>アセットバンドルのURLの後置文字列</summary>
    public string AssetBundleUrlPostfix
    {
        get { return m_AssetBundleUrlPostfix; }
        set { m_AssetBundleUrlPostfix = value; }
    }

    /// <summary>サウンドのURL</summary>
    public string SoundUrl
    {
        get { return m_SoundUrl; }
        set { m_SoundUrl = value; }
    }

    /// <summary>ムービーのURL</summary>
    public string MovieUrl
    {
        get { return m_MovieUrl; }
        set { m_MovieUrl = value; }
    }

    /// <summary>
    /// アセットバンドル・サウンド・ムービーの取得先サーバーを設定
    /// </summary>
    /// <param name="serverIP"></param>
    public void SetAssetBundleIP( string serverIP )
    {
        m_AssetBundleUrl = serverIP + "/AssetBundles";
        m_SoundUrl = serverIP + "/Sound/";
        m_MovieUrl = serverIP + "/Movie/";
        CAssetBundleManager.Instance.SetBaseURL( AssetBundleUrl );
    }

    //---------------------------------------------------------
    // プレーヤーがデフォルトで持つ武器のインスタンスIDリスト
    public static readonly List<long> DefaultWeaponBelongingIdList = new List<long>() {
        -2, // 汎用アサルトライフル
    };

    // プレーヤーがデフォルトで持つ武器のインスタンスIDと説明IDのテーブル
    public static readonly Dictionary<long, int> DefaultWeaponDictionary = new Dictionary<long, int>() {
        { -2, 170000000 }, // 汎用アサルトライフル
    };

    // プレーヤーの初期装備武器の説明IDテーブル
    // Key:CPlayerPawn.EWeaponSlot / Value:武器説明ID
    public static readonly Dictionary<int, int> PresetWeaponIdTable = new Dictionary<int, int>
    {
        {(int)CPlayerPawn.EWeaponSlot.Slot0, 170000000},   // 汎用アサルトライフル
        {(int)CPlayerPawn.EWeaponSlot.Slot1, 170000000},   // 汎用アサルトライフル
        {(int)CPlayerPawn.EWeaponSlot.Slot2, 0},      // 無し
        {(int)CPlayerPawn.EWeaponSlot.Slot3, 0},  // 無し
        {(int)CPlayerPawn.EWeaponSlot.Slot4, 134217728},  // グレネードパック
    };

    // プレーヤーがデフォルトで持つキャラクターデータテーブルのID
    public static readonly List<int> PresetCharacterIdList = new List<int>() {
        1,
        2
    };

    // プレーヤーがデフォルトで持つ施設の説明IDリスト
    public static readonly List<int> PresetFieldObjIdList = new List<int>() 
    {
    };

    // プレーヤーがデフォルトで持っているX素材のデフォルトコストリスト
    public static readonly List<int> PresetMaterialIdList = new List<int>() {
        1
    };

    // プレーヤーがデフォルトで持つチップの説明IDリスト
    public static readonly List<int> PresetChiplIdList = new List<int>() {
        1
    };
    // プレーヤーがデフォルトで持ブスト説明IDリスト
    public static readonly List<int> PresetBoostItemIdList = new List<int>() {
    };

    // プレーヤーの初期設定のベースマップ
    public static readonly List<int> DefaultBaseMapIdList = new List<int>() {
        -1,
    };
    //---------------------------------------------------------
    // 拡張施設の説明ID
    // ※拡張施設はコンポーネントのみで当面モデルは存在せず、マップエディタでの設置もできない。対応するFieldObjectDefも存在しない
    // ※Storyテーブルの友軍ユニットIDにこの拡張施設IDを設定できてしまうため、専用の対応する施設ビューアを用意するためにBase値を変更する必要あり
    // スポーンポイント
    public const int ExFieldObjId_SpawnPoint = 120000000;
    // HQ(本陣)
    public const int ExFieldObjId_Headquaters = 121000000;
    // 01:建造中/ 02:中枢防衛施設(名称未定) / 03:攻撃砲台 (CExAppearanceDataBase参照、末尾2桁はTeamColor_200=暫定を指定)
    public const int ExFieldObjId_CenterBattery = 122000100;      // 01:建造中
    public const int ExFieldObjId_TeamBattery = 122000200;        // 02:建造済拠点防衛施設
    //---------------------------------------------------------

    [SerializeField]
    private CSO_MapEditorSettings m_soMapEditorSettings = null;

    // オンラインバトル結果画面のキャラクターの演出
    private CSO_OnlineBattleResultSettings m_soOnlineBattleResultSettings = null;
    public CSO_OnlineBattleResultSettings SO_OnlineBattleResultSettings { get { return m_soOnlineBattleResultSettings; } }

    /// <summary>
    /// ストーリーページエディタ設定ScriptableObject
    /// </summary>
    public CSO_StoryPageSettings SO_StoryPageSettings { get { return m_soStoryPageSettings; } }


    /// <summary>
    /// マップエディタ設定ScriptableObject
    /// </summary>
    public CSO_MapEditorSettings SO_MapEditorSettings { get { return m_soMapEditorSettings; } }

    /// <summary>
    /// チップIDか
    /// </summary>
    /// <param name="i_ID"></param>
    /// <returns></returns>
    public static bool IsChip( int i_ID )
    {
        return ( CHIP_FLAGID & i_ID ) > 0;
    }

    /// <summary> スタミナ回復アイテムか </summary>
    /// <param name="i_BoostItemId"></param>
    public static bool IsStaminaRecoverItem( int i_BoostItemId )
    {
        return ( i_BoostItemId == STAMINA_ITEM_ID );
    }

    /// <summary>データベース</summary>
    public CDataBase DB
    {
        get { return m_DataBase; }
    }

    /// <summary>
    /// 定義ScriptableObjectをフォルダから読み込んでセットアップ
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="i_DefFolderPath"></param>
    /// <param name="i_Date"></param>
    /// <param name="i_FnSetup"></param>
    private static void SetupByDefScriptableObjects<T>( string i_DefFolderPath, System.DateTime i_Date, System.Action<T[], System.DateTime> i_FnSetup ) where T : ScriptableObject
    {
        if( string.IsNullOrEmpty( i_DefFolderPath ) ) return;
        if( i_FnSetup == null ) return;

        T[] soList = Resources.LoadAll<T>( i_DefFolderPath );
        i_FnSetup( soList, i_Date );
    }

    /// <summary>
    /// 定義ScriptableObjectをフォルダから読み込んで上書き
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="i_DefFolderPath"></param>
    /// <param name="i_Date"></param>
    /// <param name="i_FnSetup"></param>
    private static void OverwriteDefScriptableObjects<T>( string i_DefFolderPath, System.DateTime i_Date, System.Action<T[]> i_FnSetup ) where T : ScriptableObject
    {
        if( string.IsNullOrEmpty( i_DefFolderPath ) ) return;
        if( i_FnSetup == null ) return;

        T[] soList = Resources.LoadAll<T>( i_DefFolderPath );
        i_FnSetup( soList );
    }

    /// <summary>
    /// 初期化
    /// </summary>
    protected override void OnInitialize()
    {
        System.DateTime date = System.DateTime.MinValue;
        m_DataBase = new CDataBase();
        SetupByDefScriptableObjects<CSO_CharacterDef>( "ScriptableObjects/CharaDef", date, m_DataBase.SetupCharacterDefTableBySOList );
        SetupByDefScriptableObjects<CSO_WeaponDef>( "ScriptableObjects/WeaponDef", date, m_DataBase.SetupWeaponDefTableBySOList );
        SetupByDefScriptableObjects<CSO_FieldObjectDef>( "ScriptableObjects/FieldObjDef", date, m_DataBase.SetupFieldObjectDefTableBySOList );
        SetupByDefScriptableObjects<CSO_ClothesDef>( "ScriptableObjects/ClothesDef", date, m_DataBase.SetupClothesDefTableBySOList );
        SetupByDefScriptableObjects<CSO_MaterialDef>( "ScriptableObjects/MaterialDef", date, m_DataBase.SetupMaterialDefTableBySOList );
        SetupByDefScriptableObjects<CSO_BoostItemDef>( "ScriptableObjects/BoostItemDef", date, m_DataBase.SetupBoostItemDefTableBySOList );
        SetupByDefScriptableObjects<CSO_ChipDef>( "ScriptableObjects/ChipDef", date, m_DataBase.SetupChipDefTableBySOList );
        SetupByDefScriptableObjects<CSO_ChatMessageDef>( "ScriptableObjects/ChatMsgDef", date, m_DataBase.SetupChatMessageDefTableBySOList );
        SetupByDefScriptableObjects<CSO_BaseMapDef>( "ScriptableObjects/BaseMapDef", date, m_DataBase.SetupBaseMapDefTableBySOList );
        SetupByDefScriptableObjects<CSO_LimitIncreaserDef>( "ScriptableObjects/LimitIncDef", date, m_DataBase.SetupLimitIncreaserDefTableBySOList );
        SetupByDefScriptableObjects<CSO_ShopItemDef>( "ScriptableObjects/ShopItemDef", date, m_DataBase.SetupShopItemDefTableBySOList );
        SetupByDefScriptableObjects<CSO_BotDef>( "ScriptableObjects/BotDef", date, m_DataBase.SetupBotDefTableBySOList );
        SetupByDefScriptableObjects<CSO_GameRuleDef>( "ScriptableObjects/GameRuleDef", date, m_DataBase.SetupGameRuleDefTableBySOList );
        SetupByDefScriptableObjects<CSO_ReceiveBoxMessageDef>( "ScriptableObjects/ReceiveBoxMsgDef", date, m_DataBase.SetupReceiveBoxMessageDefTableBySOList );
        SetupByDefScriptableObjects<CSO_SoundUpdateDef>( "ScriptableObjects/SoundUpdateDef", date, m_DataBase.SetupSoundUpdateDefTableBySOList );
        SetupByDefScriptableObjects<CSO_WeaponReinforceDef>( "ScriptableObjects/WeaponReinforceDef", date, m_DataBase.SetupWeaponReinforceDefTableBySOList );
        SetupByDefScriptableObjects<CSO_GachaTicketDef>( "ScriptableObjects/GachaTicketDef", date, m_DataBase.SetupGachaTicketDefTableBySOList );
        SetupByDefScriptableObjects<CSO_MissionDef>( "ScriptableObjects/MissionDef", date, m_DataBase.SetupMissionDefTableBySOList );
        SetupByDefScriptableObjects<CSO_MissionRewardDef>( "ScriptableObjects/MissionRewardDef", date, m_DataBase.SetupMissionRewardDefTableBySOList );
        SetupByDefScriptableObjects<CSO_CommonParametersDef>( "ScriptableObjects/CommonParametersDef", date, m_DataBase.SetupCommonParametersDefTableBySOList );
        SetupByDefScriptableObjects<CSO_PlayerLevelDef>( "ScriptableObjects/PlayerLevelDef", date, m_DataBase.SetupPlayerLevelDefTableBySOList );
        SetupByDefScriptableObjects<CSO_BannedWordDef>( "ScriptableObjects/BannedWordDef", date, m_DataBase.SetupBannedWordDefTableBySOList );
        SetupByDefScriptableObjects<CSO_GameSettings>( "ScriptableObjects/GameSettings", date, m_DataBase.SetupGameSettingsTableBySOList );
        SetupByDefScriptableObjects<CSO_StoryDef>( "ScriptableObjects/StoryDef", date, ( defList, defDate ) =>
        {
            m_DataBase.SetupDefTableBySOList<CStoryDef, CSO_StoryDef>( defList, defDate, so => so.m_Def );
        } );
        SetupByDefScriptableObjects<CSO_RankDef>( "ScriptableObjects/RankDef", date, ( defList, defDate ) =>
        {
            m_DataBase.SetupDefTableBySOList<CRankDef, CSO_RankDef>( defList, defDate, so => so.m_Def );
        } );
        SetupByDefScriptableObjects<GachaRarityMotionChance>( "ScriptableObjects/GachaMotionDef", date, ( defList, defDate ) =>
        {
            m_DataBase.SetupDefTableBySOList<GachaRarityMotionChance, GachaRarityMotionChance>( defList, defDate, so => so );
        } );
        Resources.UnloadUnusedAssets();
        m_AssetBundleUrlPostfix = CSaveDataManager.Instance.DbgABURLPostfix;
    }

    /// <summary>
    /// ローカルの定義データで上書き
    /// </summary>
    protected void OverWriteLoacalData()
    {
        System.DateTime date = System.DateTime.MinValue;
        OverwriteDefScriptableObjects<CSO_CharacterDef>( "ScriptableObjects/CharaDef", date, AllowOverwriteData );
        OverwriteDefScriptableObjects<CSO_WeaponDef>( "ScriptableObjects/WeaponDef", date, AllowOverwriteData );
        OverwriteDefScriptableObjects<CSO_FieldObjectDef>( "ScriptableObjects/FieldObjDef", date, AllowOverwriteData );
        OverwriteDefScriptableObjects<CSO_ClothesDef>( "ScriptableObjects/ClothesDef", date, AllowOverwriteData );
        OverwriteDefScriptableObjects<CSO_MaterialDef>( "ScriptableObjects/MaterialDef", date, AllowOverwriteData );
        OverwriteDefScriptableObjects<CSO_BoostItemDef>( "ScriptableObjects/BoostItemDef", date, AllowOverwriteData );
        OverwriteDefScriptableObjects<CSO_ChipDef>( "ScriptableObjects/ChipDef", date, AllowOverwriteData );
        OverwriteDefScriptableObjects<CSO_ChatMessageDef>( "ScriptableObjects/ChatMsgDef", date, AllowOverwriteData );
        OverwriteDefScriptableObjects<CSO_BaseMapDef>( "ScriptableObjects/BaseMapDef", date, AllowOverwriteData );
        OverwriteDefScriptableObjects<CSO_LimitIncreaserDef>( "ScriptableObjects/LimitIncDef", date, AllowOverwriteData );
        OverwriteDefScriptableObjects<CSO_ShopItemDef>( "ScriptableObjects/ShopItemDef", date, AllowOverwriteData );
        OverwriteDefScriptableObjects<CSO_BotDef>( "ScriptableObjects/BotDef", date, AllowOverwriteData );
        OverwriteDefScriptableObjects<CSO_GameRuleDef>( "ScriptableObjects/GameRuleDef", date, AllowOverwriteData );
        OverwriteDefScriptableObjects<CSO_ReceiveBoxMessageDef>( "ScriptableObjects/ReceiveBoxMsgDef", date, AllowOverwriteData );
        OverwriteDefScriptableObjects<CSO_SoundUpdateDef>( "ScriptableObjects/SoundUpdateDef", date, AllowOverwriteData );
        OverwriteDefScriptableObjects<CSO_WeaponReinforceDef>( "ScriptableObjects/WeaponReinforceDef", date, AllowOverwriteData );
        OverwriteDefScriptableObjects<CSO_GachaTicketDef>( "ScriptableObjects/GachaTicketDef", date, AllowOverwriteData );
        OverwriteDefScriptableObjects<CSO_MissionDef>( "ScriptableObjects/MissionDef", date, AllowOverwriteData );
        OverwriteDefScriptableObjects<CSO_MissionRewardDef>( "ScriptableObjects/MissionRewardDef", date, AllowOverwriteData );
        OverwriteDefScriptableObjects<CSO_CommonParametersDef>( "ScriptableObjects/CommonParametersDef", date, AllowOverwriteData );
        OverwriteDefScriptableObjects<CSO_PlayerLevelDef>( "ScriptableObjects/PlayerLevelDef", date, AllowOverwriteData );
        OverwriteDefScriptableObjects<CSO_BannedWordDef>( "ScriptableObjects/BannedWordDef", date, AllowOverwriteData );
        OverwriteDefScriptableObjects<CSO_GameSettings>( "ScriptableObjects/GameSettings", date, AllowOverwriteData );
        OverwriteDefScriptableObjects<CSO_StoryDef>( "ScriptableObjects/StoryDef", date, AllowOverwriteData );
        OverwriteDefScriptableObjects<CSO_RankDef>( "ScriptableObjects/RankDef", date, AllowOverwriteData );
        Resources.UnloadUnusedAssets();
    }

    // CR上のサウンドキューシートは、「サウンドID+CUE_SHEET_OFFSET」の数値を割り当てています。
    // 1Sheet当たりのCueIDの個数が現状1000以下だから、ハードコーディングしました。
    // もしもキューシートが増えたら、変更すること。
    private const int CUE_SHEET_OFFSET = 1000;
    // チップのフラグID(無いとあり得ないから、フラグとして利用する)
    const int CHIP_FLAGID = 0x01000000;
    // スタミナ回復アイテムのID
    const int STAMINA_ITEM_ID = 0x01000001;

    // 武器IDの各要素のビットシフト量
    public static int WEAPONID_SHIFT_TYPE = 24;
    public static int WEAPONID_SHIFT_ATTR = 22;
    public static int WEAPONID_SHIFT_ACAT = 20;
    public static int WEAPONID_SHIFT_VID = 8;
    public static int WEAPONID_SHIFT_LV = 0;
    // 武器IDの各要素のビットマスク
    public static int WEAPONID_MASK_TYPE = 0x0F000000;
    public static int WEAPONID_MASK_ATTR = 0x00C00000;
    public static int WEAPONID_MASK_ACAT = 0x00300000;
    public static int WEAPONID_MASK_VID = 0x000FFF00;
    public static int WEAPONID_MASK_LV = 0x000000FF;

    /// <summary>
    /// 武器IDの作成
    /// </summary>
    public static int MakeWeaponId( EWeaponType i_eType, EObjectAttr i_eAttr, EObjectCategory i_eAntiCat, int i_Variation, int i_Level )
    {
        int type;
        switch( i_eType )
        {
            case EWeaponType.AssaultRifle:
            case EWeaponType.Shotgun:
            case EWeaponType.Handgun:
            case EWeaponType.RocketLauncher:
            case EWeaponType.HandGrenade:
            case EWeaponType.GrenadeLauncher:
            case EWeaponType.SniperRifle:
            case EWeaponType.SubmachineGun:
            case EWeaponType.Etc:
                type = (int)i_eType;
                break;
            default:
                type = 15;
                break;
        }

        int attr;
        switch( i_eAttr )
        {
            case EObjectAttr.None:
            case EObjectAttr.LiveAmmunition:
            case EObjectAttr.Optics:
                attr = (int)i_eAttr;
                break;
            default:
                attr = 0;
                break;
        }

        int antiCat;
        switch( i_eAntiCat )
        {
            case EObjectCategory.None:
            case EObjectCategory.Human:
            case EObjectCategory.Material:
                antiCat = (int)i_eAntiCat;
                break;
            default:
                antiCat = 0;
                break;
        }

        return ( ( type << WEAPONID_SHIFT_TYPE ) & WEAPONID_MASK_TYPE )
             | ( ( attr << WEAPONID_SHIFT_ATTR ) & WEAPONID_MASK_ATTR )
             | ( ( antiCat << WEAPONID_SHIFT_ACAT ) & WEAPONID_MASK_ACAT )
             | ( ( i_Variation << WEAPONID_SHIFT_VID ) & WEAPONID_MASK_VID )
             | ( ( i_Level << WEAPONID_SHIFT_LV ) & WEAPONID_MASK_LV );
    }

    /// <summary>
    /// 武器IDから武器タイプを取得
    /// </summary>
    public static EWeaponType WeaponIdToWeaponType( int i_Id )
    {
        int type = ( i_Id & WEAPONID_MASK_TYPE ) >> WEAPONID_SHIFT_TYPE;
        return (EWeaponType)type;
    }

    /// <summary>
    /// リソースのインスタンス化(非同期)
    /// </summary>
    public static void InstantiateResourceAsync( bool i_bSceneObject, string i_PrefabPath, Vector3 i_vPos, Quaternion i_qRot, object[] i_aData = null, bool i_bReplicate = true, System.Action<GameObject> callback = null )
    {
        // シーンオブジェクトはサーバーのみ生成
        if( i_bSceneObject && !CNetworkManager.Instance.IsServer )
        {
            if( callback != null )
            {
                callback( null );
            }
            return;
        }

        if( i_bSceneObject )
        {
            CNetworkManager.InstantiateSceneObjectAsync( i_PrefabPath, i_vPos, i_qRot, 0, i_aData, false, i_bReplicate, callback );
        }
        else
        {
            CNetworkManager.InstantiateAsync( i_PrefabPath, i_vPos, i_qRot, 0, i_aData, false, i_bReplicate, callback );
        }
    }

    /// <summary>
    /// リソースのインスタンス化
    /// </summary>
    public static GameObject InstantiateResource( bool i_bSceneObject, string i_PrefabPath, Vector3 i_vPos, Quaternion i_qRot, object[] i_aData = null, bool i_bReplicate = true )
    {
        GameObject obj = i_bSceneObject
            ? CNetworkManager.InstantiateSceneObject( i_PrefabPath, i_vPos, i_qRot, 0, i_aData, false, i_bReplicate )
            : CNetworkManager.Instantiate( i_PrefabPath, i_vPos, i_qRot, 0, i_aData, false, i_bReplicate );
        return obj;
    }

    // 文字列
    public string GetString_AntiObjectCategory( ELanguage i_eLang, EObjectCategory i_eObjCat )
    {
        switch( i_eLang )
        {
            case ELanguage.Localized:
                {
                    switch( i_eObjCat )
                    {
                        case EObjectCategory.Human: return "対人兵器";
                        case EObjectCategory.Material: return "対物兵器";
                    }
                }
                break;
            case ELanguage.English:
                {
                    switch( i_eObjCat )
                    {
                        case EObjectCategory.Human: return "Anti Human";
                        case EObjectCategory.Material: return "Anti Material";
                    }
                }
                break;
        }

        return string.Empty;
    }

    public string GetString_Class( ELanguage i_eLang, EClass i_eClass )
    {
        switch( i_eLang )
        {
            case ELanguage.Localized:
                {
                    switch( i_eClass )
                    {
                        case EClass.None: return string.Empty;
                        case EClass.Attacker: return "アタッカー";
                        case EClass.Defender: return "ディフェンダー";
                        case EClass.Medic: return "メディック";
                        case EClass.Engineer: return "エンジニア";
                    }
                }
                break;
            case ELanguage.English:
                {
                    switch( i_eClass )
                    {
                        case EClass.None: return "None";
                        case EClass.Attacker: return "Attacker";
                        case EClass.Defender: return "Defender";
                        case EClass.Medic: return "Medic";
                        case EClass.Engineer: return "Engineer";
                    }
                }
                break;
        }

        return string.Empty;
    }

    public string GetString_ClassAction( ELanguage i_eLang, EClass i_eClass )
    {
        switch( i_eLang )
        {
            case ELanguage.Localized:
                {
                    switch( i_eClass )
                    {
                        case EClass.None: return "なし";
                        case EClass.Attacker: return "光学迷彩";
                        case EClass.Defender: return "シールド";
                        case EClass.Medic: return "回復キット";
                        case EClass.Engineer: return "リペアキット";
                    }
                }
                break;
            case ELanguage.English:
                {
                    switch( i_eClass )
                    {
                        case EClass.None: return "None";
                        case EClass.Attacker: return "Cloaking";
                        case EClass.Defender: return "Mine";
                        case EClass.Medic: return "MedicKit";
                        case EClass.Engineer: return "RepairKit";
                    }
                }
                break;
        }

        return string.Empty;
    }
    /// <summary>
    /// サウンド資源更新に登録を行う
    /// リソースマネージャーオブジェクトの初期化時に、必要な資料のロードが終わった後に呼んでください。
    /// </summary>
    /// <param name="cuesheet"></param>
    public void RegisterSoundUpdate(CriAtomCueSheet cuesheet)
    {
        //  AtomCueSheetリストが空の場合は、処理を行わない.
        if (cuesheet.name == null || cuesheet.name == string.Empty)
        {
            Debug.LogWarning("cuesheet name is empty.");
            return;
        }

        //  既に登録済みであれば、警告を出す.
        if (m_SoundUpdateDictKeyName.ContainsKey(cuesheet.name))
        {
            Debug.LogWarning(cuesheet.name + " is already register at list.");
            return;
        }
        //  キューシートの名前は、フルパス形式で与えられるため、名前の部分だけを切り出す.
        int lastslashIndex = cuesheet.name.LastIndexOf('/');
        string cueSheetname = (lastslashIndex < 0) ? cuesheet.name : cuesheet.name.Substring(lastslashIndex + 1);

        // CUE_SHEET_OFFSET自体は、キューシート登録されていない時一応初期値を返すときに使う.キューシートのタイプがゼロも十分にあり得るから
        int offset = (m_SoundUpdateDictKeyName.Count * CUE_SHEET_OFFSET);
        while (m_SoundUpdateDictKeyType.ContainsKey(offset))
        {
            offset += CUE_SHEET_OFFSET;
        }

        CAdxManager.CueSheetInfo info = new CAdxManager.CueSheetInfo(offset, cuesheet.name, cuesheet.awbFile != string.Empty);

        //  リソースの検索作業がなくなったため、一応テーブルに登録する.
        m_SoundUpdateDictKeyName[cueSheetname] = info;
        m_SoundUpdateDictKeyType[offset] = info;
    }

    /// <summary>
    /// サウンド資源更新の登録を解除する.
    /// </summary>
    /// <param name="cuesheetName"></param>
    public void UnregisterSoundUpdate(string cuesheetName)
    {
        if (cuesheetName == null || cuesheetName == string.Empty) return;

        if (!m_SoundUpdateDictKeyName.ContainsKey(cuesheetName))
        {
            Debug.LogWarning(cuesheetName + " is not exist at list.");
            return;
        }

        //  キューシート情報の引き出し.
        CAdxManager.CueSheetInfo info = m_SoundUpdateDictKeyName[cuesheetName];

        m_SoundUpdateDictKeyName.Remove(cuesheetName);
        m_SoundUpdateDictKeyType.Remove(info.m_CueSheetType);
    }

    /// <summary>
    /// 資源更新を行うキューシート名の取得.
    /// </summary>
    /// <param name="sheetType"></param>
    public string GetSoundUpdateCueSheetName(int sheetType)
    {
        if (!m_SoundUpdateDictKeyType.ContainsKey(sheetType)) return null;

        return m_SoundUpdateDictKeyType[sheetType].m_CueSheetName;
    }

    /// <summary>
    /// AWBファイル名の取得.
    /// </summary>
    /// <returns></returns>
    public string GetSoundUpdateAwbFileName(int sheetType)
    {
        if (!m_SoundUpdateDictKeyType.ContainsKey(sheetType)) return null;
        
        CAdxManager.CueSheetInfo info = m_SoundUpdateDictKeyType[sheetType];

        return (!info.m_ExistAwbFlag) ? null : (info.m_CueSheetName + ".awb");
    }

    /// <summary>
    /// 資源更新対応のキューシート名とサウンドIDからCueIDを求める.
    /// キューシート情報のcueoffsetがCueIDに足し算される.
    /// </summary>
    /// <param name="sheetName"></param>
    /// <param name="cueid"></param>
    public int GetSoundUpdateCueId(string sheetName, int cueid)
    {
        if (!m_SoundUpdateDictKeyName.ContainsKey(sheetName))
        {
            Debug.LogWarning(sheetName + " is not register update sound.");
            return -1;
        }

        int soundType = cueid + m_SoundUpdateDictKeyName[sheetName].m_CueSheetType;

        return CAdxManager.Instance._CueId(soundType);
    }

    /// <summary>Loads an Object.</summary>
    /// <param name="path"></param>
    public UnityEngine.Object Load( string path )
    {
        string searchPath = path.ToLower();
        if( AssetBundleRelationDictionary != null && AssetBundleRelationDictionary.ContainsKey( searchPath ) )
        {
            string bundleName = AssetBundleRelationDictionary[searchPath].assetbundleName;
            string assetName  = AssetBundleRelationDictionary[searchPath].assetName;

            return CAssetBundleManager.Instance.LoadAssetFromBundle( bundleName, assetName );
        }
        else
        {
            return Resources.Load( path );
        }
    }

    /// <summary>Loads an Object.</summary>
    /// <param name="path"></param>
    /// <param name="systemTypeInstance"></param>
    public UnityEngine.Object Load( string path, System.Type systemTypeInstance )
    {
        string searchPath = path.ToLower();
        if( AssetBundleRelationDictionary != null && AssetBundleRelationDictionary.ContainsKey( searchPath ) )
        {
            string bundleName = AssetBundleRelationDictionary[searchPath].assetbundleName;
            string assetName  = AssetBundleRelationDictionary[searchPath].assetName;

            return CAssetBundleManager.Instance.LoadAssetFromBundle( bundleName, assetName );
        }
        else
        {
            return Resources.Load( path, systemTypeInstance );
        }
    }

    /// <summary>Loads an Object.</summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="path"></param>
    public T Load<T>( string path ) where T : UnityEngine.Object
    {
        string searchPath = path.ToLower();
        if( AssetBundleRelationDictionary != null && AssetBundleRelationDictionary.ContainsKey( searchPath ) )
        {
            string bundleName = AssetBundleRelationDictionary[searchPath].assetbundleName;
            string assetName = AssetBundleRelationDictionary[searchPath].assetName;

            return CAssetBundleManager.Instance.LoadAssetFromBundle<T>( bundleName, assetName );
        }
        else
        {
            return Resources.Load<T>( path );
        }
    }

    /// <summary>Clears the cache.
    /// シーン遷移時のリソースキャッシュ情報にアクセスできるキー情報をクリア
    /// ※呼んだ瞬間にキャッシュの消去は行われない</summary>
    /// <returns>The cache.</returns>
    public IEnumerator AllCacheClear()
    {
        if( cacheObjectList != null )
        {
            cacheObjectList.Clear();
        }

        yield return Resources.UnloadUnusedAssets();
    }

    public void SetSpriteAsync( string path, Image img, bool setNativeSize = false )
    {
        if( img == null ) return;

        img.sprite = null;
        img.gameObject.SetActive(false);

        LoadAsync<Sprite>( path, (Sprite sp) => 
        {
            img.sprite = sp;
            img.gameObject.SetActive(true);
            if( setNativeSize )
            {
                img.SetNativeSize();
            }
        });
    }

    public void LoadAsync<T>( string path, System.Action<T> callback ) where T : Object
    {
        // アセットのロードに成功したら、次からは直接そのアセットを返すように辞書に登録しているから、ここで辞書を作る
        CAssetBundleManager.Instance.SetBaseURL(AssetBundleUrl);

        if( cacheObjectList == null )
        {
            cacheObjectList = new Dictionary<string, Object>();
        }

        if( path == string.Empty ) return;

        // 二度目以降に呼ばれるときは、読み込みが重複しないようにキャッシュから取得
        if( cacheObjectList.ContainsKey( path ) )
        {
            // ロード中の場合はnullが入っている.
            T obj = cacheObjectList[path] as T; 

            if( callback != null && obj != null )
            {
                callback( obj );
            }

            return;
        }
        else
        {
            T obj = Load<T>( path );
            if( obj != null )
            {
                cacheObjectList.Add( path, obj );
            }

            //  nullが渡せるか？（再生側では一律にnullチェックしてくれると考えてよいか）
            if( callback != null )
            {
                callback( obj );
            }
        }
    }
    
    /// <summary>
    /// キャッシュからアセットを受け取り、データを受け取る.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="path"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    IEnumerator waitLoadAsset<T>( string path, System.Action<T> callback ) where T : Object
    {
        while( cacheObjectList.ContainsKey(path) && cacheObjectList[path] == null )
        {
            yield return 0;
        }

        T obj = cacheObjectList[path] as T;

        if( callback != null && obj != null )
        {
            callback( obj );
        }
    }

    /// <summary>
    /// Loads an Object.Callback Coroutine Async.
    /// </summary>
    /// <typeparam name="T">音声・テキスト・画像</typeparam>
    /// <param name="path">拡張子抜きのパス</param>
    /// <param name="callback">ロードが終了した時に呼ばれるデリゲート</param>
    /// <returns></returns>
    IEnumerator loadAsyncCoroutine<T>( string path, System.Action<T> callback ) where T : Object
    {
        T obj = null;

        //  アセットバンドルから読み込みを試みる（ローカルデータの有無をコントロールできるように）
        if( obj == null )
        {

            // コールバックされるまで待つ
            bool assetLoadEnd = false;
            string bundleName = path.ToLower();
            AssetBundleRequest req = null;

            if( CAssetBundleManager.Instance.isSetedManifest() == true )
            {
                // アセットバンドル読み込み. コールバックされた時点では、読み込みが完了していない
                CAssetBundleManager.Instance.LoadAssetBundleFromWWW( bundleName , (AssetBundle bundle ) => 
                {
                    string assetName = Path.GetFileName( path );
                    
                    // アセットバンドルから非同期アセットロード. コールバックされた時点では、読み込みは完了していない
                    req = bundle.LoadAssetAsync<T>( assetName );

                    // コールバック完了
                    assetLoadEnd = true;
                }, () => 
                {
                    // コールバック完了
                    assetLoadEnd = true;
                } );
            }
            else
            {
                // コールバック完了
                assetLoadEnd = true;
            }

            while( assetLoadEnd == false )
            {
                yield return null;
            }

            // アセットバンドルにデータあり
            if( req != null )
            {
                // 実際に読み込みが完了するまで待つ
                while (req.isDone == false)
                {
                    yield return null;
                }
                
                obj = req.asset as T;
            }
        }

        // ローカルデータ
        if( obj == null ) obj = Load<T>( path );

        // ロードしたオブジェクトをキャッシュに
        if( obj != null ) cacheObjectList[path] = obj;

        // コールバックは必ず呼んで欲しい人もいるので、obj == nullでも呼ぶ
        if( callback != null ) callback( obj );
    }

    // MonoBehaviour経由でAssetBundle#UnloadAssetを呼ぶように.コルーチン呼び出しができるので、MonoBehaviour経由で.
    // アセットバンドル機能で、ロードされたアセットのリリースを行う
    public void UnloadAsset(Object obj)
    {
        if( !CAssetBundleManager.Instance.UnloadAsset( obj ) )
        {
            // ローカルアセットの削除
            Resources.UnloadAsset( obj );
        }
    }

    /// <summary>
    /// OFFにするタイミングがつかめないです
    /// </summary>
    public void UnloadUnusedAssets()
    {
        CAssetBundleManager.Instance.UnloadUnusedAssets();
        Resources.UnloadUnusedAssets ();
    }

    /// <summary> asssets cache list.</summary>
    private Dictionary<string, UnityEngine.Object> cacheObjectList = null;


    /// <summary>
    /// アセットバンドルのアンロード.
    /// </summary>
    public void UnloadAssetBundle(bool unloadAllObjects = false)
    {
        CAssetBundleManager.Instance.ClearManifest();

        StartCoroutine(

            CAssetBundleManager.Instance.UnloadAllAsync(unloadAllObjects, () => {

                CAssetBundleManager.Instance.LoadAssetBundleManifest();

            }));
    }

    /// <summary>
    /// アセットバンドルの更新.起動時に実行
    /// </summary>
    /// <param name="progressFunction"></param>
    /// <param name="func"></param>
    /// <returns></returns>
    protected IEnumerator UpdateAssetBundleInternal(string bundleName, System.Action func, System.Action<float> progressFunction = null )
    {
        bool stay = true;

        // ※※※　通信して非同期で取ってくるので、駄目だったらリトライを行う.
        stay = CAssetBundleManager.Instance.LoadAssetBundleFromWWW(
            bundleName,
            (AssetBundle bundle) =>
            {
                // ファイル名が、Data/AssetBundlesフォルダのカタログに存在するプレフィックスからの場合は、ファイル書き換えの対象.
                if( AssetBundleDataHelper.Instance.IsOverwriteDataBundle( bundleName ) )
                {
                    StartCoroutine( GetAllAssetFromBundle( bundle, (Object[] objs ) => 
                    {
                        if( objs != null )
                        {
                            AllowOverwriteData( objs );
                        }

                        stay = false;
                    } ) );
                }
                else
                {
                    if( bundle != null && bundle.GetAllAssetNames() != null )
                    {
                        // アセットバンドル名と、アセット名を辞書化して項目があるかのチェック用のテーブルを用意.
                        foreach(string str in bundle.GetAllAssetNames() )
                        {
                            string keyName = AssetBundleDataHelper.GetKeyName( str );
                            if( !AssetBundleRelationDictionary.ContainsKey( keyName ) )
                            {
                                AssetBundleRelationDictionary.Add( keyName, new AssetBundleInfo( bundle.name, str ) );
                            }
                            else
                            {
                                Debug.Log("contains key == " + keyName );
                            }
                        }
                    }

                    stay = false;
                }
            },
            () => {
                stay = false;
            }, 
            progressFunction );

        while( stay )
        {
            yield return null;
        }

        if( func != null )
        {
            func();
        }
        
    }

    // チェック用の、アセットバンドル名からアセットバンドル名を取得するための辞書
    public class AssetBundleInfo
    {
        public string assetbundleName;
        public string assetName;

        public AssetBundleInfo( string bundle, string asset )
        {
            assetbundleName = bundle;
            assetName = asset;
        }
    }

    // キーはassetName
    private Dictionary<string, AssetBundleInfo> AssetBundleRelationDictionary = null;

    /// <summary>
    /// AssetBundleに登録されているすべてのアセットを取得
    /// </summary>
    /// <param name="assetBundle"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public IEnumerator GetAllAssetFromBundle( AssetBundle assetBundle, CAssetBundleManager.CompleteGetAllAssetsAsyncDelegate callback )
    {
        AssetBundleRequest request = assetBundle.LoadAllAssetsAsync();

        // 実際に読み込みが完了するまで待つ
        while( request.isDone == false )
        {
            yield return null;
        }

        yield return null;

        if( callback != null )
        {
            callback( request.allAssets );
        }
    }

    /// <summary>
    /// AssetBundleに登録されている特定のアセットを取得
    /// </summary>
    /// <param name="assetBundle"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public IEnumerator GetAssetFromBundle( AssetBundle assetBundle, string assetName, CAssetBundleManager.CompleteGetAssetAsyncDelegate callback )
    {
        AssetBundleRequest request = assetBundle.LoadAssetAsync( assetName );

        // 実際に読み込みが完了するまで待つ
        while( request.isDone == false )
        {
            yield return null;
        }

        if( callback != null )
        {
            callback( request.asset );
        }
    }

    /// <summary>
    /// AssetBudleの更新
    /// </summary>
    /// <param name="progressFunction"></param>
    /// <param name="endFunction"></param>
    /// <returns></returns>
    public IEnumerator UpdateAssetBundle( System.Action<int,int> progressFunction, System.Action endFunction )
    {
        // ゲームサーバーの場合、アセットをアンロードしない＋AssetBundlesから読み込まないのでここで別処理
        if( CMonoSingleton<CNetworkManager>.Instance.NetMode == ENetMode.DedicatedServer )
        {
            if( endFunction != null )
                endFunction();
            yield break;
        }

        // ０．全てのAssetBundleデータをアンロード
        UnloadAssetBundle(false);

        // 初期化が済んだかをチェック
        while( CAssetBundleManager.Instance.isSetedManifest() == false )
        {
            yield return null;
        }

        AssetBundleRelationDictionary = new Dictionary<string,AssetBundleInfo>();

        // １．ファイル名のリストアップ
        int nowFinish = 0;
        List<string> usenames = new List<string>();
        string[] list = CAssetBundleManager.Instance.GetAssetBundleManifestAll();
        usenames.AddRange(list);

        // ignoreListに含まれているものを除去する
        AssetBundleDataHelper.Instance.PreloadIgnoreList();
        List<string> ignoreList = AssetBundleDataHelper.Instance.ignoreKeywordList;
        for (int i = usenames.Count - 1; 0 <= i; --i)
        {
            for (int j = 0; j < ignoreList.Count; ++j) 
            {
                if (usenames[i].Contains(ignoreList[j]))
                {
                    bool downloaded = AssetBundleRecorder.IsDownloaded(usenames[i]);
                    if (downloaded) continue;

                    usenames.RemoveAt(i);
                    break;
                }
            }
        }

        if( progressFunction != null )
        {
            progressFunction(usenames.Count, nowFinish);
        }

        for( int i = 0; i < usenames.Count; i++ )
        {
            yield return StartCoroutine( UpdateAssetBundleInternal( usenames[i], ( ) => { if( progressFunction != null ) { progressFunction( usenames.Count, nowFinish++ ); } }));
        }

        if( endFunction != null ) endFunction();
    }

    // ゲームプレイ中に、特定のアセットバンドルだけを更新する処理
    public IEnumerator DownloadAssetbundleSet( int baseMapDefID, System.Action<float> progressFunction = null, System.Action endFunction = null )
    {
        if( assetBundleSetDef == null )
        {
            assetBundleSetDef = CSO_AssetBundleSetDef.LoadAssetbundleSet();
        }

        string bundleName = assetBundleSetDef.GetAssetBundleName( baseMapDefID );

        if( bundleName == string.Empty )
        {
            if( endFunction != null ) endFunction();

            yield break;
        }

        yield return DownloadAssetBundle( bundleName, progressFunction, endFunction );
    }

    /// <summary>
    /// ゲームプレイ中に、特定のアセットバンドルだけを更新する処理
    /// </summary>
    /// <param name="keyword"></param>
    /// <param name="progressFunction"></param>
    /// <param name="endFunction"></param>
    /// <returns></returns>
    public IEnumerator DownloadAssetBundle( string keyword, System.Action<float> progressFunction = null, System.Action endFunction = null )
    {
        // ゲームサーバーの場合、アセットをアンロードしない＋AssetBundlesから読み込まないのでここで別処理
        if( CMonoSingleton<CNetworkManager>.Instance.NetMode == ENetMode.DedicatedServer )
        {
            if( endFunction != null )
            {
                endFunction();
            }

            yield break;
        }

        // １．ファイル名のリストアップ
        int nowFinish = 0;
        List<string> usenames = new List<string>();
        string[] list = CAssetBundleManager.Instance.GetAssetBundleManifestAll();
        usenames.AddRange(list);

        if( usenames.Count <= 0 )
        {
            if( endFunction != null ) endFunction();

            yield break;
        }

        // １．特定の部分名を含まないファイル名を削除
        for( int j = usenames.Count - 1; 0 <= j; j-- )
        {
            if( !usenames[j].Contains( keyword ) )
            {
                usenames.RemoveAt( j );
            }
        }

        // ２．特定の部分名を含むファイル名がなければ、何もせずに終了
        if( usenames.Count <= 0 )
        {
            if( endFunction != null ) endFunction();

            yield break;
        }

        // ３．名前の一致したアセットバンドルの更新を行う
        {
            if( progressFunction != null )
            {
                progressFunction( 0.0f );
            }

            for( int i = 0; i < usenames.Count; i++ )
            {
                // AssetBundleからアセットのロード. 複数のAssetBundleの並行ロードを行っている.
                // Update後、ロード中のAssetBundleの個数が、LoadManagerの定数.DEGENERATIONCOUNTを超えたらキューに回る
                StartCoroutine( UpdateAssetBundleInternal( usenames[i], ( ) => { nowFinish ++; },progressFunction));
            }

            while (nowFinish < usenames.Count)
            {
                yield return new WaitForSeconds(0.1f);
            }
        }

        for(int i = 0; i < usenames.Count; i++)
        {
            AssetBundleRecorder.SaveDownloadedName(usenames[i]);
        }

        if( endFunction != null ) endFunction();
    }

    /// <summary>
    /// プレーヤーがデフォルトで持つキャラクターデータを登録する処理
    /// </summary>
    /// <returns></returns>
    public IEnumerator SetupCharacterDate()
    {
        foreach (var charaId in PresetCharacterIdList)
        {
            var chara = CSaveDataManager.Instance.UserData.GetCharacterData(charaId);
            if (chara != null) continue;

            var charaData = new CUserCharacterData();
            charaData.characterId = charaId;

            var def = CResourceManager.Instance.DB.GetCharacterDef(charaId);
            if (def == null)
            {
                Debug.LogError("Def == Null "+charaId);
                continue;
            }
            foreach (CPlayerPawn.EWeaponSlot slot in System.Enum.GetValues(typeof(CPlayerPawn.EWeaponSlot)))
            {
                int slotIndex = (int)slot;
                int defId = def.GetPresetWeaponId(slot);
                if (DefaultWeaponDictionary.ContainsValue(defId))
                {
                    // 特殊な初期装備武器
                    foreach (var kv in DefaultWeaponDictionary)
                    {
                        if (kv.Value == defId)
                        {
                            charaData.weaponSlotTable[slotIndex] = kv.Key;
                            break;
                        }
                    }
                }
                else
                {
                    // 基本的な初期装備武器
                    var weapon = new CUserWeaponData();
                    weapon.weaponId = defId;
                    CSaveDataManager.Instance.UserData.SetWeaponData(weapon, false);
                }


                yield return null;
            }

            charaData.clothesIdTops = def.PresetClothesIdTops;
            charaData.clothesIdBottoms = def.PresetClothesIdBottoms;

            CSaveDataManager.Instance.UserData.SetCharacterData(charaData);
        }
    }

    /// <summary>
    /// アセットバンドルから受け取ったデータ書き換えに使用.
    /// </summary>
    /// <param name="objs"></param>
    protected void AllowOverwriteData( Object[] objs )
    {
        if( objs == null ) return;

        for( int i = 0; i < objs.Length; i++ )
        {
            AllowOverwriteData( objs[i] );
        }
    }

    protected void AllowOverwriteData( Object obj )
    {
        // assetbundleから取得したもの
        if( obj == null ) return;

        // すべて名前で判別
        if( obj.GetType() == typeof( CSO_CharacterDef ) )
        {
            m_DataBase.Overwrite( ( obj as CSO_CharacterDef ).m_Def );
        }
        else if( obj.GetType() == typeof( CSO_WeaponDef ) )
        {
            m_DataBase.Overwrite( ( obj as CSO_WeaponDef ).m_Def );
        }
        else if( obj.GetType() == typeof( CSO_FieldObjectDef ) )
        {
            m_DataBase.Overwrite( ( obj as CSO_FieldObjectDef ).m_Def );
        }
        else if( obj.GetType() == typeof( CSO_ClothesDef ) )
        {
            m_DataBase.Overwrite( ( obj as CSO_ClothesDef ).m_Def );
        }
        else if( obj.GetType() == typeof( CSO_MaterialDef ) )
        {
            m_DataBase.Overwrite( ( obj as CSO_MaterialDef ).m_Def );
        }
        else if( obj.GetType() == typeof( CSO_GachaDef ) )
        {
            m_DataBase.Overwrite( ( obj as CSO_GachaDef ).m_Def );
        }
        else if( obj.GetType() == typeof( CSO_SynthesisRecipeDef ) )
        {
            m_DataBase.Overwrite( ( obj as CSO_SynthesisRecipeDef ).m_Def );
        }
        else if( obj.GetType() == typeof( CSO_BoostItemDef ) )
        {
            m_DataBase.Overwrite( ( obj as CSO_BoostItemDef ).m_Def );
        }
        else if( obj.GetType() == typeof( CSO_ChipDef ) )
        {
            m_DataBase.Overwrite( ( obj as CSO_ChipDef ).m_Def );
        }
        else if( obj.GetType() == typeof( CSO_ChatMessageDef ) )
        {
            m_DataBase.Overwrite( ( obj as CSO_ChatMessageDef ).m_Def );
        }
        else if( obj.GetType() == typeof( CSO_ChipDef ) )
        {
            m_DataBase.Overwrite( ( obj as CSO_ChipDef ).m_Def );
        }
        else if( obj.GetType() == typeof( CSO_ReceiveBoxMessageDef ) )
        {
            m_DataBase.Overwrite( ( obj as CSO_ReceiveBoxMessageDef ).m_Def );
        }
        else if( obj.GetType() == typeof( CSO_BaseMapDef ) )
        {
            m_DataBase.Overwrite( ( obj as CSO_BaseMapDef ).m_Def);
        }
        else if( obj.GetType() == typeof( CSO_LimitIncreaserDef ) )
        {
            m_DataBase.Overwrite( ( obj as CSO_LimitIncreaserDef ).m_Def );
        }
        else if( obj.GetType() == typeof( CSO_ShopItemDef ) )
        {
            m_DataBase.Overwrite( ( obj as CSO_ShopItemDef ).m_Def );
        }
        else if( obj.GetType() == typeof( CSO_BotDef ) )
        {
            m_DataBase.Overwrite( ( obj as CSO_BotDef ).m_Def );
        }
        else if( obj.GetType() == typeof( CSO_GameRuleDef ) )
        {
            m_DataBase.Overwrite( ( obj as CSO_GameRuleDef ).m_Def );
        }
        else if( obj.GetType() == typeof( CSO_StoryDef ) )
        {
            m_DataBase.Overwrite( ( obj as CSO_StoryDef ).m_Def );
        }
        else if (obj.GetType() == typeof(CSO_SoundUpdateDef))
        {
            m_DataBase.Overwrite((obj as CSO_SoundUpdateDef).m_Def);
        }
        else if( obj.GetType() == typeof( CSO_WeaponReinforceDef ) )
        {
            m_DataBase.Overwrite( ( obj as CSO_WeaponReinforceDef ).m_Def );
        }
        else if( obj.GetType() == typeof( CSO_GachaTicketDef ) )
        {
            m_DataBase.Overwrite( ( obj as CSO_GachaTicketDef ).m_Def );
        }
        else if( obj.GetType() == typeof( CSO_MissionDef ) )
        {
            m_DataBase.Overwrite( ( obj as CSO_MissionDef ).m_Def );
        }
        else if( obj.GetType() == typeof( CSO_MissionRewardDef ) )
        {
            m_DataBase.Overwrite( ( obj as CSO_MissionRewardDef ).m_Def );
        }
        else if( obj.GetType() == typeof( CSO_StoryPageSettings ) )
        {
            m_soStoryPageSettings = obj as CSO_StoryPageSettings;
        }
        else if (obj.GetType() == typeof(CSO_MapEditorSettings))
        {
            m_soMapEditorSettings = obj as CSO_MapEditorSettings;
        }
        else if (obj.GetType() == typeof(CSO_OnlineBattleResultSettings))
        {
            m_soOnlineBattleResultSettings = obj as CSO_OnlineBattleResultSettings;
        }
        else if( obj.GetType() == typeof( CSO_GameSettings ) )
        {
            m_DataBase.Overwrite( obj as CSO_GameSettings );
        }
        else if( obj.GetType() == typeof( CSO_CommonParametersDef ) )
        {
            m_DataBase.Overwrite( ( obj as CSO_CommonParametersDef ).m_Def );
        }
        else if( obj.GetType() == typeof( CSO_PlayerLevelDef ) )
        {
            m_DataBase.Overwrite( ( obj as CSO_PlayerLevelDef ).m_Def );
        }
        else if( obj.GetType() == typeof( CSO_BannedWordDef ) )
        {
            m_DataBase.Overwrite( ( obj as CSO_BannedWordDef ).m_Def );
        }
        else if( obj.GetType() == typeof( CSO_RankDef ) )
        {
            m_DataBase.Overwrite( ( obj as CSO_RankDef ).m_Def );
        }
        else if (obj.GetType() == typeof(GachaRarityMotionChance))
        {
            m_DataBase.Overwrite(obj as GachaRarityMotionChance);
        }
        else if( obj.GetType() == typeof( Texture2D ) ) // アセットバンドルで受け取り.
        {
        }
        else if( obj.GetType() == typeof( Sprite ) ) // アセットバンドルで受け取り.
        {
        }
        else if( obj.GetType() == typeof( GameObject ) )
        {
        }
        else if( obj.GetType() == typeof( CSO_ResourceVersion ) )
        {
            var soResourceVersion = obj as CSO_ResourceVersion;
            ResourceVersion = soResourceVersion.ResourceVerion;
            if (soResourceVersion.SoundVersionInfoList != null)
            {
                SoundResourceList = soResourceVersion.SoundVersionInfoList;
            }
        }
        else
        {
            Debug.LogWarning( "warning:AllowOverwriteData unknow type : " + obj.GetType() );
        }
    }

    /// <summary>サウンドデータ更新</summary>
    /// <param name="endFunction"></param>
    /// <returns></returns>
    public IEnumerator UpdateSoundData(System.Action endFunction)
    {
        DB.ForEachSoundUpdateDef(def =>
        {
            UpdateSoundData(def.cueSheetName, def.awbFileExist);
            return true;
        });

        if (endFunction != null) endFunction();

        yield break;
    }

    /// <summary>サウンドデータ更新</summary>
    /// <param name="cueSheetName">キューシート名</param>
    /// <param name="awbFileExist">AWBファイルがあるか</param>
    public void UpdateSoundData(string cueSheetName, bool awbFileExist)
    {
        CAdxManager.Instance.SetSoundUpdatePath(m_SoundUrl);
        CAdxManager.Instance.AddCueSheet(cueSheetName, cueSheetName + ".acb", awbFileExist ? (cueSheetName + ".awb") : string.Empty);
        CAdxManager.Instance.SetSoundUpdatePath(string.Empty);
    }

    /// <summary>
    /// ショップ情報の取得
    /// </summary>
    /// <param name="i_Category"></param>
    /// <param name="i_Action"></param>
    /// <returns></returns>
	public IEnumerator	SrvSynC_Shop(
		List<int>						i_Category	= null,
		UnityEngine.Events.UnityAction<bool>	i_Action	= null )
	{
		// マスターデータ最終更新日取得
		Pb.PBMasterUpdateTime				pbReqUpTime	= new Pb.PBMasterUpdateTime( Pb.PBMasterUpdateTime.TargetMaster.SHOP );
		Pb.PBMasterUpdateTimeResp			pbRespUpTime	= null;
		EWebSockResult	eResultupTime	= EWebSockResult.Connecting;
		CWebSocketManager.Instance.Send( pbReqUpTime, this, ( EWebSockResult i_Result, object i_pbRespObj ) =>
		{
			eResultupTime	= i_Result;
			pbRespUpTime	= i_pbRespObj as Pb.PBMasterUpdateTimeResp;
		}, EWebSockSelect.Request );
		while( eResultupTime == EWebSockResult.Connecting )
		{
			yield return new WaitForSeconds( CWebSocketManager.Instance.RespWaitTime );
		}
		if( eResultupTime != EWebSockResult.Success
		 || pbRespUpTime.CheckNull()
		 || pbRespUpTime.status != Pb.ErrorCode.OK
		 || pbRespUpTime.Tables.IsNullOrEmpty() )
		{
			if( i_Action.IsValid() )
			{
				i_Action.Invoke( false );
			}
			yield break;
		}

		// マスターデータバージョンチェック
		System.DateTime	srvUpTime	= new System.DateTime( pbRespUpTime.Tables[0].UpdateTime, System.DateTimeKind.Utc );
		DB.ShopItemDefTableDate		= srvUpTime;
		// リクエストBody
		Pb.PBShopList						pbReqBody = new Pb.PBShopList();
		pbReqBody.CategoryTypes								= i_Category;
		// レスポンスBody
		Pb.PBShopListResp					pbRespBody = null;
		EWebSockResult	eResultBody = EWebSockResult.Connecting;
		// レスポンス取得処理登録
		CWebSocketManager.Instance.Send( pbReqBody, this, ( EWebSockResult i_Result, object i_pbRespObj ) =>
		{
			eResultBody = i_Result;
			pbRespBody = i_pbRespObj as Pb.PBShopListResp;
		}, EWebSockSelect.Request );
		// Web通信の結果待ち
		while( eResultBody == EWebSockResult.Connecting )
		{
			yield return new WaitForSeconds( CWebSocketManager.Instance.RespWaitTime );
		}
		// レスポンスのステータスはなし
		// レスポンスの結果チェック
		bool bSuccess = true;
		if( eResultBody != EWebSockResult.Success
		 || pbRespBody.CheckNull()
		 || pbRespBody.Shops.IsNullOrEmpty() )
		{
			// 失敗
			bSuccess = false;
		}
		// レスポンスの内容を反映させる
		if( bSuccess )
		{
			// DB更新
			foreach( Pb.PBShopListResp.Shop pbShop in pbRespBody.Shops )
			{
				m_DataBase.Overwrite( new CShopItemDef( pbShop ) );
			}

			// UIのショップに必要なクラスランク情報を更新
			AUIShopColumnBase.registerPlayerClanLevelForShow(pbRespBody.CurrentClanLevel);
		}
		// IFに応答
		if( i_Action.IsValid() )
		{
			i_Action.Invoke( bSuccess );
		}
		yield break;
	}

    public IEnumerator DownloadMovie(string fileName, System.Action<int, int> progressFunction, bool forceUpdate = false)
    {
        if (string.IsNullOrEmpty(fileName))
        {
            fileName = OPENING_MOVIE_NAME;
        }
        
        string strURL = m_MovieUrl + fileName;

        strURL = strURL.Trim();
        string write_path = Application.persistentDataPath + "/Data" +  strURL.Substring(strURL.LastIndexOf("/"));

        // すでに拡張データはダウンロードしたか
        if (System.IO.File.Exists(write_path) && !forceUpdate)
        {
            yield break;
        }

        WWW www = new WWW(strURL);

        // 進行度
        int nowProgres = 0;
        float prevProgress = 0.0f;
        float stopProgressTime = 0.0f;
        bool timeOutRetry = false;
        do {
            if ((www.progress - prevProgress) < (0.1f / CResourceManager.Instance.DownLoadRetryCount)) {
                stopProgressTime += Time.deltaTime;
                if (stopProgressTime > 10) {
                    timeOutRetry = true;
                }
            }
            else {
                CResourceManager.Instance.DownLoadPause = false;

                stopProgressTime = 0.0f;
	            prevProgress = www.progress;
                CResourceManager.Instance.DownLoadLastCheckTime = Time.realtimeSinceStartup;
            }

            nowProgres = (int)(www.progress * 100);
	        progressFunction(100, nowProgres);
                        
                        yield return null;
        } while (!www.isDone && !timeOutRetry);

        if (string.IsNullOrEmpty(www.error) == false || timeOutRetry)
        {
            if (CResourceManager.Instance.DownLoadErrorOpen) yield return null;

            CResourceManager.Instance.DownLoadPause = true;
            www.Dispose();

            //エラーウインドウ表示(リトライorタイトルへ戻る)
            int selectButtonId = -1;

            var retryWin = CUIManager.Instance.StaticCanvas.RetryWinRef;
            retryWin.TitleText = "サーバーとの通信に失敗しました";
            retryWin.SetMessageText(0, "通信状態の良いところで\n再度お試しください。");
            retryWin.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;
            retryWin.OnButtonClickCallback = (buttonId) =>
            {
                retryWin.Close(() =>
                {
                    retryWin.IsVisible = false;
                    
                    selectButtonId = buttonId;
                });
            };

            retryWin.Open();

            while(selectButtonId == -1)
            {
                yield return null;
            }

            if (selectButtonId == 0)
            {
                CResourceManager.Instance.DownLoadRetryCount++;

                yield return CResourceManager.Instance.DownloadMovie(fileName, progressFunction, forceUpdate);
            }
            else
            {
                CResourceManager.Instance.DownLoadRetryCount = 1;

                CSystemManager.Instance.LoadScenes(new List<string>() { "title" });

                while (true) yield return null;
            }
        }
        else
        {
            if (!System.IO.Directory.Exists(Application.persistentDataPath + "/Data"))
            {
                System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/Data");
            }

            System.IO.File.WriteAllBytes(write_path, www.bytes);

            www.Dispose();
            www = null;

            Resources.UnloadUnusedAssets ();
        }
    }

    /// <summary>
    /// バージョン管理されたサウンド情報を返す.
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public CSO_ResourceVersion.SoundVersionInfo GetSoundVersionInfo(string fileName)
    {
        if (SoundResourceList == null || SoundResourceList.Count == 0)
        {
            return null;
        }

        foreach (CSO_ResourceVersion.SoundVersionInfo info in SoundResourceList)
        {
            if(info == null)
            {
                continue;
            }

            if(info.FileName == fileName)
            {
                return info;
            }
        }
        return null;
    }

    /// <summary>
    /// これまで使われたサウンド名の一覧（最新のものから始まる）
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public List<string> GetOldSoundVersionName(string fileName)
    {
        List<string> oldSoundNameList = new List<string>();
        
        var soundInfo = GetSoundVersionInfo(fileName);
        if (soundInfo == null)
        {
            return oldSoundNameList;
        }

        for (int i = 0; i < soundInfo.Version; i++)
        {
            oldSoundNameList.Add(soundInfo.GetVersionName(i));
        }

        oldSoundNameList.Add(fileName);
        return oldSoundNameList;
    }
}
