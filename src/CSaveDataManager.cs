/*
 * Keeps the player's save state: a single CUserData held in memory, written to Unity PlayerPrefs
 * under fixed string keys, with the user id kept in a file through FileManager, and refreshed from
 * the server over the WebSocket manager. On initialization LoadUserData reads the prefs, but when
 * the stored major version differs from CURRENT_VER_MAJOR it rebuilds default data instead.
 * SaveUserData writes only the sections whose dirty flags are set, clears those flags and then
 * flushes PlayerPrefs, while LoadUserData reads each key that exists and clears the matching flag.
 * The *Async methods share one coroutine slot, so only one of them runs at a time. The SrvSyncC_
 * coroutines each send one request, wait for its reply, copy the reply into the user data and
 * mostly save afterwards.
 */
using System;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using MoreLinq;

/// <summary>
/// Singleton component that owns the only CUserData instance. m_UserData stays null until
/// OnInitialize runs, so UserData and every method that goes through it depend on initialization
/// having happened first.
/// </summary>
public class CSaveDataManager : CMonoSingleton<CSaveDataManager>
{
    /////////////////////////////////////////////////////////////////////////
    // constant values.
    /////////////////////////////////////////////////////////////////////////
    private const string KEY_ROOMNAME                = "RoomName";
    /// <summary>
    /// Holds the packed major/minor version int written on every SaveUserData. LoadUserData
    /// compares its major half with CURRENT_VER_MAJOR to decide whether to keep the save or reset
    /// it.
    /// </summary>
    private const string KEY_VER                     = "Ver.";
    private const string KEY_CONFIG                  = "Config";
    private const string KEY_USERID                  = "UserID";
    private const string KEY_USERNAME                = "UserName";
    private const string KEY_PLAYERCOMMENT           = "PlayerComment";
    private const string KEY_PLAYSTARTTIME           = "PlayStartTime";
    private const string KEY_STAMINA                 = "Stamina";
    private const string KEY_MAXSTAMINA              = "MaxStamina";
    private const string KEY_STAMINARECOVERTIME      = "StaminaRecoverTime";
    private const string KEY_RGIFTMONEY              = "RGiftMoney";
    private const string KEY_RBUYMONEY               = "RBuyMoney";
    private const string KEY_GMONEY                  = "GMoney";
    private const string KEY_REPAIRPOINT             = "RepairPoint";
    private const string KEY_EXP                     = "Exp";
    private const string KEY_RATE                    = "Rate";
    private const string KEY_STATS                   = "Stats";
    /// <summary>
    /// Prefix only: the slot index is appended, so slot 0 is stored under "UMCharaId0" and slot 2
    /// under "UMCharaId2", giving one key per unit member slot up to MaxUnitMemberCount.
    /// </summary>
    private const string KEY_UNITMEMBERCHARAID       = "UMCharaId";
    private const string KEY_PLAYUNITMEMBERINDEX     = "PlayUMIndex";
    private const string KEY_PLAYMAPID               = "PlayMapId";
    private const string KEY_MAXWEAPONCNT            = "MaxWeaponCnt";
    private const string KEY_MAXFIELDOBJCNT          = "MaxFieldObjCnt";
    private const string KEY_MAXMATERIALCNT          = "MaxMaterialCnt";
    private const string KEY_MAXBOOSTITEMCNT         = "MaxBoostItemCnt";
    private const string KEY_MAXCLOTHCNT             = "MaxClothCnt";
    private const string KEY_MAXBASEMAPCNT           = "MaxBasemapCnt";
    private const string KEY_WEAPONTABLE             = "WeaponTable";
    private const string KEY_FIELDOBJTABLE           = "FieldObjTable";
    private const string KEY_CLOTHESTABLE            = "ClothesTable";
    private const string KEY_CHARATABLE              = "CharaTable";
    private const string KEY_MATERIALTABLE           = "MaterialTable";
    private const string KEY_BOOSTITEMTABLE          = "BoostItemTable";
    private const string KEY_CHATMESSAGETABLE        = "ChatMsgTable";
    private const string KEY_BASEMAPTABLE            = "BaseMapTable";
    private const string KEY_MAPTABLE                = "MapTable";
    private const string KEY_RECEIVEBOX              = "ReceiveBox";
    private const string KEY_RECEIVEDDATAHISTORY     = "ReceivedHistory";
    private const string KEY_CLAN                    = "Clan";
    private const string KEY_STORYTABLE              = "StoryTable";
    private const string KEY_TUTORIAL                = "Tutorial";
    private const string KEY_NEW_KNOWN               = "NewKnown";
    private const string KEY_ABUPDATETIME            = "ABUpdateTime";
    private const string KEY_AGECHECK                = "AgeCheck";
	private const string KEY_MAXMAPENERGY            = "MaxMapEnergy";

    /// <summary>
    /// Debug settings read by the Dbg* properties. They are not part of CUserData, SaveUserData
    /// never writes them, and each property supplies its own default when its key is absent.
    /// </summary>
    private const string KEY_DBG_USERDBACCESS        = "DbgUserDBAccess";
    private const string KEY_DBG_NETSUBSYS           = "DbgNetSubsys";
    private const string KEY_DBG_NETMODE             = "DbgNetMode";
    private const string KEY_DBG_DONUTSSRV           = "DbgDonutsSrv";
    private const string KEY_DBG_IP                  = "DbgIP";
    private const string KEY_DBG_PORT                = "DbgPort";
    private const string KEY_DBG_STARTCMD            = "DbgStartCmd";
    private const string KEY_DBG_SKIPTUTORIAL        = "DbgSkipTT";
    private const string KEY_DBG_ABURLPOSTFIX        = "DbgABURLPostfix";

    /// <summary>
    /// Raising the major makes every existing save's stored major differ, so LoadUserData discards
    /// it and calls ResetUserDataToDefault on the next start.
    /// </summary>
    private const int    CURRENT_VER_MAJOR           = 14;
    /// <summary>
    /// The minor is packed and stored, but LoadUserData keeps the data whatever minor is stored; a
    /// nonzero stored minor only triggers OnMinorVersionChanged.
    /// </summary>
    private const int    CURRENT_VER_MINOR           = 0;

    /////////////////////////////////////////////////////////////////////////
    // non-serialize fields.
    /////////////////////////////////////////////////////////////////////////
    private CUserData                       m_UserData                  = null;

    /// <summary>
    /// Non-null while one of the *Async jobs is running and used as their busy lock: a second
    /// request is refused with FailedBusy. Each job clears it when it finishes, before calling its
    /// callback. The SrvSyncC_ coroutines neither check nor set it.
    /// </summary>
    private IEnumerator                     m_UserDataProcessCoroutine  = null;
    /// <summary>
    /// None after initialization and at the start of each accepted job, FailedBusy when a job is
    /// refused, and otherwise the outcome the last job reported.
    /// </summary>
    private CUserData.EDBResult             m_eLastUserDataProcessResult = CUserData.EDBResult.None;

    /////////////////////////////////////////////////////////////////////////
    // properties.
    /////////////////////////////////////////////////////////////////////////
    public string SaveFileKey 
    {
        // File name passed to FileManager for the user id. The id is kept there rather than in
        // PlayerPrefs, and both SaveUserData and LoadUserData go through this property.
        get { return "save_release.dat";}
    }

    /// <summary>
    /// Returns an empty string when nothing has been stored. The setter only stages the value in
    /// PlayerPrefs; it reaches disk on the next Save or SaveUserData.
    /// </summary>
    public string RoomName
    {
        get {return HasKey(KEY_ROOMNAME) ? GetString(KEY_ROOMNAME) : string.Empty;}
        set {SetString(KEY_ROOMNAME, value);}
    }
    /// <summary>
    /// Per-slot default map layouts from the map editor settings, indexed by map slot number in
    /// ResetUserMapDataToDefault. The array may be shorter than the slot count; missing or empty
    /// entries mean an empty map.
    /// </summary>
    public string[] DefaultMap 
    {
        get {return CMonoSingleton<CResourceManager>.Instance.SO_MapEditorSettings.DefaultMap;}
    }
    public string DefaultMapSS
    {
        // Looks the text asset up under Resources each time it is read, with nothing cached. When
        // it is present, its raw bytes are Base64-encoded, so a 3-byte asset becomes 4 characters.
        get
        {
            //差し替え検証時＞Resources/Test/PresetmapSS
            TextAsset txt = CMonoSingleton<CResourceManager>.Instance.Load("Test/PresetmapSS") as TextAsset;
            // Fallback when the asset is absent: the Base64 form of a single byte, which is always
            // 4 characters ending in two padding characters.
            if (txt == null)
            {
                //そうでなければnone＞他ユーザーに反映されない
                const byte noneBuf = 0x6e;
                return Convert.ToBase64String(new byte[]{ noneBuf });
            }

            return Convert.ToBase64String(txt.bytes);
        }
    }

    /// <summary>
    /// Three-level fallback: the stored pref if set, otherwise MaxEnergy from the map editor
    /// settings when that object passes CheckValid, otherwise 100. The setter stores the value, and
    /// from then on it overrides the settings value.
    /// </summary>
    public int MaxEnergy
	{
		get { 
            return HasKey(KEY_MAXMAPENERGY) ? 
                GetInt(KEY_MAXMAPENERGY) : 
                CObjectExtension.CheckValid<CSO_MapEditorSettings>(CMonoSingleton<CResourceManager>.Instance.SO_MapEditorSettings) ? 
                    CMonoSingleton<CResourceManager>.Instance.SO_MapEditorSettings.MaxEnergy : 
                    100;}
		set {SetInt(KEY_MAXMAPENERGY, value);}
	}

    /// <summary>
    /// Stored as 1 or 0, and any nonzero stored value reads as true. Defaults to true when unset,
    /// so PickUpUserDataReceiveBoxDataCoroutine takes the server path unless this is explicitly
    /// turned off.
    /// </summary>
    public bool DbgUserDBAccess
    {
        get {return HasKey(KEY_DBG_USERDBACCESS) ? (GetInt(KEY_DBG_USERDBACCESS)!=0?true:false) : true;}
        set {if(value){SetInt(KEY_DBG_USERDBACCESS, 1);}else{SetInt(KEY_DBG_USERDBACCESS, 0);}}
    }
    /// <summary>
    /// -1 when unset, which lets a caller tell "never chosen" apart from any real setting value.
    /// </summary>
    public int DbgNetSubsys
    {
        get {return HasKey(KEY_DBG_NETSUBSYS) ? GetInt(KEY_DBG_NETSUBSYS) : -1;}
        set {SetInt(KEY_DBG_NETSUBSYS, value);}
    }
    /// <summary>
    /// Same scheme as DbgNetSubsys: -1 stands for "not set".
    /// </summary>
    public int DbgNetMode
    {
        get {return HasKey(KEY_DBG_NETMODE) ? GetInt(KEY_DBG_NETMODE) : -1;}
        set {SetInt(KEY_DBG_NETMODE, value);}
    }
    /// <summary>
    /// Same int-backed bool scheme as DbgUserDBAccess, also defaulting to true when the key is
    /// absent.
    /// </summary>
    public bool DbgUseDonutsSrv
    {
        get {return HasKey(KEY_DBG_DONUTSSRV) ? (GetInt(KEY_DBG_DONUTSSRV)!=0?true:false) : true;}
        set {if(value){SetInt(KEY_DBG_DONUTSSRV, 1);}else{SetInt(KEY_DBG_DONUTSSRV, 0);}}
    }
    /// <summary>
    /// With no stored value this asks the network manager for the local IP on every read, so the
    /// result can change between reads until a value is set.
    /// </summary>
    public string DbgIPAddress
    {
        get {return HasKey(KEY_DBG_IP) ? GetString(KEY_DBG_IP) : CMonoSingleton<CNetworkManager>.Instance.GetLocalIPAddress();}
        set {SetString(KEY_DBG_IP, value);}
    }
    /// <summary>
    /// Falls back to the network manager's ListenPort when no port has been stored.
    /// </summary>
    public int DbgPortNumber
    {
        get {return HasKey(KEY_DBG_PORT) ? GetInt(KEY_DBG_PORT) : CMonoSingleton<CNetworkManager>.Instance.ListenPort;}
        set {SetInt(KEY_DBG_PORT, value);}
    }
    public string DbgStartCmd
    {
        get {return HasKey(KEY_DBG_STARTCMD) ? GetString(KEY_DBG_STARTCMD) : string.Empty;}
        set {SetString(KEY_DBG_STARTCMD, value);}
    }
    /// <summary>
    /// Unlike the other debug bools, this one defaults to false when the key is absent.
    /// </summary>
    public bool DbgSkipTutorial
    {
        get {return HasKey(KEY_DBG_SKIPTUTORIAL) ? (GetInt(KEY_DBG_SKIPTUTORIAL)!=0?true:false) : false;}
        set {if(value){SetInt(KEY_DBG_SKIPTUTORIAL, 1);}else{SetInt(KEY_DBG_SKIPTUTORIAL, 0);}}
    }
    /// <summary>
    /// Empty string when unset, so appending it to a URL leaves that URL unchanged.
    /// </summary>
    public string DbgABURLPostfix
    {
        get {return HasKey(KEY_DBG_ABURLPOSTFIX) ? GetString(KEY_DBG_ABURLPOSTFIX) : string.Empty;}
        set {SetString(KEY_DBG_ABURLPOSTFIX, value);}
    }

    /// <summary>
    /// True from the moment an *Async method starts its job until that job clears the slot. For the
    /// receive-box requests this lasts until the server reply arrives, not until the coroutine
    /// returns.
    /// </summary>
    public bool IsUserDataProcessing
    {
        get {return m_UserDataProcessCoroutine != null;}
    }
    public CUserData.EDBResult LastUserDataProcessResult
    {
        get {return m_eLastUserDataProcessResult;}
    }

    /// <summary>
    /// The live, shared CUserData: callers mutate it directly and then call SaveUserData to persist
    /// the changes.
    /// </summary>
    public CUserData UserData
    {
        get {return m_UserData;}
    }

    /// <summary>
    /// Accepts slot numbers 0 through 75, which is the same range ResetUserMapDataToDefault fills.
    /// For example 0 and 75 pass, while -1 and 76 fail.
    /// </summary>
    public bool IsValidMapSaveSlot(int i_SaveSlotNo)
    {
        if (0 <= i_SaveSlotNo && i_SaveSlotNo < 76) return true;
        return false;        
    }

    /// <summary>
    /// Returns exactly what IsValidMapSaveSlot returns for the same slot number.
    /// </summary>
    public bool CheckValidMapSaveSlot(int i_SaveSlotNo)
    {
        if (IsValidMapSaveSlot(i_SaveSlotNo)==false) return false;
        return true;
    }
    
    //////////////////////////////////////////////////////
    // public methods.
    //////////////////////////////////////////////////////
    protected override void OnInitialize()
    {
        // The user data object must exist before LoadUserData runs, because loading only fills or
        // resets this instance and never creates one.
        m_UserData                  = new CUserData();
        m_eLastUserDataProcessResult= CUserData.EDBResult.None;

        // May not simply load: on a version mismatch or a first launch (no version key) it resets
        // to defaults and saves immediately.
        LoadUserData();
    }

    /// <summary>
    /// Wipes the user data, seeds a fixed starting inventory and writes everything to disk.
    /// LoadUserData calls it on a version mismatch and DeleteAllData calls it after clearing all
    /// prefs.
    /// </summary>
    public void ResetUserDataToDefault()
    {
        m_UserData.ClearAllData(true);
        // If the clear left the id empty, the debug id is used and flagged dirty, so the following
        // SaveUserData writes it to the save file.
        if(m_UserData.UserId == SUserId.Empty)
        {
            m_UserData.UserId = SUserId.DebugUniqueId;
            m_UserData.IsUserIdDirty = true;
        }

        // Fixed starting capacity limits. SrvSyncC_PlayerInfo and SrvSyncC_ItemLimit later
        // overwrite them with server values.
        m_UserData.MaxWeaponCount           = 99;
        m_UserData.MaxMaterialCount         = 999;
        m_UserData.MaxBoostItemCount        = 999;
        m_UserData.MaxClothCount            = 99;
        m_UserData.MaxBasemapCount          = 999;

        // character list.
        int unitMemberCount = 0;
        // Fills unit member slots in the order characters are enumerated; returning false stops
        // the enumeration. With MaxUnitMemberCount 3 and five characters, slots 0 to 2 get the
        // first three and the callback stops after the third. With no characters, no slot is set.
        m_UserData.ForEachCharacterData(delegate(IUserCharacterData charaData)
        {
            m_UserData.SetUnitMemberCharaId(unitMemberCount, charaData.CharacterId);
            ++unitMemberCount;
            if(unitMemberCount >= m_UserData.MaxUnitMemberCount) return (false);
            return (true);
        });
        m_UserData.PlayUnitMemberIndex  = 0;
        // Indexes the preset list directly, so PresetCharacterIdList must contain at least one id.
        m_UserData.PlayCharacterId      = CResourceManager.PresetCharacterIdList[0];

        // material list.
        foreach(int materialId in CResourceManager.PresetMaterialIdList)
        {
            // Each preset material starts at 20; in the next loops chips start at 3 and boost
            // items at 5.
            CUserMaterialData materialData = new CUserMaterialData();
            materialData.materialId = materialId;
            materialData.count      = 20;
            m_UserData.SetMaterialData(materialData);
        }
        foreach(int chipId in CResourceManager.PresetChiplIdList)
        {
            CUserChipData chipData = new CUserChipData();
            chipData.chipId = chipId;
            chipData.count = 3;
            m_UserData.SetChipData(chipData);
        }

        // boostItem list.
        foreach(int boostItemId in CResourceManager.PresetBoostItemIdList)
        {
            CUserBoostItemData boostItemData = new CUserBoostItemData();
            boostItemData.boostItemId = boostItemId;
            boostItemData.count = 5;
            m_UserData.SetBoostItemData(boostItemData);
        }

        // フィールドオブジェクト.
        foreach (var fieldObjId in CResourceManager.PresetFieldObjIdList)
        {
            // Preset field objects are added as owned entries with only their id set; nothing is
            // placed on a map here, since map placement creates its own entries below.
            var fieldObjData = new CUserFieldObjectData();
            fieldObjData.fieldObjectId = fieldObjId;
            m_UserData.SetFieldObjectData(fieldObjData);
        }

        // map.
        ResetUserMapDataToDefault(false);

        // save data to disk.
        SaveUserData();
    }

    /// <summary>
    /// Rebuilds all 76 map slots from scratch. Pass true to save immediately;
    /// ResetUserDataToDefault passes false because it saves once at its own end.
    /// </summary>
    public void ResetUserMapDataToDefault(bool i_bSave)
    {
        // Existing maps are dropped first, so every slot below is created fresh rather than merged
        // with old contents.
        m_UserData.RemoveAllMapData();
        for (int i = 0; i < 76; ++i)
        {
            var userMap = new CUserMapData();
            userMap.mapId = i;
            // Base map ids cycle 1, 2, 3: slot 0 gets 1, slot 4 gets 2 and slot 5 gets 3.
            userMap.baseMapId = (i%3)+1;
            // マップは仕様変更で新規配列でない限りdefaultデータは見ない様に
            if (DefaultMap.Length > i && false == string.IsNullOrEmpty(DefaultMap[i]))
            {
                // Default layout text holds one placement per line in the form "id:x,z". For
                // example "12:3,4" places field object 12 at grid x 3, z 4. A line without exactly
                // one colon, or whose position lacks exactly one comma, is skipped.
                var defaultMapData = DefaultMap[i];
                // 改行毎
                var infoArray = defaultMapData.Split('\n');
                foreach (var info in infoArray)
                {
                    // :で区切る
                    var idPosArray = info.Split(':');
                    if (2 != idPosArray.Length)
                        continue;
                    // ,で区切る
                    var posArray = idPosArray[1].Split(',');
                    if (2 != posArray.Length)
                        continue;

                    var fieldObjId = idPosArray[0].ToInt();
                    var xPos = posArray[0].ToInt();
                    var zPos = posArray[1].ToInt();

                    // An id of 0 is skipped, so it places nothing.
                    if (fieldObjId == 0)
                        continue;

                    // 設置
                    var placeData = new CUserMapObjectData();
                    // Each placement gets its own new field-object entry marked onMap.
                    // SetFieldObjectData returns the entry's belonging id, which links the
                    // placement to that owned object. It goes through the singleton instance,
                    // which is this object's m_UserData.
                    var fieldObjData = new CUserFieldObjectData();
                    fieldObjData.fieldObjectId = fieldObjId;
                    fieldObjData.onMap = true;
                    placeData.fieldObjectBelongingId = CMonoSingleton<CSaveDataManager>.Instance.UserData.SetFieldObjectData(fieldObjData);
                    placeData.gridPosX = xPos;
                    placeData.gridPosZ = zPos;

                    userMap.objectList.Add(placeData);
                }
                // Both branches store the map; a slot with no default layout is stored with an
                // empty object list.
                m_UserData.SetMapData(userMap);
            }
            else
            {
                m_UserData.SetMapData(userMap);
            }
        }
        // The map to play starts as the first default base map id, so DefaultBaseMapIdList must
        // not be empty.
        m_UserData.PlayMapId = CResourceManager.DefaultBaseMapIdList[0];

        if (i_bSave)
        {
            // save data to disk.
            SaveUserData();
        }
    }
    
    /// <summary>
    /// Packs both parts into one int with the minor in the high 16 bits and the major in the low
    /// 16. Major 14, minor 0 gives 14; major 14, minor 1 gives 65536 + 14 = 65550. Bits above 16 in
    /// either part are masked off.
    /// </summary>
    private int PackVersionValue(int i_VerMajor, int i_VerMinor)
    {
        uint minor = unchecked((uint)i_VerMinor << 16 & 0xFFFF0000);
        uint major = unchecked((uint)i_VerMajor & 0x0000FFFF);
        return unchecked((int)(minor | major));
    }
    /// <summary>
    /// Inverse of PackVersionValue: 65550 unpacks to major 14, minor 1. A missing key read as 0
    /// unpacks to major 0, which never equals CURRENT_VER_MAJOR, so a first launch takes the reset
    /// path.
    /// </summary>
    private void UnpackVersionValue(int i_Ver, out int o_VerMajor, out int o_VerMinor)
    {
        uint u   = unchecked((uint)i_Ver);
        uint minor = (u >> 16) & 0x0000FFFF;
        uint major =  u        & 0x0000FFFF;
        o_VerMajor = unchecked((int)major);
        o_VerMinor = unchecked((int)minor);
    }

    /// <summary>
    /// Writes the version first, then each dirty section, clearing its flag only after its value is
    /// staged, and finally flushes PlayerPrefs once with Save. Sections whose flags are clear are
    /// not rewritten, so unchanged data keeps the last value written. The user id is the one
    /// section that goes to a file instead of prefs.
    /// </summary>
    public void SaveUserData()
    {
        SetInt(KEY_VER, PackVersionValue(CURRENT_VER_MAJOR, CURRENT_VER_MINOR));

        if(m_UserData.IsConfigDataDirty)
        {
            string configDataString = m_UserData.MakeConfigDataString();
            SetString(KEY_CONFIG, configDataString);
            m_UserData.IsConfigDataDirty = false;
        }
        if(m_UserData.IsUserIdDirty)
        {
            // The user id is written through FileManager, not PlayerPrefs.
            FileManager.Write(SaveFileKey, m_UserData.UserId.ToString());
            m_UserData.IsUserIdDirty = false;
        }
        if(m_UserData.IsUserNameDirty)
        {
            SetString(KEY_USERNAME, m_UserData.UserName);
            m_UserData.IsUserNameDirty = false;
        }
        if(m_UserData.IsPlayerCommentDirty)
        {
            SetString(KEY_PLAYERCOMMENT, m_UserData.PlayerComment);
            m_UserData.IsPlayerCommentDirty = false;
        }
        if(m_UserData.IsPlayStartDateDirty)
        {
            // Dates are stored as Unix time in a string, because PlayerPrefs has no 64-bit integer
            // type and a string keeps the full long value.
            long playStartDate = CSystemManager.DateTimeToUnixTime(m_UserData.PlayStartDate);
            SetString(KEY_PLAYSTARTTIME, playStartDate.ToString());
            m_UserData.IsPlayStartDateDirty = false;
        }
        if(m_UserData.IsStaminaDirty)
        {
            // Unsigned values are stored with an unchecked cast to int, and loading casts them
            // back to uint. For example 3000000000 is stored as -1294967296 and reads back as
            // 3000000000.
            SetInt(KEY_STAMINA, unchecked((int)m_UserData.Stamina));
            m_UserData.IsStaminaDirty = false;
        }
        if(m_UserData.IsMaxStaminaDirty)
        {
            SetInt(KEY_MAXSTAMINA, unchecked((int)m_UserData.MaxStamina));
            m_UserData.IsMaxStaminaDirty = false;
        }
        if(m_UserData.IsStaminaRecoverDateDirty)
        {
            long recoverDate = CSystemManager.DateTimeToUnixTime(m_UserData.StaminaRecoverDate);
            SetString(KEY_STAMINARECOVERTIME, recoverDate.ToString());
            m_UserData.IsStaminaRecoverDateDirty = false;
        }
        // Both R-money values are written together under a single dirty flag.
        if(m_UserData.IsRMoneyDirty)
        {
            SetInt(KEY_RGIFTMONEY, unchecked((int)m_UserData.RGiftMoney));
            SetInt(KEY_RBUYMONEY, unchecked((int)m_UserData.RBuyMoney));
            m_UserData.IsRMoneyDirty = false;
        }
        if(m_UserData.IsGMoneyDirty)
        {
            SetInt(KEY_GMONEY, unchecked((int)m_UserData.GMoney));
            m_UserData.IsGMoneyDirty = false;
        }
        if(m_UserData.IsRepairPointDirty)
        {
            SetInt(KEY_REPAIRPOINT, unchecked((int)m_UserData.RepairPoint));
            m_UserData.IsRepairPointDirty = false;
        }
        if(m_UserData.IsExpDirty)
        {
            // Exp is a 64-bit unsigned value, so it is stored as decimal text and parsed back with
            // ToULong.
            string exp = m_UserData.Exp.ToString();
            SetString(KEY_EXP, exp);
            m_UserData.IsExpDirty = false;
        }
        if(m_UserData.IsRateDirty)
        {
            SetFloat(KEY_RATE, m_UserData.Rate);
            m_UserData.IsRateDirty = false;
        }
        if(m_UserData.IsStatsDataDirty)
        {
            SetString(KEY_STATS, m_UserData.MakeStatsDataString());
            m_UserData.IsStatsDataDirty = false;
        }
        if(m_UserData.IsUnitMemberCharaIdsDirty)
        {
            // Every slot up to MaxUnitMemberCount is rewritten, one key per slot, whichever slot
            // actually changed.
            for(int i=0; i<m_UserData.MaxUnitMemberCount; ++i)
            {
                string key = KEY_UNITMEMBERCHARAID + i.ToString();
                SetInt(key, m_UserData.GetUnitMemberCharaId(i));
            }
            m_UserData.IsUnitMemberCharaIdsDirty = false;
        }
        if(m_UserData.IsPlayUnitMemberIndexDirty)
        {
            SetInt(KEY_PLAYUNITMEMBERINDEX, m_UserData.PlayUnitMemberIndex);
            m_UserData.IsPlayUnitMemberIndexDirty = false;
        }
        if(m_UserData.IsPlayMapIdDirty)
        {
            SetInt(KEY_PLAYMAPID, m_UserData.PlayMapId);
            m_UserData.IsPlayMapIdDirty = false;
        }
        if(m_UserData.IsMaxWeaponCountDirty)
        {
            SetInt(KEY_MAXWEAPONCNT, m_UserData.MaxWeaponCount);
            m_UserData.IsMaxWeaponCountDirty = false;
        }
        if(m_UserData.IsMaxMaterialCountDirty)
        {
            SetInt(KEY_MAXMATERIALCNT, m_UserData.MaxMaterialCount);
            m_UserData.IsMaxMaterialCountDirty = false;
        }
        if(m_UserData.IsMaxBoostItemCountDirty)
        {
            SetInt(KEY_MAXBOOSTITEMCNT, m_UserData.MaxBoostItemCount);
            m_UserData.IsMaxBoostItemCountDirty = false;
        }
        if(m_UserData.IsMaxClothCountDirty)
        {
            SetInt(KEY_MAXCLOTHCNT, m_UserData.MaxClothCount);
            m_UserData.IsMaxClothCountDirty = false;
        }
        if(m_UserData.IsMaxBasemapCountDirty)
        {
            SetInt(KEY_MAXBASEMAPCNT, m_UserData.MaxBasemapCount);
            m_UserData.IsMaxBasemapCountDirty = false;
        }

        // Each table is serialized by CUserData into a single string stored under one key;
        // LoadUserData hands the same string to the matching Setup...ByString method.
        if(m_UserData.IsWeaponTableDirty)
        {
            string weaponDataTableString = m_UserData.MakeWeaponDataTableString();
            SetString(KEY_WEAPONTABLE, weaponDataTableString);
            m_UserData.IsWeaponTableDirty = false;
        }
        if(m_UserData.IsFieldObjectTableDirty)
        {
            string fieldObjectDataTableString = m_UserData.MakeFieldObjectDataTableString();
            SetString(KEY_FIELDOBJTABLE, fieldObjectDataTableString);
            m_UserData.IsFieldObjectTableDirty = false;
        }
        if(m_UserData.IsClothesTableDirty)
        {
            string clothesDataTableString = m_UserData.MakeClothesDataTableString();
            SetString(KEY_CLOTHESTABLE, clothesDataTableString);
            m_UserData.IsClothesTableDirty = false;
        }
        if(m_UserData.IsMaterialTableDirty)
        {
            string materialDataTableString = m_UserData.MakeMaterialDataTableString();
            SetString(KEY_MATERIALTABLE, materialDataTableString);
            m_UserData.IsMaterialTableDirty = false;
        }
        if(m_UserData.IsBoostItemTableDirty)
        {
            string boostItemDataTableString = m_UserData.MakeBoostItemDataTableString();
            SetString(KEY_BOOSTITEMTABLE, boostItemDataTableString);
            m_UserData.IsBoostItemTableDirty = false;
        }
        if(m_UserData.IsChatMessageTableDirty)
        {
            string chatMessageDataTableString = m_UserData.MakeChatMessageDataTableString();
            SetString(KEY_CHATMESSAGETABLE, chatMessageDataTableString);
            m_UserData.IsChatMessageTableDirty = false;
        }
        if(m_UserData.IsCharacterTableDirty)
        {
            string characterDataTableString = m_UserData.MakeCharacterDataTableString();
            SetString(KEY_CHARATABLE, characterDataTableString);
            m_UserData.IsCharacterTableDirty = false;
        }
        if(m_UserData.IsBaseMapTableDirty)
        {
            string basemapDataTableString = m_UserData.MakeBaseMapDataTableString();
            SetString(KEY_BASEMAPTABLE, basemapDataTableString);
            m_UserData.IsBaseMapTableDirty = false;
        }
        if(m_UserData.IsMapDataTableDirty)
        {
            string mapDataTableString = m_UserData.MakeMapDataTableString();
            SetString(KEY_MAPTABLE, mapDataTableString);
            m_UserData.IsMapDataTableDirty = false;
        }
        if(m_UserData.IsReceiveBoxTableDirty)
        {
            string receiveBoxDataTableString = m_UserData.MakeReceiveBoxDataTableString();
            SetString(KEY_RECEIVEBOX, receiveBoxDataTableString);
            m_UserData.IsReceiveBoxTableDirty = false;
        }
        if(m_UserData.IsReceivedDataHistoryListDirty)
        {
            string receivedDataHistoryListDataString = m_UserData.MakeReceivedDataHistoryListString();
            SetString(KEY_RECEIVEDDATAHISTORY, receivedDataHistoryListDataString);
            m_UserData.IsReceivedDataHistoryListDirty = false;
        }
        if(m_UserData.IsClanDataDirty)
        {
            string clanDataString = m_UserData.MakeClanDataString();
            SetString(KEY_CLAN, clanDataString);
            m_UserData.IsClanDataDirty = false;
        }
        if(m_UserData.IsStoryTableDirty)
        {
            string storyDataTableString = m_UserData.MakeStoryDataTableString();
            SetString(KEY_STORYTABLE, storyDataTableString);
            m_UserData.IsStoryTableDirty = false;
        }
        if(m_UserData.IsTutorialDataDirty)
        {
            string tutorialDataString = m_UserData.MakeTutorialDataString();
            SetString(KEY_TUTORIAL, tutorialDataString);
            m_UserData.IsTutorialDataDirty = false;
        }
        if(m_UserData.IsNewKnownDataDirty)
        {
            string knownDataString = m_UserData.MakeNewKnownDataString();
            SetString(KEY_NEW_KNOWN, knownDataString);
            m_UserData.IsNewKnownDataDirty = false;
        }
        if(m_UserData.IsAssetBundleUpdateTimeDirty)
        {
            long updateTime = CSystemManager.DateTimeToUnixTime(m_UserData.AssetBundleUpdateTime);
            SetString(KEY_ABUPDATETIME, updateTime.ToString());
            m_UserData.IsAssetBundleUpdateTimeDirty = false;
        }
        // Only the registered state is written, as 1; this method never writes 0 or removes the
        // key.
        if(m_UserData.IsAgeRegistered)
        {
            // ここまでたどり着いている＝登録した瞬間か登録済みがtrueになっている。
            int regist = (m_UserData.IsAgeRegistered==true)?1:0;
            SetInt(KEY_AGECHECK, regist);
        }

        // Flushes everything staged above to disk in one call.
        Save();
    }
        
    /// <summary>
    /// Returns false and records FailedBusy when another *Async job holds the slot. Otherwise it
    /// starts the save coroutine and returns true, and the callback later receives the result.
    /// </summary>
    public bool SaveUserDataAsync(Action<CUserData.EDBResult> i_Callback = null)
    {
        if (m_UserDataProcessCoroutine != null)
        {
            m_eLastUserDataProcessResult = CUserData.EDBResult.FailedBusy;
            return (false);
        }

        m_eLastUserDataProcessResult = CUserData.EDBResult.None;
        
        m_UserDataProcessCoroutine = this.SaveUserDataCoroutine(i_Callback);
        StartCoroutine(m_UserDataProcessCoroutine);
        return (true);
    }

    private IEnumerator SaveUserDataCoroutine(Action<CUserData.EDBResult> i_Callback)
    {
        // Waits half a second, then saves synchronously. This path always reports Succeeded.
        yield return new WaitForSeconds(0.5f);
        SaveUserData();
        yield return null;

        // The slot is cleared before the callback runs, so the callback may start another *Async
        // job.
        m_UserDataProcessCoroutine  = null;
        m_eLastUserDataProcessResult= CUserData.EDBResult.Succeeded;

        if (i_Callback != null)
        {
            i_Callback(m_eLastUserDataProcessResult);
        }
        yield break;
    }

    public void LoadUserData()
    {
        
        {
            // Missing version key counts as 0, which forces the reset path below.
            int packedVer = HasKey(KEY_VER) ? GetInt(KEY_VER) : 0;
            int verMajor, verMinor;
            UnpackVersionValue(packedVer, out verMajor, out verMinor);
            if (verMajor != CURRENT_VER_MAJOR)
            {
                // reset user data.
                // start app new.
                ResetUserDataToDefault();
                // ResetUserDataToDefault has already saved; this call writes the version and any
                // flags still dirty again before returning.
                SaveUserData();
                return;
            }
            // keep user data.
            // setup object by saveDataString.

            m_UserData.ClearAllData(false);


            // file exist ... check version major ... confirm minor version fluctuation.
            if(HasKey(KEY_CONFIG))
            {
                // Config is read first, and the user id is checked after it, which can still find
                // the id empty.
                string configDataString = GetString(KEY_CONFIG);
                m_UserData.SetupConfigDataByString(configDataString);
                m_UserData.IsConfigDataDirty = false;
            }

            // When the id is still empty it is read from the save file; if Read leaves keyId null,
            // the debug id is used. Either way the id is flagged dirty, so the next save rewrites
            // the file.
            if(m_UserData.UserId == SUserId.Empty)
            {
                string keyId;
                FileManager.Read(SaveFileKey, out keyId);               

                m_UserData.UserId = keyId != null? new SUserId(keyId) : SUserId.DebugUniqueId;                
                m_UserData.IsUserIdDirty = true;
            }
            if(HasKey(KEY_USERNAME))
            {
                m_UserData.UserName = GetString(KEY_USERNAME);
                m_UserData.IsUserNameDirty = false;
            }
            if(HasKey(KEY_PLAYERCOMMENT))
            {
                m_UserData.PlayerComment = GetString(KEY_PLAYERCOMMENT);
                m_UserData.IsPlayerCommentDirty = false;
            }
            if(HasKey(KEY_PLAYSTARTTIME))
            {
                // An unparsable stored value falls back to 0, which converts to Unix time 0.
                long playStartDate = CStringExtension.ToLong(GetString(KEY_PLAYSTARTTIME), 0L);
                m_UserData.PlayStartDate = CSystemManager.UnixTimeToDateTime(playStartDate);
                m_UserData.IsPlayStartDateDirty = false;
            }
            if(HasKey(KEY_STAMINA))
            {
                // Reverses the unchecked int cast used when saving, restoring values above
                // int.MaxValue.
                m_UserData.Stamina = unchecked((uint)GetInt(KEY_STAMINA));
                m_UserData.IsStaminaDirty = false;
            }
            if(HasKey(KEY_MAXSTAMINA))
            {
                m_UserData.MaxStamina = unchecked((uint)GetInt(KEY_MAXSTAMINA));
                m_UserData.IsMaxStaminaDirty = false;
            }
            if(HasKey(KEY_STAMINARECOVERTIME))
            {
                long recoverDate = CStringExtension.ToLong(GetString(KEY_STAMINARECOVERTIME), 0L);
                m_UserData.StaminaRecoverDate = CSystemManager.UnixTimeToDateTime(recoverDate);
                m_UserData.IsStaminaRecoverDateDirty = false;
            }
            if(HasKey(KEY_RGIFTMONEY))
            {
                m_UserData.RGiftMoney = unchecked((uint)GetInt(KEY_RGIFTMONEY));
                // This flag covers both R-money values; RBuyMoney just below is read under the
                // same flag.
                m_UserData.IsRMoneyDirty = false;
            }
            if(HasKey(KEY_RBUYMONEY))
            {
                m_UserData.RBuyMoney = unchecked((uint)GetInt(KEY_RBUYMONEY));
            }
            if(HasKey(KEY_GMONEY))
            {
                m_UserData.GMoney = unchecked((uint)GetInt(KEY_GMONEY));
                m_UserData.IsGMoneyDirty = false;
            }
            if(HasKey(KEY_REPAIRPOINT))
            {
                m_UserData.RepairPoint = unchecked((uint)GetInt(KEY_REPAIRPOINT));
                m_UserData.IsRepairPointDirty = false;
            }
            if(HasKey(KEY_EXP))
            {
                m_UserData.Exp = CStringExtension.ToULong(GetString(KEY_EXP), 0UL);
                m_UserData.IsExpDirty = false;
            }
            if(HasKey(KEY_RATE))
            {
                m_UserData.Rate = GetFloat(KEY_RATE);
                m_UserData.IsRateDirty = false;
            }
            if(HasKey(KEY_STATS))
            {
                m_UserData.SetupStatsDataByString(GetString(KEY_STATS));
                m_UserData.IsStatsDataDirty = false;
            }
            // Slots whose key is absent keep the value left by the clear above.
            for(int i=0; i<m_UserData.MaxUnitMemberCount; ++i)
            {
                string key = KEY_UNITMEMBERCHARAID + i.ToString();
                if(HasKey(key))
                {
                    m_UserData.SetUnitMemberCharaId(i, GetInt(key));
                }
                m_UserData.IsUnitMemberCharaIdsDirty = false;
            }
            if(HasKey(KEY_PLAYUNITMEMBERINDEX))
            {
                m_UserData.PlayUnitMemberIndex = GetInt(KEY_PLAYUNITMEMBERINDEX);
                m_UserData.IsPlayUnitMemberIndexDirty = false;
            }
            if(HasKey(KEY_PLAYMAPID))
            {
                m_UserData.PlayMapId = GetInt(KEY_PLAYMAPID);
                m_UserData.IsPlayMapIdDirty = false;
            }
            if(HasKey(KEY_MAXWEAPONCNT))
            {
                m_UserData.MaxWeaponCount = GetInt(KEY_MAXWEAPONCNT);
                m_UserData.IsMaxWeaponCountDirty = false;
            }
            if(HasKey(KEY_MAXMATERIALCNT))
            {
                m_UserData.MaxMaterialCount = GetInt(KEY_MAXMATERIALCNT);
                m_UserData.IsMaxMaterialCountDirty = false;
            }
            if(HasKey(KEY_MAXBOOSTITEMCNT))
            {
                m_UserData.MaxBoostItemCount = GetInt(KEY_MAXBOOSTITEMCNT);
                m_UserData.IsMaxBoostItemCountDirty = false;
            }
            if(HasKey(KEY_MAXCLOTHCNT))
            {
                m_UserData.MaxClothCount = GetInt(KEY_MAXCLOTHCNT);
                m_UserData.IsMaxClothCountDirty = false;
            }
            if(HasKey(KEY_MAXBASEMAPCNT))
            {
                m_UserData.MaxBasemapCount = GetInt(KEY_MAXBASEMAPCNT);
                m_UserData.IsMaxBasemapCountDirty = false;
            }

            // Each table string is parsed back by the CUserData Setup method matching the Make
            // method SaveUserData used.
            if(HasKey(KEY_WEAPONTABLE))
            {
                string weaponDataTableString = GetString(KEY_WEAPONTABLE);
                m_UserData.SetupWeaponDataTableByString(weaponDataTableString);
                m_UserData.IsWeaponTableDirty = false;
            }

            if (HasKey(KEY_FIELDOBJTABLE))
            {
                var fieldObjectDataTableString = GetString(KEY_FIELDOBJTABLE);
                m_UserData.SetupFieldObjectDataTableByString(fieldObjectDataTableString);
                m_UserData.IsFieldObjectTableDirty = false;
            }

            if(HasKey(KEY_CLOTHESTABLE))
            {
                string clothesDataTableString = GetString(KEY_CLOTHESTABLE);
                m_UserData.SetupClothesDataTableByString(clothesDataTableString);
                m_UserData.IsClothesTableDirty = false;
            }

            if(HasKey(KEY_MATERIALTABLE))
            {
                string materialDataTableString = GetString(KEY_MATERIALTABLE);
                m_UserData.SetupMaterialDataTableByString(materialDataTableString);
                m_UserData.IsMaterialTableDirty = false;
            }
            if(HasKey(KEY_BOOSTITEMTABLE))
            {
                string boostItemDataTableString = GetString(KEY_BOOSTITEMTABLE);
                m_UserData.SetupBoostItemDataTableByString(boostItemDataTableString);
                m_UserData.IsBoostItemTableDirty = false;
            }
            if(HasKey(KEY_CHATMESSAGETABLE))
            {
                string chatMessageDataTableString = GetString(KEY_CHATMESSAGETABLE);
                m_UserData.SetupChatMessageDataTableByString(chatMessageDataTableString);
                m_UserData.IsChatMessageTableDirty = false;
            }
            if(HasKey(KEY_CHARATABLE))
            {
                string characterDataTableString = GetString(KEY_CHARATABLE);
                m_UserData.SetupCharacterDataTableByString(characterDataTableString);
                m_UserData.IsCharacterTableDirty = false;
            }
            if(HasKey(KEY_BASEMAPTABLE))
            {
                string basemapDataTableString = GetString(KEY_BASEMAPTABLE);
                m_UserData.SetupBaseMapDataTableByString(basemapDataTableString);
                m_UserData.IsBaseMapTableDirty = false;
            }
            if(HasKey(KEY_MAPTABLE))
            {
                string mapDataTableString = GetString(KEY_MAPTABLE);
                m_UserData.SetupMapDataTableByString(mapDataTableString);
                m_UserData.IsMapDataTableDirty = false;
            }
            if(HasKey(KEY_RECEIVEBOX))
            {
                string receiveBoxDataTableString = GetString(KEY_RECEIVEBOX);
                m_UserData.SetupReceiveBoxDataTableByString(receiveBoxDataTableString);
                m_UserData.IsReceiveBoxTableDirty = false;
            }
            if(HasKey(KEY_RECEIVEDDATAHISTORY))
            {
                string receivedDataHistoryListDataString = GetString(KEY_RECEIVEDDATAHISTORY);
                m_UserData.SetupReceivedDataHistoryListByString(receivedDataHistoryListDataString);
                m_UserData.IsReceivedDataHistoryListDirty = false;
            }
            if(HasKey(KEY_CLAN))
            {
                string clanDataString = GetString(KEY_CLAN);
                m_UserData.SetupClanDataByString(clanDataString);
                m_UserData.IsClanDataDirty = false;
            }
            if(HasKey(KEY_STORYTABLE))
            {
                string storyDataTableString = GetString(KEY_STORYTABLE);
                m_UserData.SetupStoryDataTableByString(storyDataTableString);
                m_UserData.IsStoryTableDirty = false;
            }
            if(HasKey(KEY_TUTORIAL))
            {
                string tutorialDataString = GetString(KEY_TUTORIAL);
                m_UserData.SetupTutorialDataByString(tutorialDataString);
                m_UserData.IsTutorialDataDirty = false;
            }
            if(HasKey(KEY_AGECHECK))
            {
                // Any nonzero stored value counts as registered.
                bool regist = (GetInt(KEY_AGECHECK)==0)?false:true;
                m_UserData.IsAgeRegistered = regist;
            }
            if(HasKey(KEY_NEW_KNOWN))
            {
                string knownDataString = GetString(KEY_NEW_KNOWN);
                m_UserData.SetupNewKnownDataByString(knownDataString);
                m_UserData.IsNewKnownDataDirty = false;
            }
            if(HasKey(KEY_ABUPDATETIME))
            {
                long updateTime = CStringExtension.ToLong(GetString(KEY_ABUPDATETIME), 0L);
                m_UserData.AssetBundleUpdateTime = CSystemManager.UnixTimeToDateTime(updateTime);
                m_UserData.IsAssetBundleUpdateTimeDirty = false;
            }

            // Reached only when the major matched; the hook then receives the stored major and
            // minor, but only when that minor is nonzero.
            if (verMajor==CURRENT_VER_MAJOR && verMinor!=0)
            {
                OnMinorVersionChanged(verMajor, verMinor);
            }
        }
    }

    private void OnMinorVersionChanged(int i_OldVerMajor, int i_OldVerMinor)
    {
    }

    /// <summary>
    /// Flushes pending PlayerPrefs writes to disk. The key setters in this class only stage values,
    /// so nothing is guaranteed on disk until this runs.
    /// </summary>
    public void Save()
    {
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Deletes every PlayerPrefs key, including the debug settings and room name, then rebuilds and
    /// saves the defaults, which also rewrites the version key.
    /// </summary>
    public void DeleteAllData()
    {
        PlayerPrefs.DeleteAll();
        ResetUserDataToDefault();
    }

    /// <summary>
    /// Same busy check as SaveUserDataAsync. It starts a request for the received-item history and
    /// returns true when the request was started.
    /// </summary>
    public bool GetUserDataReceivedDataHistoryAsync(Action<CUserData.EDBResult, List<IUserReceiveBoxData>, int> i_Callback)
    {
        if (m_UserDataProcessCoroutine != null)
        {
            m_eLastUserDataProcessResult = CUserData.EDBResult.FailedBusy;
            return (false);
        }

        m_eLastUserDataProcessResult = CUserData.EDBResult.None;
        
        m_UserDataProcessCoroutine = this.GetUserDataReceivedDataHistoryCoroutine(i_Callback);
        StartCoroutine(m_UserDataProcessCoroutine);
        return (true);
    }
    /// <summary>
    /// The coroutine only sends the request and exits at once. The reply callback does all the work
    /// and clears the slot, so IsUserDataProcessing stays true until the server answers.
    /// </summary>
    private IEnumerator GetUserDataReceivedDataHistoryCoroutine(Action<CUserData.EDBResult, List<IUserReceiveBoxData>, int> i_Callback)
    {
        var callbackfn = i_Callback;
        var pickupList = new List<IUserReceiveBoxData>();
        var totalCount = 0;
        var pb = new Pb.PBReceiveItemHistoryList();
        CMonoSingleton<CWebSocketManager>.Instance.Send(pb, this, ((i_Result, i_pbRespObj)=>
        {
            // A reply must pass three checks to be used: a successful transport result, the
            // expected response type, and a status other than FAILURE. Each failure logs and sets
            // FailedUnknown, skips the data and still reaches the callback below.
            bool bValidData = i_Result==EWebSockResult.Success?true:false;
            if (bValidData==false)
            {
                UDebug.LogError("Error : "+i_Result);
                m_eLastUserDataProcessResult = CUserData.EDBResult.FailedUnknown;
            }
            var resp = bValidData ? (i_pbRespObj as Pb.PBReceiveItemHistoryListResp) : null;
            if(bValidData && (resp==null))
            {
                bValidData = false;
                UDebug.LogError("i_pbRespObj as PBReceiveItemHistoryListResp");
                m_eLastUserDataProcessResult = CUserData.EDBResult.FailedUnknown;
            }
            if (bValidData && (resp.status == Pb.PBReceiveItemHistoryListResp.Status.FAILURE))
            {
                bValidData = false;
                UDebug.LogError("PBReceiveItemBoxListResp.Status.FAILURE");
                m_eLastUserDataProcessResult = CUserData.EDBResult.FailedUnknown;                
            }
            if (bValidData)
            {
                for(int i=0; i<resp.ReceiveHistoryItemList.Count; ++i)
                {
                    var receiveData = new CUserReceiveBoxData(resp.ReceiveHistoryItemList[i]);
                    // ReceiveDate is passed to the DateTime ticks constructor as UTC, which
                    // differs from the Unix-time strings used for the saved dates.
                    var receivedDate = new DateTime(resp.ReceiveHistoryItemList[i].ReceiveDate, DateTimeKind.Utc);
                    // Entries the user data rejects are logged and left out of pickupList. The
                    // callback therefore gets only the accepted entries, while totalCount is the
                    // server's total, not the list length.
                    if (m_UserData.AddReceivedDataHistory(receiveData, receivedDate)==false)
                    {
                        UDebug.LogWarning(string.Format("追加エラー, ID=={0}, title=={1}", receiveData.id, receiveData.Title));
                    }
                    else
                    {
                        pickupList.Add(receiveData);
                    }
                }
                totalCount = resp.TotalItemNum;
                m_eLastUserDataProcessResult = CUserData.EDBResult.Succeeded;
            }
            // Cleared in every outcome, before the callback, so a failed reply does not leave the
            // manager busy.
            m_UserDataProcessCoroutine = null;
            if (callbackfn != null)
            {
                callbackfn(m_eLastUserDataProcessResult, pickupList, totalCount);
            }
        }), EWebSockSelect.Request);
        yield break;
    }


    /// <summary>
    /// Same busy-slot pattern as the history request, this time for the receive box.
    /// </summary>
    public bool GetUserDataReceiveBoxDataAsync(Action<CUserData.EDBResult, List<IUserReceiveBoxData>, int> i_Callback)
    {
        if (m_UserDataProcessCoroutine != null)
        {
            m_eLastUserDataProcessResult = CUserData.EDBResult.FailedBusy;
            return (false);
        }

        m_eLastUserDataProcessResult = CUserData.EDBResult.None;        
        m_UserDataProcessCoroutine = this.GetUserDataReceiveBoxDataCoroutine(i_Callback);
        StartCoroutine(m_UserDataProcessCoroutine);
        return (true);
    }
    private IEnumerator GetUserDataReceiveBoxDataCoroutine(Action<CUserData.EDBResult, List<IUserReceiveBoxData>, int> i_Callback)
    {
        var callbackfn = i_Callback;
        var pickupList = new List<IUserReceiveBoxData>();
        var totalCount = 0;
        var pb = new Pb.PBReceiveItemBoxList();
        CMonoSingleton<CWebSocketManager>.Instance.Send(pb, this, ((i_Result, i_pbRespObj)=>
        {
            bool bValidData = i_Result==EWebSockResult.Success?true:false;
            if (bValidData==false)
            {
                UDebug.LogError("Error : "+i_Result);
                m_eLastUserDataProcessResult = CUserData.EDBResult.FailedUnknown;
            }
            var resp = bValidData ? (i_pbRespObj as Pb.PBReceiveItemBoxListResp) : null;
            if(bValidData && (resp==null))
            {
                bValidData = false;
                UDebug.LogError("i_pbRespObj as PBReceiveItemBoxListResp");
                m_eLastUserDataProcessResult = CUserData.EDBResult.FailedUnknown;
            }
            if (bValidData && (resp.status == Pb.PBReceiveItemBoxListResp.Status.FAILURE))
            {
                bValidData = false;
                UDebug.LogError("PBReceiveItemBoxListResp.Status.FAILURE");
                m_eLastUserDataProcessResult = CUserData.EDBResult.FailedUnknown;                
            }
            if (bValidData)
            {
                for(int i=0; i<resp.ReceiveItemList.Count; ++i)
                {
                    var receiveData = new CUserReceiveBoxData(resp.ReceiveItemList[i]);
                    // SetReceiveBoxData signals rejection by returning Guid.Empty; only entries it
                    // accepts go into pickupList.
                    if (m_UserData.SetReceiveBoxData(receiveData, true)==Guid.Empty)
                    {
                        UDebug.LogWarning(string.Format("追加エラー, ID=={0}, title=={1}", receiveData.id, receiveData.Title));
                    }
                    else
                    {
                        pickupList.Add(receiveData);
                    }
                }
                totalCount = resp.TotalItemNum;
                m_eLastUserDataProcessResult = CUserData.EDBResult.Succeeded;
            }
            m_UserDataProcessCoroutine = null;
            if (callbackfn != null)
            {
                callbackfn(m_eLastUserDataProcessResult, pickupList, totalCount);
            }
        }), EWebSockSelect.Request);
        yield break;
    }

    /// <summary>
    /// Claims the listed receive-box items. The callback gets the overall result and a list of
    /// per-item failures, each a pair of item id and failure code.
    /// </summary>
    public bool PickUpUserDataReceiveBoxDataAsync(List<Guid> i_IdList, Action<CUserData.EDBResult, List<KeyValuePair<Guid, CUserData.EDBResult>>> i_Callback)
    {
        if (m_UserDataProcessCoroutine != null)
        {
            m_eLastUserDataProcessResult = CUserData.EDBResult.FailedBusy;
            return (false);
        }

        m_eLastUserDataProcessResult = CUserData.EDBResult.None;        
        m_UserDataProcessCoroutine = this.PickUpUserDataReceiveBoxDataCoroutine(i_IdList, i_Callback);
        StartCoroutine(m_UserDataProcessCoroutine);
        return (true);
    }
    private IEnumerator PickUpUserDataReceiveBoxDataCoroutine(List<Guid> i_IdList, Action<CUserData.EDBResult, List<KeyValuePair<Guid, CUserData.EDBResult>>> i_Callback)
    {
        var errorList = new List<KeyValuePair<Guid, CUserData.EDBResult>>();

        // Server path by default (DbgUserDBAccess true); turning it off uses the local path in the
        // else branch, which claims items directly in the user data.
        if (DbgUserDBAccess)
        {
            // Set by the reply callback; the coroutine polls it once per frame so that the code
            // after the branch runs only once the reply has been handled.
            bool gotoNextFlag = false;

            var pb = new Pb.PBGetReceiveItem();
            // Item ids go to the server as longs through ToLong, and the ids in the reply come
            // back through ToGuid.
            pb.ItemIdList = new List<Int64>();
            foreach(var id in i_IdList)
            {
                pb.ItemIdList.Add(id.ToLong());
            }

            CMonoSingleton<CWebSocketManager>.Instance.Send(pb, this, ((i_Result, i_pbRespObj)=>
            {
                gotoNextFlag = true;

                // A common error adds one entry keyed Guid.Empty, and the callback returns without
                // saving.
                if (CUIBuyWindowController.IsCommonErrorCheck(i_Result))
                {
                    errorList.Add(new KeyValuePair<Guid, CUserData.EDBResult>(Guid.Empty, CUserData.EDBResult.FailedUnknown));
                    return;
                }

                bool bValidData = false;
                var resp = i_pbRespObj as Pb.PBGetReceiveItemResp;
                var message = string.Empty;
                // A null response records an error. An empty item list adds no error entry and
                // skips the save, so the final result stays Succeeded.
                if(resp==null)
                {
                    message = "resonce is Null";
                    errorList.Add(new KeyValuePair<Guid, CUserData.EDBResult>(Guid.Empty, CUserData.EDBResult.FailedUnknown));
                }
                else if(0 == resp.ReceiveItems.Count)
                {
                }
                else
                {
                    message = string.Empty;
                    foreach(var item in resp.ReceiveItems)
                    {
                        // The message collects one status line per item and is logged only when no
                        // item succeeded.
                        message += string.Format("{0} - ID,{1}", item.Status.ToString(), item.ItemId);
                        switch(item.Status)
                        {
                        case Pb.PBGetReceiveItemResp.Status.SUCCESS       :
                        {
                            bValidData = true;
                            // Only SUCCESS items are claimed locally; the other statuses only
                            // record an error with their specific code.
                            var result = m_UserData.PickUpReceiveBoxData(item.ItemId.ToGuid());
                        }   break;
                        case Pb.PBGetReceiveItemResp.Status.SAVE_ERROR    :
                        {
                            message += "...保存数超えエラー";
                            errorList.Add(new KeyValuePair<Guid, CUserData.EDBResult>(item.ItemId.ToGuid(), CUserData.EDBResult.FailedLimitOver));
                        }   break;
                        case Pb.PBGetReceiveItemResp.Status.FAILURE       :
                        {
                            errorList.Add(new KeyValuePair<Guid, CUserData.EDBResult>(item.ItemId.ToGuid(), CUserData.EDBResult.FailedUnknown));
                        }   break;
                        case Pb.PBGetReceiveItemResp.Status.EXPIRED_ERROR :
                        {
                            message += "...期限切れエラー";
                            errorList.Add(new KeyValuePair<Guid, CUserData.EDBResult>(item.ItemId.ToGuid(), CUserData.EDBResult.FailedExpiration));
                        }   break;
                        }
                        message += "\r\n";
                    }
                    // Saved once after every item has been processed, not once per item.
                    SaveUserData();
                }
                if(bValidData==false)
                {
                    UDebug.LogError("Error : " + message);
                }
            }), EWebSockSelect.Request);

            while(gotoNextFlag==false) yield return null;
        }
        else
        {
            // Local path: after half a second each id is claimed in the user data, one id per
            // frame. Failures are collected with their own codes, and the save runs only when the
            // list is not null.
            yield return new WaitForSeconds(0.5f);

            UDebug.Log("非同期趣味レーション通過");
            if (i_IdList != null)
            {
                foreach(var id in i_IdList)
                {
                    var eResult = m_UserData.PickUpReceiveBoxData(id);
                    if (CUserData.IsFailed(eResult))
                    {
                        errorList.Add(new KeyValuePair<Guid, CUserData.EDBResult>(id, eResult));
                    }
                    yield return null;
                }
                SaveUserData();
            }
            yield return null;
        }

        m_UserDataProcessCoroutine  = null;
        // The overall result is Succeeded only when no error was recorded. Any single failure
        // makes it FailedUnknown, while errorList keeps the specific code for each item.
        m_eLastUserDataProcessResult= errorList.Count==0 ? CUserData.EDBResult.Succeeded : CUserData.EDBResult.FailedUnknown;

        if (i_Callback != null)
        {
            i_Callback(m_eLastUserDataProcessResult, errorList);
        }
        yield break;
    }

    
    /// <summary>
    /// Refreshes profile fields from the server. It does not use the busy slot, so it can overlap
    /// the *Async jobs. On a null user data, a failed transport, a missing response or a FAILURE
    /// status it stops without saving and without calling i_Action.
    /// </summary>
    public IEnumerator SrvSyncC_PlayerInfo(UnityAction i_Action = null)
    {
        if (CObjectExtension.CheckNull<CUserData>(this.UserData)) yield break;

        var pb = new Pb.PBPlayerInfo(CMonoSingleton<CWebSocketManager>.Instance.PlayerID);
        Pb.PBPlayerInfoResp pbResp = null;

        var eResult = EWebSockResult.Connecting;
        CMonoSingleton<CWebSocketManager>.Instance.Send(pb, this, ((i_Result, i_pbRespObj) =>
        {
            eResult = i_Result;
            pbResp = i_pbRespObj as Pb.PBPlayerInfoResp;
        }), EWebSockSelect.Request);
        // eResult starts as Connecting and only the reply callback changes it; the loop checks it
        // again every RespWaitTime seconds.
        while(eResult==EWebSockResult.Connecting)
        {
            yield return new WaitForSeconds(CMonoSingleton<CWebSocketManager>.Instance.RespWaitTime);
        }
        if (eResult != EWebSockResult.Success ||
            CObjectExtension.CheckNull<Pb.PBPlayerInfoResp>(pbResp) ||
            pbResp.status == Pb.PBPlayerInfoResp.Status.FAILURE)
        {
            yield break;
        }


        // Server integers are stored into unsigned fields with unchecked casts, so a negative
        // server value would wrap to a large unsigned number.
        this.UserData.GMoney        = unchecked((uint)pbResp.Medal);
        this.UserData.RGiftMoney    = unchecked((uint)pbResp.GiftGold);
        this.UserData.RBuyMoney     = unchecked((uint)pbResp.BuyGold);
        this.UserData.Exp           = unchecked((ulong)pbResp.Exp);
        this.UserData.Rate          = pbResp.Rate;
        this.UserData.PlayerComment = (pbResp.Introduction == null) ? string.Empty : pbResp.Introduction;
        // FirstConnectDate is taken as DateTime ticks in UTC.
        this.UserData.PlayStartDate = new DateTime(pbResp.FirstConnectDate, DateTimeKind.Utc);
        
        this.UserData.PlayCharacterId = pbResp.LastCharacterId;
        this.UserData.SetPlayerRank(pbResp.PlayerRank);
        
        // 所持上限
        this.UserData.MaxWeaponCount        = pbResp.MaxWeapon;
        this.UserData.MaxClothCount         = pbResp.MaxCostume;
        this.UserData.MaxMaterialCount      = pbResp.MaxMaterial;
        this.UserData.MaxChipCount          = pbResp.MaxChip;
        this.UserData.MaxBoostItemCount     = pbResp.MaxBoost;

        //　ガチャ回数リセット
        this.UserData.MaxGachaTicketCount = pbResp.MaxGachaTicket;

        // ストーリー
        if( pbResp.StoryBattle.StoryList.Count > 0 )
        {
            // Only stories of type Main count, kept in server order; the last one supplies the
            // page and index. For a list [side, main A, main B], main B is used. With no Main
            // entry, or an empty list, page and index become 0.
            List<CStoryDef> inDefList = new List<CStoryDef>();

            for (int i = 0; i < pbResp.StoryBattle.StoryList.Count; ++i)
            {
                int storyID = pbResp.StoryBattle.StoryList[i];

                CStoryDef storyDef = CMonoSingleton<CResourceManager>.Instance.DB.GetDef<CStoryDef>(storyID);
                if (storyDef.StoryType == EStoryType.Main )
                {
                    inDefList.Add(storyDef);
                }
            }

            if (inDefList.Count > 0)
            {
                CStoryDef lastStoryDef = inDefList[inDefList.Count - 1];

                UserData.StoryPage = lastStoryDef.PageNo;
                UserData.StoryIndex = lastStoryDef.PageIndex;
            }
            else
            {
                UserData.StoryPage = 0;
                UserData.StoryIndex = 0;
            }
        }
        else
        {
            UserData.StoryPage  = 0;
            UserData.StoryIndex = 0;
        }


        // The tutorial data is replaced only when the server step differs. A copy is marked
        // finished up to that step and then stored, so the current object is never edited in
        // place.
        var pbTuto = (ETutorialStep)pbResp.TutorialStatus;
        // チュートリアル
        if (UserData.GetTutorialData().CurrentStep != pbTuto)
        {
            CUserTutorialData tutoData = new CUserTutorialData(UserData.GetTutorialData());
            tutoData.SetFinish((ETutorialStep)pbResp.TutorialStatus, false);
            UserData.SetTutorialData(tutoData);
        }

        
        // One save at the end persists every field changed above.
        this.SaveUserData();

        if (CObjectExtension.IsValid<UnityAction>(i_Action)) i_Action();
    }

    public IEnumerator SrvSyncC_Tutorial(UnityAction i_Action = null)
    {
        if (CObjectExtension.CheckNull<CUserData>(this.UserData)) yield break;

        var pbSend = new Pb.PBUpdateTutorial();
        // Always reports step First (not complete) and adopts the step the server sends back. i_Action runs
        // whether or not the sync succeeded.
        pbSend.TutorialStatus = (int)ETutorialStep.First;

        Pb.PBUpdateTutorialResp pbResp = null;
        var eResult = EWebSockResult.Connecting;
        CMonoSingleton<CWebSocketManager>.Instance.Send(pbSend, this, ((i_Result, i_pbRespObj) =>
        {
            eResult = i_Result;
            pbResp = i_pbRespObj as Pb.PBUpdateTutorialResp;
        }), EWebSockSelect.Request);
        while (eResult == EWebSockResult.Connecting)
        {
            // Polls every 0.1 s rather than RespWaitTime. The local tutorial data is saved only
            // when the returned step differs from the local one.
            yield return new WaitForSeconds(0.1f);
        }
        if (eResult == EWebSockResult.Success &&
            CObjectExtension.CheckValid<Pb.PBUpdateTutorialResp>(pbResp) &&
            pbResp.status == Pb.PBUpdateTutorialResp.Status.SUCCESS)
        {
            var userData = CMonoSingleton<CSaveDataManager>.Instance.UserData;

            ETutorialStep chkEtuto = (ETutorialStep)pbResp.CurrentStatus;
            if (userData.GetTutorialData().CurrentStep != chkEtuto)
            {
                var tutoData = new CUserTutorialData(userData.GetTutorialData());
                tutoData.SetFinish(chkEtuto, false);
                userData.SetTutorialData(tutoData);

                CMonoSingleton<CSaveDataManager>.Instance.SaveUserData();
            }
        }

        if (CObjectExtension.IsValid<UnityAction>(i_Action)) i_Action();
    }

    /// <summary>
    /// Fetches the items of the requested reward types. A missing reply, a failed transport or an
    /// empty item list ends the coroutine before anything is cleared, so even ForceSync then leaves
    /// local data as it was and i_Action is not called.
    /// </summary>
    public IEnumerator SrvSyncC_UserItem(ESrvSyncOp i_Op, List<int> i_ItemTypeList, UnityAction i_Action = null)
    {
        if (CObjectExtension.CheckNull<CUserData>(this.UserData)) yield break;

        var pb = new Pb.PBPlayerItem(i_ItemTypeList);
        Pb.PBPlayerItemResp pbResp = null;

        var bResult = false;
        CMonoSingleton<CWebSocketManager>.Instance.Send(pb, this, ((i_Result, i_pbRespObj) =>
        {
            // Set on any reply so the wait loop ends; pbResp is filled only on Success.
            bResult = true;
            if (i_Result != EWebSockResult.Success)
                return;
            pbResp = i_pbRespObj as Pb.PBPlayerItemResp;
        }), EWebSockSelect.Request);
        while (bResult == false)
        {
            yield return new WaitForSeconds(CMonoSingleton<CWebSocketManager>.Instance.RespWaitTime);
        }

        if (CObjectExtension.CheckNull<Pb.PBPlayerItemResp>(pbResp) ||
            CCollectionxtension.IsNullOrEmpty<Pb.PBPlayerItemResp.Item>(pbResp.Items)) yield break;

        // ForceSync first clears each requested category, so the server list replaces it; Update
        // only adds or overwrites entries. Types not listed in the switch are left alone.
        if (i_Op == ESrvSyncOp.ForceSync)
        {
            foreach(var itemType in i_ItemTypeList)
            {
                var eRewardItemType = (ERewardItemType)itemType;
                switch (eRewardItemType)
                {
                case ERewardItemType.RADIO      : this.UserData.RemoveAllChatMessageData(); break;
                case ERewardItemType.COSTUME    : this.UserData.RemoveAllClothesData(); break;
                case ERewardItemType.MAP        : this.UserData.RemoveAllBaseMapData(); break;
                case ERewardItemType.BOOST      : this.UserData.RemoveAllBoostItemData(); break;
                case ERewardItemType.MATERIAL   : this.UserData.RemoveAllMaterialData(); break;
                case ERewardItemType.CHIP       : this.UserData.RemoveAllChipData(); break;
                }
            }
        }

        // Each item is routed by its type into the matching table. Nothing is saved here, so the
        // changes persist only when a later SaveUserData runs.
        foreach(var item in pbResp.Items)
        {
            var eRewardItemType = (ERewardItemType)item.ItemType;
            switch (eRewardItemType)
            {
            case ERewardItemType.RADIO      : this.UserData.SetChatMessageData(new CUserChatMessageData(item)); break;
            case ERewardItemType.COSTUME    : this.UserData.SetClothesData(new CUserClothesData(item)); break;
            case ERewardItemType.MAP        : this.UserData.SetBaseMapData(new CUserBaseMapData(item)); break;
            case ERewardItemType.BOOST      : this.UserData.SetBoostItemData(new CUserBoostItemData(item)); break;
            case ERewardItemType.MATERIAL   : this.UserData.SetMaterialData(new CUserMaterialData(item)); break;
            case ERewardItemType.CHIP       : this.UserData.SetChipData(new CUserChipData(item)); break;
            }
        }

        if (CObjectExtension.IsValid<UnityAction>(i_Action)) i_Action();
    }

        /// <summary>
        /// Same request/wait/guard pattern as SrvSyncC_UserItem for gacha tickets. ForceSync clears
        /// all tickets before adding, and an empty reply leaves the tickets as they were.
        /// </summary>
        public IEnumerator SrvSyncC_GachaTicket(ESrvSyncOp i_Op, UnityAction i_Action = null)
    {
        if (CObjectExtension.CheckNull<CUserData>(this.UserData)) yield break;

        var pb = new Pb.PBGachaTickets();
        Pb.PBGachaTicketsResp pbResp = null;

        var bResult = false;
        CMonoSingleton<CWebSocketManager>.Instance.Send(pb, this, ((i_Result, i_pbRespObj) =>
        {
            bResult = true;
            if (i_Result != EWebSockResult.Success) return;
            pbResp = i_pbRespObj as Pb.PBGachaTicketsResp;
        }), EWebSockSelect.Request);
        while (bResult == false)
        {
            yield return new WaitForSeconds(CMonoSingleton<CWebSocketManager>.Instance.RespWaitTime);
        }
        if (CObjectExtension.CheckNull<Pb.PBGachaTicketsResp>(pbResp) ||
             CCollectionxtension.IsNullOrEmpty<Pb.PBGachaTicketsResp.GachaTicket>(pbResp.GachaTickets)) yield break;

        if (i_Op == ESrvSyncOp.ForceSync)
        {
            this.UserData.RemoveAllGachaTicketData();
        }

        foreach (var ticket in pbResp.GachaTickets)
        {
            this.UserData.SetGachaTicketData(new CUserGachaTicketData(ticket));
        }

        if (CObjectExtension.IsValid<UnityAction>(i_Action)) i_Action();
    }


    /// <summary>
    /// Clears the pending-change flag, then replaces every local weapon with the server list (a
    /// null id list means all weapons).
    /// </summary>
    public IEnumerator SrvSyncC_UserWeaponForceSync(UnityAction i_Action = null)
    {
        UserData.WeaponChangeNotSync = false;
        yield return this.SrvSyncC_UserWeapon_Internal(ESrvSyncOp.ForceSync, null, i_Action, null);
    }

    /// <summary>
    /// Like the force sync but as an update, so local weapons missing from the reply are kept, and
    /// callers can pass a failure action.
    /// </summary>
    public IEnumerator SrvSyncC_UserWeaponUpdateAll(UnityAction i_Action = null, 
                                                    UnityAction i_FailAction = null)
    {
        UserData.WeaponChangeNotSync = false;
        yield return this.SrvSyncC_UserWeapon_Internal(ESrvSyncOp.Update, null, i_Action, i_FailAction);
    }
    /// <summary>
    /// Runs the update sync only when local weapon changes are pending. Otherwise it calls the
    /// callback at once without contacting the server.
    /// </summary>
    public void CheckWeaponSyncAction(UnityAction callback, UnityAction failAction)
    {
        if (UserData != null && UserData.WeaponChangeNotSync)
        {
            StartCoroutine(CMonoSingleton<CSaveDataManager>.Instance.SrvSyncC_UserWeaponUpdateAll(callback, failAction));
        }
        else
        {
            if(CObjectExtension.IsValid<UnityAction>(callback)) callback();
        }
    }

    /// <summary>
    /// Requests only the given weapon ids and merges them in; no failure action is passed.
    /// </summary>
    public IEnumerator SrvSyncC_UserWeaponUpdate(List<long> i_BlgID, UnityAction i_Action = null)
    {
       yield return this.SrvSyncC_UserWeapon_Internal(ESrvSyncOp.Update, i_BlgID, i_Action, null);
    }

    /// <summary>
    /// Shared weapon sync. A null user data calls i_FailAction and stops. An Error or Timeout reply
    /// calls i_FailAction from the callback and leaves pbResp null, and the wait loop ends on any
    /// reply.
    /// </summary>
    private IEnumerator SrvSyncC_UserWeapon_Internal(ESrvSyncOp i_Op, List<long> i_BlgID,
                                                     UnityAction i_Action = null, 
                                                     UnityAction i_FailAction = null)
    {
        if (CObjectExtension.CheckNull<CUserData>(this.UserData))
        {
            if (CObjectExtension.IsValid<UnityAction>(i_FailAction)) i_FailAction();
            yield break;
        }

        var pb = new Pb.PBPlayerWeapon(i_BlgID);
        Pb.PBPlayerWeaponResp pbResp = null;

        var bResult = false;
        CMonoSingleton<CWebSocketManager>.Instance.Send(pb, this, ((i_Result, i_pbRespObj) =>
        {
            bResult = true;
            if (i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout )
            {
                if (CObjectExtension.IsValid<UnityAction>(i_FailAction)) i_FailAction();
                return;
            }
            pbResp = i_pbRespObj as Pb.PBPlayerWeaponResp;
        }), EWebSockSelect.Request);
        while (bResult == false)
        {
            yield return new WaitForSeconds(CMonoSingleton<CWebSocketManager>.Instance.RespWaitTime);
        }
        
        // A valid response is applied: with ForceSync the local weapons are cleared first, then
        // each server weapon is stored and everything is saved before i_Action runs. Without a
        // valid response, i_FailAction runs.
        if ( CObjectExtension.CheckValid<Pb.PBPlayerWeaponResp>(pbResp) )
        {
            if ( i_Op == ESrvSyncOp.ForceSync ) this.UserData.RemoveAllWeaponData();

            foreach (var weapon in pbResp.Weapons)
            {
                this.UserData.SetWeaponData(new CUserWeaponData(weapon), true);
            }
            this.SaveUserData();            

            if (CObjectExtension.IsValid<UnityAction>(i_Action)) i_Action();
        }
        else
        {
            if (CObjectExtension.IsValid<UnityAction>(i_FailAction)) i_FailAction();
        }
    }

    /// <summary>
    /// Fetches character info with an empty id list. Before each character is stored, the weapons,
    /// clothes and radio chats it references are made to exist locally; ForceSync clears the
    /// character table first.
    /// </summary>
    public IEnumerator SrvSyncC_CharacterInfo(ESrvSyncOp i_Op, UnityAction i_Action = null)
    {
        if (CObjectExtension.CheckNull<CUserData>(this.UserData)) yield break;

        var pbSend = new Pb.PBCharacterInfo();
        pbSend.CharacterIds = new List<Int32>();
        Pb.PBCharacterInfoResp pbResp = null;

        EWebSockResult eResult = EWebSockResult.Connecting;
        CMonoSingleton<CWebSocketManager>.Instance.Send(pbSend, this, ((i_Result, i_pbRespObj) =>
        {
            eResult = i_Result;
            pbResp = i_pbRespObj as Pb.PBCharacterInfoResp;
        }), EWebSockSelect.Request);
        while(eResult==EWebSockResult.Connecting)
        {
            yield return new WaitForSeconds(CMonoSingleton<CWebSocketManager>.Instance.RespWaitTime);
        }
        if (eResult != EWebSockResult.Success ||
            CObjectExtension.CheckNull<Pb.PBCharacterInfoResp>(pbResp) ||
            CCollectionxtension.IsNullOrEmpty<Pb.PBCharacterInfoResp.Character>(pbResp.CharacterInfo))
        {
            yield break;
        }

        if (i_Op == ESrvSyncOp.ForceSync)
        {
            this.UserData.RemoveAllCharacterData();
        }

        foreach (var chara in pbResp.CharacterInfo)
        {
            var wWeaponBlgIDs = new List<long>() { 
                chara.WeaponSlot1Id, 
                chara.WeaponSlot2Id,
                chara.WeaponSlot3Id,
                chara.WeaponSlot4Id
            };
            // Weapons the character uses but the user data lacks are fetched from the server here,
            // one request per character, and the next character waits for it.
            yield return CheckAndAddWeapon(wWeaponBlgIDs);
            
            var clothIDs = new List<int>() { 
                chara.HeadCostumeId, 
                chara.FaceCostumeId,
                chara.UpperCostumeId, 
                chara.LowerCostumeId
            };
            // Clothes and radio chats are added locally without a server request, and each helper
            // saves on its own.
            CheckAndAddClothes(clothIDs);

            var radioChatIDs = new List<int>() { 
                chara.Radio1Id, 
                chara.Radio2Id,
                chara.Radio3Id,
            };
            CheckAndAddRadioChat(radioChatIDs);

            var charaData = new CUserCharacterData(chara);
            this.UserData.SetCharacterData(charaData);
        }

        this.SaveUserData();

        if (CObjectExtension.IsValid<UnityAction>(i_Action)) i_Action();

    }

    /// <summary>
    /// Last clan response that passed the checks; a failed sync leaves the previous value in place.
    /// </summary>
    public Pb.PBMyClanResp pbMyClanResp{ get; private set; }
    public IEnumerator SrvSyncC_Clan(UnityAction i_Action = null)
    {
        if (CObjectExtension.CheckNull<CUserData>(this.UserData)) yield break;
        
        var pbSend = new Pb.PBMyClan();
        Pb.PBMyClanResp pbResp = null;

        EWebSockResult eResult = EWebSockResult.Connecting;
        CMonoSingleton<CWebSocketManager>.Instance.Send(pbSend, this, ((i_Result, i_pbRespObj) =>
        {
            eResult = i_Result;
            pbResp = i_pbRespObj as Pb.PBMyClanResp;
        }), EWebSockSelect.Request);
        while(eResult==EWebSockResult.Connecting)
        {
            yield return new WaitForSeconds(CMonoSingleton<CWebSocketManager>.Instance.RespWaitTime);
        }
        if (eResult != EWebSockResult.Success ||
            CObjectExtension.CheckNull<Pb.PBMyClanResp>(pbResp) ||
            pbResp.status == Pb.PBMyClanResp.Status.FAILURE)
        {
            yield break;
        }
        // Kept as the raw response and also converted into the user data's clan data before
        // saving.
        pbMyClanResp = pbResp;
        var data = new CUserClanData(pbResp);
        this.UserData.SetClanData(data);

        this.SaveUserData();        
        
        if (CObjectExtension.IsValid<UnityAction>(i_Action)) i_Action();
    }

    /// <summary>
    /// Ids of 0 or less are skipped. The unknown ones are gathered into one update request: for
    /// slots [5, 0, 7, -1] with 7 not owned, only [7] is requested, and with nothing missing no
    /// request is sent.
    /// </summary>
    IEnumerator CheckAndAddWeapon(List<long> i_CheckWeaponBlgID)
    {
        if (CObjectExtension.CheckNull<CUserData>(this.UserData)) yield break;
        if (CCollectionxtension.IsNullOrEmpty<long>(i_CheckWeaponBlgID)) yield break;
        
        var addWeaponBlgIDs = new List<long>();
        foreach (var wBlgId in i_CheckWeaponBlgID)
        {
            if (0 >= wBlgId) continue;
            
            var wData = this.UserData.GetWeaponData(wBlgId);
            
            if (CObjectExtension.IsNull<IUserWeaponData>(wData))
            {
                addWeaponBlgIDs.Add(wBlgId);
            }
        }
        if (CCollectionxtension.HasContents<long>(addWeaponBlgIDs))
        {
            yield return SrvSyncC_UserWeaponUpdate(addWeaponBlgIDs);
        }
    }
    /// <summary>
    /// Every listed id not found locally is added with count 1; the method then saves, whether or
    /// not anything was added.
    /// </summary>
    void CheckAndAddClothes(List<int> i_CheckClothIDList)
    {
        if (CObjectExtension.CheckNull<CUserData>(this.UserData)) return;
        if (CCollectionxtension.IsNullOrEmpty<int>(i_CheckClothIDList)) return;

        foreach ( var clothID in i_CheckClothIDList ) 
        {
            var cData = this.UserData.GetClothesData( clothID );
            
            if ( CObjectExtension.IsNull<IUserClothesData>(cData) )
            {
                var addClothes = new CUserClothesData();
                addClothes.clothesId = clothID;
                addClothes.count = 1;
                
                this.UserData.SetClothesData(addClothes);
            }
        }
        this.SaveUserData();
    }
    /// <summary>
    /// Same pattern as the clothes check, for chat messages, which carry only their id.
    /// </summary>
    void CheckAndAddRadioChat(List<int> i_CheckRadioChatIDList)
    {
        if (CObjectExtension.CheckNull<CUserData>(this.UserData)) return;
        if (CCollectionxtension.IsNullOrEmpty<int>(i_CheckRadioChatIDList)) return;
        
        foreach (var radioChatID in i_CheckRadioChatIDList)
        {
            var rData = this.UserData.GetChatMessageData(radioChatID);
            
            if ( CObjectExtension.IsNull<IUserChatMessageData>(rData) )
            {
                var addChat = new CUserChatMessageData();
                    addChat.chatMessageId = radioChatID;
                
                this.UserData.SetChatMessageData(addChat);
            }
        }
        this.SaveUserData();
        
    }

    /// <summary>
    /// Updates only the weapon, costume and base map limits from the server reply and saves. A
    /// failed transport or a missing response stops without calling i_Action.
    /// </summary>
    public IEnumerator SrvSyncC_ItemLimit(UnityAction i_Action = null)
    {
        if (CObjectExtension.CheckNull<CUserData>(this.UserData)) yield break;

        var pbSend = new Pb.PBPlayerItemLimit();
        Pb.PBPlayerItemLimitResp pbResp = null;

        EWebSockResult eResult = EWebSockResult.Connecting;
        CMonoSingleton<CWebSocketManager>.Instance.Send(pbSend, this, ((i_Result, i_pbRespObj) =>
        {
            eResult = i_Result;
            pbResp = i_pbRespObj as Pb.PBPlayerItemLimitResp;
        }), EWebSockSelect.Request);
        while(eResult==EWebSockResult.Connecting)
        {
            yield return new WaitForSeconds(CMonoSingleton<CWebSocketManager>.Instance.RespWaitTime);
        }
        if (eResult != EWebSockResult.Success ||
            CObjectExtension.CheckNull<Pb.PBPlayerItemLimitResp>(pbResp))
        {
            yield break;
        }

        this.UserData.MaxWeaponCount        = pbResp.WeaponNum;
        this.UserData.MaxClothCount         = pbResp.CostumeNum;
        this.UserData.MaxBasemapCount       = pbResp.MapNum;
        
        this.SaveUserData();

        if (CObjectExtension.IsValid<UnityAction>(i_Action)) i_Action();
    }

    /// <summary>
    /// Starts the full sync without waiting for it and without a completion callback.
    /// </summary>
    public void ServerSyncItem()
    {
        StartCoroutine(SrvSyncC_All());
    }

    /// <summary>
    /// Runs the syncs strictly in order, each waiting for the previous one. Characters come last,
    /// after the weapon force sync, so CheckAndAddWeapon only requests weapons still missing after
    /// that. Chips are not in the forced item list. A failed step does not stop the later ones.
    /// </summary>
    public IEnumerator SrvSyncC_All(UnityAction i_Action = null)
    {
        UDebug.Log("<color=red>!!==============Don't Use SrvSyncC_All=========================!!</color>");
        UDebug.Log("Syncing *ALL* User Data !!");


        yield return StartCoroutine(SrvSyncC_PlayerInfo());
        yield return StartCoroutine(SrvSyncC_GachaTicket(ESrvSyncOp.ForceSync));

        yield return StartCoroutine(SrvSyncC_ItemLimit());
        var forceSyncItems = new List<int>()
        {
            (int)ERewardItemType.RADIO, 
            (int)ERewardItemType.COSTUME, 
            (int)ERewardItemType.MAP, 
            (int)ERewardItemType.MATERIAL, 
            (int)ERewardItemType.BOOST
        };
        yield return StartCoroutine(SrvSyncC_UserItem(ESrvSyncOp.ForceSync, forceSyncItems));
        yield return StartCoroutine(SrvSyncC_UserWeaponForceSync());
        yield return StartCoroutine(SrvSyncC_CharacterInfo(ESrvSyncOp.Update));

        if (CObjectExtension.IsValid<UnityAction>(i_Action)) i_Action();
    }
    /// <summary>
    /// Uses Update, so existing materials are merged, not cleared first.
    /// </summary>
    public IEnumerator SrvSync_Materiall(UnityAction i_Action = null)
    {
        var forceSyncItems = new List<int>()
        {
            (int)ERewardItemType.MATERIAL
        };
        yield return StartCoroutine(SrvSyncC_UserItem(ESrvSyncOp.Update, forceSyncItems));
    }

    /// <summary>
    /// Thin PlayerPrefs wrappers. For a missing key PlayerPrefs returns 0, 0.0 or an empty string,
    /// which is why the loaders check HasKey before reading.
    /// </summary>
    private bool HasKey(string i_Key)
    {
        return PlayerPrefs.HasKey(i_Key);
    }
    private int GetInt(string i_Key)
    {
        return PlayerPrefs.GetInt(i_Key);
    }
    private void SetInt(string i_Key, int i_Value)
    {
        PlayerPrefs.SetInt(i_Key, i_Value);
    }
    private float GetFloat(string i_Key)
    {
        return PlayerPrefs.GetFloat(i_Key);
    }
    private void SetFloat(string i_Key, float i_Value)
    {
        PlayerPrefs.SetFloat(i_Key, i_Value);
    }
    private string GetString(string i_Key)
    {
        return PlayerPrefs.GetString(i_Key);
    }
    private void SetString(string i_Key, string i_Value)
    {
        PlayerPrefs.SetString(i_Key, i_Value);
    }
    private void DeleteKey(string i_Key)
    {
        PlayerPrefs.DeleteKey(i_Key);
    }


    /// <summary>
    /// Removes every character and saves at once.
    /// </summary>
    public static void DebugCommand_DeleteAllChara(System.Collections.Generic.List<string> i_Args)
    {
        CMonoSingleton<CSaveDataManager>.Instance.UserData.RemoveAllCharacterData();
        CMonoSingleton<CSaveDataManager>.Instance.SaveUserData();
        CMonoSingleton<CDebugManager>.Instance.DrawText("DeleteAllChara ... character(s) added.", 1f);
    }
    /// <summary>
    /// Enumeration stops at the first definition whose id reaches 17. Characters not yet owned are
    /// added with exp 0 and their definition's preset clothes, and the save runs only when at least
    /// one was added.
    /// </summary>
    public static void DebugCommand_GiveAllChara(System.Collections.Generic.List<string> i_Args)
    {
        var save = CMonoSingleton<CSaveDataManager>.Instance;
        var userData = save.UserData;

        var addCount = 0;
        CMonoSingleton<CResourceManager>.Instance.DB.ForEachCharacterDef( delegate(ICharacterDef def)
        {
            if (def.Id >= 17) return false;
            if (userData.GetCharacterData(def.Id)==null)
            {
                var characterData = new CUserCharacterData();
                characterData.characterId   = def.Id;
                characterData.exp           = 0;
                
                characterData.clothesIdHead = characterData.Def.PresetClothesIdAccessoryHead;
                characterData.clothesIdFace = characterData.Def.PresetClothesIdAccessoryFace;
                characterData.clothesIdTops = characterData.Def.PresetClothesIdTops;
                characterData.clothesIdBottoms = characterData.Def.PresetClothesIdBottoms;

                userData.SetCharacterData(characterData);

                addCount++;
            }
            return (true);
        });
        if (0<addCount)
        {
            save.SaveUserData();
        }
        CMonoSingleton<CDebugManager>.Instance.DrawText(addCount.ToString()+" character(s) added.", 1f);
    }
    /// <summary>
    /// Each run adds one of every clothes definition: new ones start at count 1, and owned ones are
    /// copied with their count raised by 1. The result is always saved.
    /// </summary>
    public static void DebugCommand_GiveAllClothes(System.Collections.Generic.List<string> i_Args)
    {
        var save = CMonoSingleton<CSaveDataManager>.Instance;
        var userData = save.UserData;

        CMonoSingleton<CResourceManager>.Instance.DB.ForEachClothesDef( delegate(IClothesDef def)
        {
            var userClothesData = userData.GetClothesData(def.Id);
            CUserClothesData destClothesData = null;
            if (userClothesData==null)
            {
                destClothesData = new CUserClothesData();
                destClothesData.clothesId   = def.Id;
                destClothesData.count       = 1;
            }
            else
            {
                destClothesData = new CUserClothesData(userClothesData);
                ++destClothesData.count;
            }
            userData.SetClothesData(destClothesData);
            return (true);
        });

        save.SaveUserData();
        CMonoSingleton<CDebugManager>.Instance.DrawText("Clothes added.", 1f);
    }
    /// <summary>
    /// Asks the server to grant weapons (only the Weapon flag set), then force-syncs weapons when
    /// the reply arrives, whatever its result.
    /// </summary>
    public static void DebugCommand_GiveAllWeapon(System.Collections.Generic.List<string> i_Args)
    {
		var sendMsg = new Pb.PBDebug();
		sendMsg.Gold 		= 0;
		sendMsg.Medal		= 0;
		sendMsg.Material	= false;
		sendMsg.Story		= false;
		sendMsg.Weapon		= true;
		sendMsg.Clothes		= false;
		
		CMonoSingleton<CWebSocketManager>.Instance.Send(sendMsg, CMonoSingleton<CSaveDataManager>.Instance, delegate(EWebSockResult i_Result, object i_pbRespObj) 
		{
			CMonoSingleton<CSaveDataManager>.Instance.StartCoroutine(
				CMonoSingleton<CSaveDataManager>.Instance.SrvSyncC_UserWeaponForceSync());
		}, EWebSockSelect.Request);
    }
    /// <summary>
    /// A sharable definition is skipped when an owned instance already exists. Every other
    /// placeable definition gets a new unplaced entry at level 0 with no fatigue on each run.
    /// </summary>
    public static void DebugCommand_GiveAllFieldObj(System.Collections.Generic.List<string> i_Args)
    {
        var save = CMonoSingleton<CSaveDataManager>.Instance;
        var userData = save.UserData;
        
        CMonoSingleton<CResourceManager>.Instance.DB.ForEachPlacableFieldObjectDef( delegate(IFieldObjectDef def)
        {
            if( def.IsSharable && userData.FindPlacableFieldObject(def.Id) != 0L )
            {
            	return true;
            }
        	var fieldObjData = new CUserFieldObjectData();
    	  	fieldObjData.fieldObjectId = def.Id;
    	  	fieldObjData.fatigue		= 0f;
    	  	fieldObjData.level			= 0;
    	  	fieldObjData.onMap			= false;
        	userData.SetFieldObjectData(fieldObjData);
            return (true);
        });

		save.SaveUserData();
        CMonoSingleton<CDebugManager>.Instance.DrawText("FieldObjs added.", 1f);
    }

    /// <summary>
    /// Same scheme as the clothes command: new items start at count 1 and owned ones gain 1.
    /// </summary>
    public static void DebugCommand_GiveAllBoostItem(System.Collections.Generic.List<string> i_Args)
    {
        var save = CMonoSingleton<CSaveDataManager>.Instance;
        var userData = save.UserData;

        CMonoSingleton<CResourceManager>.Instance.DB.ForEachBoostItemDef( delegate(IBoostItemDef def)
        {
            var userBoostItemData = userData.GetBoostItemData(def.Id);
            CUserBoostItemData destBoostItemData = null;
            if (userBoostItemData==null)
            {
                destBoostItemData = new CUserBoostItemData();
                destBoostItemData.boostItemId   = def.Id;
                destBoostItemData.count         = 1;
            }
            else
            {
                destBoostItemData = new CUserBoostItemData(userBoostItemData);
                ++destBoostItemData.count;
            }
            userData.SetBoostItemData(destBoostItemData);
            return (true);
        });

        save.SaveUserData();
        CMonoSingleton<CDebugManager>.Instance.DrawText("BoostItem added.", 1f);
    }
    /// <summary>
    /// Adds only base maps not yet owned. The save and the on-screen message happen only when
    /// something was added.
    /// </summary>
    public static void DebugCommand_GiveAllBasemap(System.Collections.Generic.List<string> i_Args)
    {
        var save = CMonoSingleton<CSaveDataManager>.Instance;
        var userData = save.UserData;
        
        var bAdded = false;
        CMonoSingleton<CResourceManager>.Instance.DB.ForEachBaseMapDef( delegate(IBaseMapDef def)
        {
            var userBaseMapData = userData.GetBaseMapData(def.Id);
            if (userBaseMapData==null)
            {
                var baseMapData = new CUserBaseMapData();
                baseMapData.baseMapId = def.Id;
                baseMapData.count = 1;
                userData.SetBaseMapData(baseMapData);
                bAdded = true;
            }
            return (true);
        });

        if (bAdded)
        {
            save.SaveUserData();
            CMonoSingleton<CDebugManager>.Instance.DrawText("Basemap added.", 1f);
        }
    }
    /// <summary>
    /// Adds each chat message not yet owned and saves only when the count of added messages is
    /// above zero.
    /// </summary>
    public static void DebugCommand_GiveAllChatMessage(System.Collections.Generic.List<string> i_Args)
    {
        var save = CMonoSingleton<CSaveDataManager>.Instance;
        var userData = save.UserData;
        
        var addCount = 0;
        CMonoSingleton<CResourceManager>.Instance.DB.ForEachChatMessageDef( delegate(IChatMessageDef def)
        {
            var userChatMessageData = userData.GetChatMessageData(def.Id);
            if (userChatMessageData==null)
            {
                var chatMessageData = new CUserChatMessageData();
                chatMessageData.chatMessageId = def.Id;
                userData.SetChatMessageData(chatMessageData);
                addCount++;
            }
            return (true);
        });
        if (0<addCount)
        {
            save.SaveUserData();
        }
        CMonoSingleton<CDebugManager>.Instance.DrawText(addCount.ToString()+" ChatMessage(s) added.", 1f);
    }
    
    /// <summary>
    /// Same scheme for gacha tickets: missing ones are added with count 1.
    /// </summary>
    public static void DebugCommand_GiveAllGachaTicket(System.Collections.Generic.List<string> i_Args)
    {
        var save = CMonoSingleton<CSaveDataManager>.Instance;
        var userData = save.UserData;
        
        var addCount = 0;
        CMonoSingleton<CResourceManager>.Instance.DB.ForEachGachaTicketDef( delegate(IGachaTicketDef def)
        {
            var userGachaTicketData = userData.GetGachaTicketData(def.Id);
            if (userGachaTicketData == null)
            {
                var ticketData = new CUserGachaTicketData();
                ticketData.gachaTicketId = def.Id;
                ticketData.count = 1;
                userData.SetGachaTicketData(ticketData);
                addCount++;
            }
            return (true);
        });
        if (0 < addCount)
        {
            save.SaveUserData();
        }
        CMonoSingleton<CDebugManager>.Instance.DrawText(addCount.ToString() + " GachaTicket(s) added.", 1f);
    }
    
    /// <summary>
    /// For every non-sharable weapon with a known definition, fatigue is set to a random value
    /// between 0 and the level-1 durability, stored on a copy that replaces the original.
    /// </summary>
    public static void DebugCommand_BreakAllWeapon(System.Collections.Generic.List<string> i_Args)
    {
        var save = CMonoSingleton<CSaveDataManager>.Instance;
        var userData = save.UserData;

        userData.ForEachWeaponData( delegate(IUserWeaponData userWeaponData)
        {
            if (userWeaponData==null) return (true);

            var weaponDef = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(userWeaponData.WeaponId);
            if (weaponDef==null) return (true);
            if (weaponDef.IsSharable) return (true);

            var perfParams = weaponDef.GetPerfParams(1);
            CUserWeaponData work = new CUserWeaponData(userWeaponData);
            work.fatigue = UnityEngine.Random.Range(0.0f, (float)perfParams.Durability);
            
            userData.SetWeaponData(work, false);
            return (true);
        });

        save.SaveUserData();
        CMonoSingleton<CDebugManager>.Instance.DrawText("Weapons break.", 1f);
    }
    /// <summary>
    /// Same filter as the break command, but fatigue is reset to 0 on each copy.
    /// </summary>
    public static void DebugCommand_RepairAllWeapon(System.Collections.Generic.List<string> i_Args)
    {
        var save = CMonoSingleton<CSaveDataManager>.Instance;
        var userData = save.UserData;

        userData.ForEachWeaponData( delegate(IUserWeaponData userWeaponData)
        {
            if (userWeaponData==null) return (true);

            var weaponDef = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(userWeaponData.WeaponId);
            if (weaponDef==null) return (true);
            if (weaponDef.IsSharable) return (true);

            var perfParams = weaponDef.GetPerfParams(1);
            CUserWeaponData work = new CUserWeaponData(userWeaponData);
            work.fatigue = 0.0f;
            
            userData.SetWeaponData(work, false);
            return (true);
        });

        save.SaveUserData();
        CMonoSingleton<CDebugManager>.Instance.DrawText("Weapons Repair.", 1f);
    }
                    
    /// <summary>
    /// When the fundage panel instance is valid, its RefreshPanel becomes the completion action, so
    /// the panel refreshes after the full sync; otherwise the sync runs without a callback.
    /// </summary>
    public IEnumerator ServerSyncC()
    {
        UnityAction cbSrvSync = null;
        CObjectExtension.CheckValidAction<CUIFundagePanel>(CUIFundagePanel.instance, (fpscript) =>
        {
            cbSrvSync = fpscript.RefreshPanel;
        });
        yield return StartCoroutine(SrvSyncC_All(cbSrvSync));
    }


    /// <summary>
    /// Null or empty lists are ignored. The ids go in the first of ViewedListSync's three list
    /// arguments; the story and tutorial variants below use the second and third.
    /// </summary>
    public void SetCharacterViewd(List<int> defIds)
    {
        if(UserData != null && defIds != null && defIds.Count>0)
        {
            StartCoroutine(UserData.ViewedListSync(defIds, null, null));
        }
    }
    public void SetStoryViewd(List<int> defIds)
    {
        if(UserData != null && defIds != null && defIds.Count>0)
        {
            StartCoroutine(UserData.ViewedListSync(null, defIds, null));
        }
    }
    public void SetFirstTutoViewd(List<int> defIds)
    {
        if(UserData != null && defIds != null && defIds.Count>0)
        {
            StartCoroutine(UserData.ViewedListSync(null, null, defIds));
        }
    }
}
