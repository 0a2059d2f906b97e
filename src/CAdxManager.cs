/*
 * Wraps the CRI Atom runtime in a resident singleton that loads cue sheets, maps cue ids to
 * sheets, and plays BGM, sound effects and voices in three volume and mute categories. To play a
 * cue, GetSheetType turns its id into a sheet type and GetDefineCueSheetName turns that into a
 * sheet name, loading the sheet on first use. SetStartPlay then sets the name on a
 * CAdxSourceWrapper and starts the cue. Each SE and voice gets a new GameObject, tracked in
 * m_seMngList or m_voiceMngList. Its end checker is handed CallBackPlaySE or CallBackPlayVOICE,
 * which run the caller's delegate and destroy the object. BGM rotates through three child slots
 * that OnInitialize creates, and system SEs go through a shared CAdxAudioController.
 */
using UnityEngine;
using System.Collections.Generic;

public class CAdxManager : CMonoSingleton<CAdxManager>
{
    /// <summary>
    /// The CRI Atom component this manager drives. If it is left unassigned in the inspector,
    /// OnInitialize adds one to this GameObject.
    /// </summary>
    [SerializeField]
    CriAtom m_atom;
    public CriAtom atom
    {
        get { return m_atom; }
    }

    #region CUE SHEET ID
    /// <summary>
    /// Divisor that turns a plain cue id into its sheet type by integer division, so ids 3000 to
    /// 3999 all map to sheet type 3.
    /// </summary>
    const int CUE_SHEET_OFFSET = 1000;
    /// <summary>
    /// Bit 30 marks cue ids and sheet types that come from the sound-update data served by
    /// CResourceManager. _CueId sets it, CueId_ clears it, and GetSheetType carries it from a cue
    /// id over to its sheet type.
    /// </summary>
    const int CUE_SHEET_ADDDATA_FLG = unchecked(0x40000000);

    /// <summary>
    /// Setting the flag is idempotent, so applying it twice gives the same id. For example, 1205
    /// becomes 0x40000000 | 1205.
    /// </summary>
    public int _CueId(int cueId)
    {
        return cueId | CUE_SHEET_ADDDATA_FLG;
    }

    /// <summary>
    /// Clears only the flag bit. An id without the flag comes back unchanged.
    /// </summary>
    public int CueId_(int cueId)
    {
        return cueId & ~CUE_SHEET_ADDDATA_FLG;
    }

    /// <summary>
    /// The checks run in a fixed order: the update flag, then the two hard-coded ids, then
    /// defaultSystemCue, then plain division. For example, 3012 gives 3, while 10012 gives 60
    /// rather than 10 because the list check runs before the division.
    /// </summary>
    public int GetSheetType(int cueId)
    {
        // Flagged ids divide with the flag stripped and then get the flag put back. For example,
        // 0x40000000 | 1205 gives 1 | 0x40000000, which GetDefineCueSheetName then resolves
        // through CResourceManager.
        if ((cueId & CUE_SHEET_ADDDATA_FLG) != 0)
        {
            //アップデートしたアセットを使用した場合
            return ((cueId & ~CUE_SHEET_ADDDATA_FLG) / CUE_SHEET_OFFSET) | CUE_SHEET_ADDDATA_FLG;
        }

        //固定桁ではキューシートTypeは取れない為、ハードコード
        if((cueId == 0) || (cueId == 13))
        {
            // Ids 0 and 13 would both divide to sheet type 0, so they are given sheet type 50 here
            // instead.
            return 50;
        }

        if(defaultSystemCue.Contains(cueId) == true)
        {
            return 60;
        }

        return (cueId / CUE_SHEET_OFFSET);
    }

    /// <summary>
    /// For a flagged type, the name comes from CResourceManager's update table with the flag
    /// stripped. If that gives null, or the type is unflagged, CSoundDefine's table is queried with
    /// the type exactly as passed. The method returns null when neither table knows the type. With
    /// autoAddCueSheetFlag true, a name not yet in m_loadedCueSheetList is loaded through
    /// AddCueSheetType, so looking up a name can load a sheet as a side effect.
    /// </summary>
    public string GetDefineCueSheetName(int cueSheetType, bool autoAddCueSheetFlag = true)
    {
        string cueSheetName = null;

        if ((cueSheetType & CUE_SHEET_ADDDATA_FLG) != 0)
        {
            cueSheetName = CMonoSingleton<CResourceManager>.Instance.GetSoundUpdateCueSheetName(cueSheetType & ~CUE_SHEET_ADDDATA_FLG);
        }


        if (cueSheetName == null)
        {
            // On this fallback path a flagged type reaches CSoundDefine with the flag still set.
            CueSheetInfo cueSheetInfo = CSoundDefine.GetCueSheetInfo(cueSheetType);
            if (cueSheetInfo == null)
            {
                return null;
            }
            cueSheetName = cueSheetInfo.m_CueSheetName;
        }

        //キューシートが追加された状態でなければ追加（※重要：キューシートが追加されていないと再生するCueIdが消える為）
        if (autoAddCueSheetFlag == true && cueSheetName != null && !m_loadedCueSheetList.Contains(cueSheetName))
        {
            bool useStremingAsset = true;
            // AddCueSheetType's return value is ignored here. The name is returned whether or not
            // the add produced a sheet.
            AddCueSheetType(cueSheetType, useStremingAsset);
        }

        return cueSheetName;
    }

    /// <summary>
    /// Flagged types get their AWB name from CResourceManager. Other types return "&lt;sheet
    /// name&gt;.awb" only when the table row says an AWB exists, and null otherwise. Callers treat
    /// null as "no stream file": they skip joining it to a folder, and AddCueSheet turns it into an
    /// empty string.
    /// </summary>
    public string GetAwbFileName(int cueSheetType)
    {
        if ((cueSheetType & CUE_SHEET_ADDDATA_FLG) != 0)
        {
            return CMonoSingleton<CResourceManager>.Instance.GetSoundUpdateAwbFileName(cueSheetType & ~CUE_SHEET_ADDDATA_FLG);
        }


        CueSheetInfo cueSheetInfo = CSoundDefine.GetCueSheetInfo(cueSheetType);
        if (cueSheetInfo == null)
        {
            return null;
        }

        DebugLog("GetAwbFileName..." + cueSheetType + ", info.m_CueSheetName==" + cueSheetInfo.m_CueSheetName);

        return cueSheetInfo.m_ExistAwbFlag ? (cueSheetInfo.m_CueSheetName + ".awb") : null;
    }
    #endregion

    #region CATEGORY
    const char DIR_SEPARATOR = '\\';

    /// <summary>
    /// Indexed by CategoryType, so its order must match the enum (BGM, SE, VOICE). These strings
    /// are the CRI category names that SetMute and SetVolume pass to the runtime.
    /// </summary>
    string[] m_categoryNames = new string[]{
        "BGM",
        "SE",
        "Voice",
    };
    /// <summary>
    /// Throws IndexOutOfRangeException for _NUM or for any value outside 0 to 2.
    /// </summary>
    public string GetCategoryName(CategoryType categoryType)
    {
        return m_categoryNames[(int)categoryType];
    }
    #endregion

    #region MonoBehaviour

    protected override bool IsResidentGameObject
    {
        get
        {
            return true;
        }
    }


    #endregion

    /// <summary>
    /// Sheet names listed here are loaded from CriWare.streamingAssetsPath by AddCueSheetType even
    /// when File.Exists cannot see the .acb file there. The list must be non-null whenever
    /// AddCueSheetType runs.
    /// </summary>
    public List<string> StreaminAssetFiles;
    /// <summary>
    /// Set and cleared only by RegisSceneAudioListner and UnregisSceneAudioListner. A listener must
    /// be registered before inGameListenerPos is read, because that getter dereferences this field
    /// directly.
    /// </summary>
    static CriAtomListener s_SceneAudioListner;
    public Vector3 inGameListenerPos
    {
        get
        {
            return s_SceneAudioListner.transform.position;
        }
    }

    /// <summary>
    /// Plays the system SEs. If it is not assigned, OnInitialize looks for one on the same
    /// GameObject, and PlaySysSE returns false while it is still null.
    /// </summary>
    [SerializeField]
    CAdxAudioController m_CommonController;

    /// <summary>
    /// One row of the sheet table returned by CSoundDefine.GetCueSheetInfo: the sheet type, the
    /// sheet name without extension, and whether a companion .awb file exists.
    /// </summary>
    public class CueSheetInfo
    {
        public int m_CueSheetType;
        public string m_CueSheetName;
        public bool m_ExistAwbFlag;

        public CueSheetInfo(int cueSheetType, string cueSheetName, bool existAwbFlag)
        {
            m_CueSheetType = cueSheetType;
            m_CueSheetName = cueSheetName;
            m_ExistAwbFlag = existAwbFlag;
        }
    }


    /// <summary>
    /// SetMute writes these flags and also pushes them to the CRI category. The Play methods read
    /// them directly and refuse to start while a flag is set, and the IsPlaying methods report
    /// false.
    /// </summary>
    public bool m_MuteSE = false;
    public bool m_MuteVOICE = false;
    public bool m_MuteBGM = false;


    public CAdxAudioController commonAdxAudioController
    {
        get
        {
            return m_CommonController;
        }
    }

    //デフォルト用音
    public static readonly string SeId_Ok = "Ok";
    public static readonly string SeId_Cancel = "Cancel";
    public static readonly string SeId_Start = "Start";
    public static readonly string SeId_Text = "Text";
    public static readonly string SeId_Popup = "Popup";
    public static readonly string SeId_EventWin = "EventWindow";
    public static readonly string SeId_Synthetic = "Synthetic";
    //ロビー用音
    public static readonly string SeId_LobbyIn = "LobbyIn";
    //マッチング用音
    public static readonly string SeId_MatchOk = "MatchOk";
    //ボックス用音
    public static readonly string SeId_Get = "Get";
    public static readonly string SeId_Buy = "Buy";
    public static readonly string SeId_CharaGet = "CharaGet";
    public static readonly string SeId_Count = "Count";

    public static readonly string SeId_Slide = "Slide";
    //タブ音
    public static readonly string SeId_Tab = "Tab";
    //ゲームシーン
    public static readonly string SeId_IG_WeaponWin = "IG_WeaponWindow";
    public static readonly string SeId_IG_RewardGet = "IG_RewardGet";
    public static readonly string SeId_IG_LevelUp = "IG_LevelUp";
    public static readonly string SeId_IG_Respawn = "IG_Respawn";
    public static readonly string SeId_IG_Hit = "IG_Hit";
    public static readonly string SeId_IG_TakeDamage0 = "IG_TakeDamage0";
    public static readonly string SeId_IG_TakeDamage1 = "IG_TakeDamage1";
    public static readonly string SeId_IG_HitMetal = "IG_HitMetal";
    public static readonly string SeId_IG_HitStone = "IG_HitStone";
    public static readonly string SeId_IG_HitWood = "IG_HitWood";

    //再生系インタフェース

    public enum CategoryType
    {
        BGM,
        SE,
        VOICE,
        /// <summary>
        /// _NUM is the category count. It sizes m_Volumes and bounds the loop in OnInitialize, but
        /// it is not a category itself.
        /// </summary>
        _NUM
    }

    //-----------------------------------------------------------
    //BGM

    public enum ECommonBGM
    {
        OutGame_Menu,       //ゲームメニュー
        Battle_Main,        //対戦BGM
        Battle_Last1min,    //対戦1分前
        Result_Win,         //リザルト勝利
        Result_Lose,        //リザルト敗北
        Result_Draw,        //リザルト引き分け
        Scenario,           //シナリオ
    }
    public static class eBGM { public const int system06 = (int)CSound_BGM.ECueId.Result_Win; }   // cue ids of System-sheet BGMs (system06: result scenes)
    /// <summary>
    /// Maps each ECommonBGM value to a BGM cue. OutGame_Menu plays the OutGame_Matching cue.
    /// PlayCommonBGM logs and returns false for a key that is missing here.
    /// </summary>
    Dictionary<ECommonBGM, CSound_BGM.ECueId> m_CommonBGMList = new Dictionary<ECommonBGM, CSound_BGM.ECueId>()
    {
        { ECommonBGM.OutGame_Menu, CSound_BGM.ECueId.OutGame_Matching },        //ゲームメニュー
        { ECommonBGM.Battle_Main, CSound_BGM.ECueId.Battle_Main },          //対戦BGM
        { ECommonBGM.Battle_Last1min, CSound_BGM.ECueId.Battle_Last1min },  //対戦1分前
        { ECommonBGM.Result_Win, CSound_BGM.ECueId.Result_Win },            //リザルト勝利
        { ECommonBGM.Result_Lose, CSound_BGM.ECueId.Result_Lose },          //リザルト敗北
        { ECommonBGM.Result_Draw, CSound_BGM.ECueId.Result_Draw },          //リザルト引き分け
        { ECommonBGM.Scenario, CSound_BGM.ECueId.Scenario },                //シナリオ
    };

    /// <summary>
    /// Gates every DebugLog call. The Debug.LogWarning and Debug.LogError calls in this class print
    /// regardless of this flag.
    /// </summary>
    public bool m_OnDebugLog;

    /// <summary>
    /// Holds the last volume SetVolume accepted for each category, indexed by CategoryType. All
    /// three start at full volume, and OnInitialize reapplies them to CRI.
    /// </summary>
    float[] m_Volumes = new float[(int)CategoryType._NUM]{
        1.0f,
        1.0f,
        1.0f,
    };
    /// <summary>
    /// These private accessors read and write m_Volumes directly. Writing through them bypasses
    /// SetVolume, so the CRI category volume is not changed.
    /// </summary>
    float m_VolSE
    {
        get
        {
            return m_Volumes[(int)CategoryType.SE];
        }
        set
        {
            m_Volumes[(int)CategoryType.SE] = value;
        }
    }
    float m_VolBGM
    {
        get
        {
            return m_Volumes[(int)CategoryType.BGM];
        }
        set
        {
            m_Volumes[(int)CategoryType.BGM] = value;
        }
    }
    float m_VolVOICE
    {
        get
        {
            return m_Volumes[(int)CategoryType.VOICE];
        }
        set
        {
            m_Volumes[(int)CategoryType.VOICE] = value;
        }
    }

    //3チャンネルを切り替えて再生する仕様
    //未検証の為、実態も３チャンネル運用のみ
    const int BGM_SOURCE_SLOT_NUM = 3;
    /// <summary>
    /// Pool of BGM slots, filled by OnInitialize. A slot counts as free whenever it is not playing.
    /// </summary>
    List<CAdxSourceWrapper> m_BGMSourceList = new List<CAdxSourceWrapper>();

    /// <summary>
    /// The slot PlayBGM last started. It is null before the first BGM, when PlayBGM found no free
    /// slot, or after StopBGM stopped a playing slot.
    /// </summary>
    CAdxSourceWrapper m_CurrentBGMSource = null;

    /// <summary>
    /// Returns the first slot in list order that is not playing. It returns null, with a warning,
    /// when every slot is busy or the pool is still empty.
    /// </summary>
    CAdxSourceWrapper GetUnUseBGMSource()
    {
        foreach (CAdxSourceWrapper source in m_BGMSourceList)
        {
            if (!source.isPlaying)
            {
                return source;
            }
        }

        Debug.LogWarning("GetUnUseBGMSource...BGM source の空きがありませんでした");
        return null;
    }

    /// <summary>
    /// Returns the current slot's cue while it plays, and -1 otherwise. -1 cannot be mistaken for a
    /// real cue, because IsEffectiveCueId rejects negative ids before anything plays.
    /// </summary>
    public int GetCurrentBGM()
    {
        if ((m_CurrentBGMSource != null) && m_CurrentBGMSource.isPlaying)
        {
            return m_CurrentBGMSource.playCueId;
        }
        else
        {
            return -1;
        }
    }
    /// <summary>
    /// Reports false while BGM is muted, even if a slot is still playing.
    /// </summary>
    public bool IsPlayingBGM
    {
        get
        {
            if (m_MuteBGM)
            {
                return false;
            }
            return (GetCurrentBGM() != -1);
        }
    }

    public float GetVolume(CategoryType categoryType)
    {
        return m_Volumes[(int)categoryType];
    }
    /// <summary>
    /// _NUM or any other value outside the three categories falls through the switch and returns
    /// false.
    /// </summary>
    public bool GetMute(CategoryType categoryType)
    {
        bool muteFlag = false;
        switch (categoryType)
        {
            case CategoryType.SE: { muteFlag = m_MuteSE; break; }
            case CategoryType.BGM: { muteFlag = m_MuteBGM; break; }
            case CategoryType.VOICE: { muteFlag = m_MuteVOICE; break; }
        }
        return muteFlag;

    }

    //CriAtomExCategoryでミューティング
    public void SetMute(CategoryType categoryType, bool setFlag)
    {
        // The flag is stored first, then the CRI category is muted by name. _NUM matches no case
        // and then throws in GetCategoryName.
        switch (categoryType)
        {
            case CategoryType.SE: { m_MuteSE = setFlag; break; }
            case CategoryType.BGM: { m_MuteBGM = setFlag; break; }
            case CategoryType.VOICE: { m_MuteVOICE = setFlag; break; }
        }

        CriAtomExCategory.Mute(GetCategoryName(categoryType), setFlag);
    }

    /// <summary>
    /// -1 is the "no change" default and leaves both CRI and m_Volumes untouched. Other values
    /// outside 0 to 1 are logged as errors and ignored; for example, 1.5 changes nothing. An
    /// accepted value goes to the CRI category first and is then stored.
    /// </summary>
    public void SetVolume(CategoryType categoryType, float volume = -1.0f)
    {
        if (volume != -1.0f)
        {
            if ((volume < 0.0f) || (1.0f < volume))
            {
                Debug.LogError("volume==" + volume + "...指定ボリューム...0 <= 1.0f");
                return;
            }

            CriAtom.SetCategoryVolume(GetCategoryName(categoryType), volume);
            m_Volumes[(int)categoryType] = volume;
        }
    }

    /// <summary>
    /// The setter goes through SetVolume, so out-of-range values are rejected. The getter returns
    /// the stored value. SEVol and VOICEVol work the same way.
    /// </summary>
    public float BGMVol
    {
        get
        {
            return m_VolBGM;
        }
        set
        {
            SetVolume(CategoryType.BGM, value);
        }
    }


    public float SEVol
    {
        get
        {
            return m_VolSE;
        }
        set
        {
            SetVolume(CategoryType.SE, value);
        }
    }
    public float VOICEVol
    {
        get
        {
            return m_VolVOICE;
        }
        set
        {
            SetVolume(CategoryType.VOICE, value);
        }
    }

    /// <summary>
    /// Names of the sheets this manager has recorded, used to guard against double adds and
    /// removes. GetLoadedCueSheetList returns this live list, so a caller that removes sheets while
    /// iterating must copy it first, as RemoveCueSheet_AllCharacter does.
    /// </summary>
    List<string> m_loadedCueSheetList = new List<string>();
    public List<string> GetLoadedCueSheetList()
    {
        return m_loadedCueSheetList;
    }

    /// <summary>
    /// The DSP bus setting last attached through SetDspBusSetting.
    /// </summary>
    string m_dspBusSettingName = "DspBusSetting_0";

    protected override void OnInitialize()
    {
        // Falls back to a controller on the same GameObject. The field can stay null, and
        // PlaySysSE checks for that.
        if (m_CommonController == null)
        {
            m_CommonController = this.gameObject.GetComponent<CAdxAudioController>();
        }


        // A CriAtom added here has no ACF file set, so the branch below registers the default
        // data.
        if (m_atom == null)
        {
            m_atom = this.gameObject.AddComponent<CriAtom>();
            DebugLog("AddComponent<CriAtom>");
        }

        // When the component has its own ACF, its own cue sheets are used. Otherwise the ACF file
        // and sheet type 0 are registered by hand from the chosen folder, and DspBusSetting_0 is
        // attached.
        if (m_atom.acfFile != string.Empty)
        {
            DebugLog("acfFile==" + m_atom.acfFile);
        }
        else
        {
            //以下の処理をAtomSource側でAttachしないのは、
            //個別のセットアップ完了を待つ煩わしさを避けるため
            //（音同士の同期再生などしないだろうから、キューの登録が完了していなくても気にしない）

            //キューシート登録（AtomSource側でやる分と被るけど別に構わない）
            //サーバーからDL（アップデート）した物は直接呼ばない事！
            //これはStreamingAssets.に事前に入れておくもの

            DebugLog("acf data set");

            bool useStreamingAsset = true;

            string path;
            if (useStreamingAsset)
            {
                //Androidの時はどっちでも読まれるので逆にしてみる
                //AndroidはfileURLで読み込まれなかった。
                path = CriWare.streamingAssetsPath;
            }
            else
            {
                path = CriWare.installTargetPath;
            }

            string acfpath = System.IO.Path.Combine(path, "TALLERIA.acf");
            int cueSheetType = 0;
            // Sheet type 0 must exist in CSoundDefine's table, because info is used without a
            // check.
            CueSheetInfo info = CSoundDefine.GetCueSheetInfo(cueSheetType);
            string acbpath = System.IO.Path.Combine(path, info.m_CueSheetName + ".acb");
            // GetAwbFileName returns a bare file name, or null when sheet 0 has no .awb file. Only
            // a non-null name is joined to the folder.
            string awbpath = GetAwbFileName(cueSheetType);
            if (awbpath != null)
            {
                awbpath = System.IO.Path.Combine(path, awbpath);
            }

            // AddData registers the ACF file and then sheet 0 through AddCueSheet(int, ...), which
            // records the sheet's name in m_loadedCueSheetList.
            AddData(acfpath, acbpath, awbpath, cueSheetType);

            SetDspBusSetting("DspBusSetting_0");
        }

        // Records the name of every sheet the CriAtom component lists. The add guards and
        // RemoveCueSheet then treat those sheets as already loaded.
        CriAtomCueSheet[] cueSheets = m_atom.cueSheets;
        int count = 0;
        foreach (CriAtomCueSheet cueSheet in cueSheets)
        {
            m_loadedCueSheetList.Add(cueSheet.name);

            DebugLog("cueSheets[" + count + "]{ name==" + cueSheet.name + ", acbFile==" + cueSheet.acbFile + ", awbFile==" + cueSheet.awbFile + "}");
            ++count;
        }

        if (m_atom.dspBusSetting != string.Empty)
        {
            // The component's own bus setting is attached after any default one attached above,
            // and replaces it in m_dspBusSettingName.
            SetDspBusSetting(m_atom.dspBusSetting);
        }

        //ミュート初期化
        //ボリューム初期化
        for (int i = 0; i < (int)CategoryType._NUM; i++)
        {
            // Reapplies the stored volume and mute of each category to CRI, so values set before
            // initialization, or the defaults, take effect.
            CategoryType cType = (CategoryType)i;
            SetVolume(cType, GetVolume(cType));
            SetMute(cType, GetMute(cType));
        }

        //３チャンネルを切り替えて再生する仕様
        //未検証の為、実態も３チャンネル運用のみ
        if (m_BGMSourceList == null)
        {
            m_BGMSourceList = new List<CAdxSourceWrapper>();
        }
        // Creates the three BGM slots as children named BGM_00 to BGM_02. PlayBGM needs an idle
        // slot.
        for (int i = 0; i < BGM_SOURCE_SLOT_NUM; ++i)
        {
            GameObject srcObj = new GameObject(string.Format("BGM_{0}", i.ToString("D2")));
            srcObj.transform.parent = this.gameObject.transform;
            srcObj.transform.position = new Vector3(0, 0, 0);
            srcObj.transform.localPosition = new Vector3(0, 0, 0);

            CAdxSourceWrapper bgmSource = srcObj.AddComponent<CAdxSourceWrapper>();
            m_BGMSourceList.Add(bgmSource);
        }
    }

    /// <summary>
    /// Turns the CRI bus analyzer on each time a setting is attached.
    /// </summary>
    public void SetDspBusSetting(string dspBusSettingName)
    {
        m_dspBusSettingName = dspBusSettingName;
        CriAtomEx.AttachDspBusSetting(m_dspBusSettingName);
        CriAtom.SetBusAnalyzer(true);
    }

    /// <summary>
    /// Every Play method passes through this gate. On a dedicated server no cue plays at all.
    /// Negative ids are rejected with a debug log. Zero and any positive id pass, whether or not a
    /// loaded sheet contains that cue.
    /// </summary>
    public bool IsEffectiveCueId(int cueId)
    {
        if (CMonoSingleton<CNetworkManager>.Instance.NetMode == ENetMode.DedicatedServer)
        {
            return false;
        }

        if(cueId < 0)
        {
            DebugLog("IsEffectiveCueId...CueIdが不適切です。cueId=="+cueId);
            return false;
        }

        return true;
    }

    #region PRIVATE　SSSSSState

    /// <summary>
    /// When i_EndChecker is set, an existing CAdxPlayEndChecker is reused or a new one is added,
    /// then initialized. When it is not set, a leftover checker is reset and destroyed. The method
    /// then resolves and, if needed, loads the cue's sheet, sets the volume and starts the cue. An
    /// unknown sheet type leaves cueSheet set to null before PlayId runs.
    /// </summary>
    CAdxSourceWrapper SetStartPlay(CAdxSourceWrapper i_AtomSource, int i_CueId, bool i_Use3dPositioning, float i_Volulme, bool i_EndChecker = true, bool i_DestroyFlag = true, GameObject i_CallbackGameObject = null, CAdxPlayEndChecker.CallBackDelegate i_CallbackDelegate = null)
    {
        var obj = i_AtomSource.gameObject;
        var checker = obj.GetComponent<CAdxPlayEndChecker>();

        if (i_EndChecker)
        {
            if (checker == null)
            {
                checker = obj.AddComponent<CAdxPlayEndChecker>();
            }

            // The checker receives this manager's transform and the callback target. i_DestroyFlag
            // is passed through unchanged, and every caller in this class passes false.
            checker.Init(i_CueId, i_AtomSource, this.gameObject.transform, i_DestroyFlag, i_CallbackGameObject, i_CallbackDelegate);

            checker.enabled = true;
        }
        else if (checker != null)
        {
            // Object.Destroy() は複数呼ぶとエラー出力されましたので対策します。
            checker.Init();
            Object.Destroy(checker);
        }

        // For example, cue 3012 resolves to sheet type 3, whose name is then looked up and added
        // if it is not yet loaded, all before PlayId runs.
        int cueSheetType = CMonoSingleton<CAdxManager>.Instance.GetSheetType(i_CueId);


        //Char/NPC/Boss/OBJ/UI/SYSTEM(アドオン有の場合は上の023/100/200/300/400/500/1023/1100/1200/1300/1400/1500)
        i_AtomSource.cueSheet = CMonoSingleton<CAdxManager>.Instance.GetDefineCueSheetName(cueSheetType);

        i_AtomSource.volume = i_Volulme;
        i_AtomSource.PlayId(i_CueId, i_Use3dPositioning);
        return i_AtomSource;
    }

    /// <summary>
    /// Adds a fresh CAdxSourceWrapper to the given object on each call. The SE and voice paths
    /// always pass a newly created object, so each sound gets its own source.
    /// </summary>
    CAdxSourceWrapper SetStartPlay(GameObject i_Go, int i_CueId, bool i_Use3dPositioning, float i_Volulme, bool i_EndChecker = true, bool i_DestroyFlag = true, GameObject i_CallbackGameObject = null, CAdxPlayEndChecker.CallBackDelegate i_CallbackDelegate = null)
    {
        var source = i_Go.AddComponent<CAdxSourceWrapper>();

        return SetStartPlay(source, i_CueId, i_Use3dPositioning, i_Volulme, i_EndChecker, i_DestroyFlag, i_CallbackGameObject, i_CallbackDelegate);
    }
    #endregion
    #region PRIVATE　Managee State
    /// <summary>
    /// One entry per started SE, holding the source plus the caller's callback target and delegate.
    /// Entries leave the list only in PlayEndFinishCallBackMng. m_voiceMngList below does the same
    /// for voices.
    /// </summary>
    List<CAdxPlayEndChecker.CSourceAndCallBackMng> m_seMngList = new List<CAdxPlayEndChecker.CSourceAndCallBackMng>();

    List<CAdxPlayEndChecker.CSourceAndCallBackMng> m_voiceMngList = new List<CAdxPlayEndChecker.CSourceAndCallBackMng>();

    /// <summary>
    /// Set by SetSoundUpdatePath. AddCueSheet(string, ...) puts it in front of the sheet name and
    /// file paths. PlayVOICENetwork sets it for a single call and resets it to empty afterwards.
    /// </summary>
    string m_SoundUpdatePath = string.Empty;

    #endregion

    /// <summary>
    /// 指定位置で3D再生を行います。指定を行った場合、完了後に呼び出されます
    /// </summary>
    /// <param name="i_Parent"></param>
    /// <param name="i_CueId"></param>
    /// <param name="i_Pos"></param>
    /// <param name="i_CallbackGameObject"></param>
    /// <param name="i_CallbackDelegate"></param>
    /// <returns></returns>
    public bool PlaySE3D(Transform i_Parent, int i_CueId, Vector3 i_Pos, GameObject i_CallbackGameObject = null, CAdxPlayEndChecker.CallBackDelegate i_CallbackDelegate = null)
    {
        if (!IsEffectiveCueId(i_CueId))
        {
            return false;
        }

        if (m_MuteSE)
        {
            return false;
        }

        // The world position is set before parenting. Assigning Transform.parent keeps that world
        // position, so the sound stays at i_Pos even under a moving parent.
        var go = new GameObject("SE3D_" + i_CueId);
        go.transform.position = i_Pos;
        if (i_Parent != null)
        {
            go.transform.parent = i_Parent;
        }
        // The end checker is given CallBackPlaySE, while the caller's own delegate is stored in
        // the list entry. A rejected id or muted SE returns false above without calling the
        // delegate.
        var source = SetStartPlay(go, i_CueId, true, 1.0f, true, false, base.gameObject, this.CallBackPlaySE);
        m_seMngList.Add(new CAdxPlayEndChecker.CSourceAndCallBackMng(source, i_CallbackGameObject, i_CallbackDelegate));
        return true;
    }

    public bool PlaySE3D(Transform i_Parent, int i_CueId, Vector3 i_Pos, float i_minDistance = 1.0f, float i_maxDistance = 2.0f, GameObject i_CallbackGameObject = null, CAdxPlayEndChecker.CallBackDelegate i_CallbackDelegate = null)
    {
        return PlaySE3D(i_Parent, i_CueId, i_Pos, i_CallbackGameObject, i_CallbackDelegate);
    }

    public bool PlaySE3D(int i_CueId, Vector3 i_Pos, float i_minDistance = 1.0f, float i_maxDistance = 2.0f, GameObject i_CallbackGameObject = null, CAdxPlayEndChecker.CallBackDelegate i_CallbackDelegate = null)
    {
        return PlaySE3D(null, i_CueId, i_Pos, i_CallbackGameObject, i_CallbackDelegate);
    }

    /// <summary>
    /// 試験的実装。仕組みを変更する可能性あり
    /// </summary>
    /// <param name="i_MngList"></param>
    /// <param name="i_CueId"></param>
    void PlayEndFinishCallBackMng(List<CAdxPlayEndChecker.CSourceAndCallBackMng> i_MngList, int i_CueId)
    {
        int targetIdx = -1;
        int checkListIdx = 0;
        foreach (var list in i_MngList)
        {
            if ((list.m_Source != null) && !list.m_Source.isPlaying && (list.m_Source.playCueId == i_CueId))
            {
                // 再生が終了しているかcue違いを見る
                targetIdx = checkListIdx;
                break;
            }
            checkListIdx++;
        }

        if (targetIdx == -1)
        {
            return;
        }

        if (i_MngList[targetIdx].IsCallBackEffective())
        {
            // 呼んでよいなら自分が送り出し先のdelegateを呼ぶ
            i_MngList[targetIdx].m_CallbackDelegate(i_CueId);
        }

        // クラスを壊し、リストから削除
        // Destroyは試験実装
        Object.Destroy(i_MngList[targetIdx].m_Source.gameObject);
        i_MngList.Remove(i_MngList[targetIdx]);
    }

    /// <summary>
    /// Passing -1 makes each entry's own cue the target, so every playing source is stopped.
    /// Stopped entries stay in the list, and removal is left to PlayEndFinishCallBackMng. With
    /// i_CallBackOff set, the stopped entries' callback target and delegate are cleared.
    /// </summary>
    void StopMng(List<CAdxPlayEndChecker.CSourceAndCallBackMng> i_MngList, int i_CueId, bool i_CallBackOff)
    {
        int targetId = i_CueId;
        foreach (var list in i_MngList)
        {
            if (i_CueId == -1)
            {
                targetId = list.m_Source.playCueId;
            }

            if (list.m_Source.isPlaying && (list.m_Source.playCueId == targetId))
            {
                list.m_Source.Stop();

                if (i_CallBackOff)
                {
                    list.m_CallbackGameObject = null;
                    list.m_CallbackDelegate = null;
                }
            }
        }
    }
    /// <summary>
    /// 試験的実装。仕組みを変更する可能性あり
    /// </summary>
    /// <param name="i_MngList"></param>
    /// <returns></returns>
    int GetPlayingMngCueId(List<CAdxPlayEndChecker.CSourceAndCallBackMng> i_MngList)
    {
        foreach (var list in i_MngList)
        {
            if ((list.m_Source != null) && list.m_Source.isPlaying)
            {
                return list.m_Source.playCueId;
            }
        }
        return -1;
    }

    /// <summary>
    /// With -1, returns true if any entry is playing. Otherwise it returns true only if a playing
    /// entry's cue matches. Entries whose source is null are skipped.
    /// </summary>
    bool IsPlayingMng(List<CAdxPlayEndChecker.CSourceAndCallBackMng> i_MngList, int i_CueId = -1)
    {
        var targetId = i_CueId;
        foreach (var list in i_MngList)
        {
            if (list.m_Source != null)
            {
                if (i_CueId == -1)
                {
                    targetId = list.m_Source.playCueId;
                }

                if (list.m_Source.isPlaying && (targetId == list.m_Source.playCueId))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 指定のメソッドより再生を行います。指定を行った場合、完了後に呼び出されます
    /// 試験的実装。仕組みを変更する可能性あり
    /// </summary>
    /// <param name="i_CueId"></param>
    /// <param name="i_CallbackGameObject"></param>
    /// <param name="i_CallbackDelegate"></param>
    /// <returns></returns>
    public bool PlaySE(int i_CueId, GameObject i_CallbackGameObject = null, CAdxPlayEndChecker.CallBackDelegate i_CallbackDelegate = null)
    {
        if (!IsEffectiveCueId(i_CueId))
        {
            return false;
        }

        if (m_MuteSE)
        {
            return false;
        }

        DebugLog("PlaySE(" + i_CueId + ")");

        var go = new GameObject("SE_" + i_CueId);
        var source = SetStartPlay(go, i_CueId, false, 1.0f, true, false, base.gameObject, this.CallBackPlaySE);
        m_seMngList.Add(new CAdxPlayEndChecker.CSourceAndCallBackMng(source, i_CallbackGameObject, i_CallbackDelegate));
        return true;
    }

    /// <summary>
    /// Handed to every SE end checker as its callback. It forwards to the shared lookup over the SE
    /// list.
    /// </summary>
    void CallBackPlaySE(int i_CueId)
    {
        PlayEndFinishCallBackMng(m_seMngList, i_CueId);
    }

    /// <summary>
    /// Passing -1 here behaves like StopSE_All.
    /// </summary>
    public void StopSE(int i_CueId, bool i_CallBackOff = false)
    {
        StopMng(m_seMngList, i_CueId, i_CallBackOff);
    }

    public void StopSE_All(bool i_CallBackOff = false)
    {
        StopMng(m_seMngList, -1, i_CallBackOff);
    }


    /// <summary>
    /// While SE is muted this returns false, even for sources still listed as playing.
    /// </summary>
    public bool IsPlayingSE(int i_CueId = -1)
    {
        if (m_MuteSE)
        {
            return false;
        }

        return IsPlayingMng(m_seMngList, i_CueId);
    }

    /// <summary>
    /// Unlike SE, a rejected id or a muted voice still calls the caller's delegate at once with the
    /// cue id, so code waiting for the voice to end is released. SetParent keeps the world
    /// position, so the object stays at the origin under its parent.
    /// </summary>
    public bool PlayVOICE(int i_CueId, GameObject i_CallbackGameObject = null, CAdxPlayEndChecker.CallBackDelegate i_CallbackDelegate = null, Transform parent = null)
    {
        if (!IsEffectiveCueId(i_CueId))
        {
            if (i_CallbackDelegate != null)
            {
                i_CallbackDelegate(i_CueId);
            }
            return false;
        }

        if (m_MuteVOICE)
        {
            if (i_CallbackDelegate != null)
            {
                i_CallbackDelegate(i_CueId);
            }
            return false;
        }

        var go = new GameObject("VOICE_" + i_CueId);
        if (parent != null)
        {
            go.transform.SetParent(parent);
        }
        var source = SetStartPlay(go, i_CueId, false, 1.0f, true, false, base.gameObject, this.CallBackPlayVOICE);
        m_voiceMngList.Add(new CAdxPlayEndChecker.CSourceAndCallBackMng(source, i_CallbackGameObject, i_CallbackDelegate));
        return true;
    }

    /// <summary>
    /// ネットワーク内から再生する時は、サウンドユーティリティのクラスメソッドを通して再生してください
    /// このメソッドを直接呼び出してはいけません
    /// </summary>
    /// <param name="i_CueId"></param>
    /// <param name="i_CallbackGameObject"></param>
    /// <param name="i_CallbackDelegate"></param>
    /// <returns></returns>
    public bool PlayVOICENetwork(int i_CueId, GameObject i_CallbackGameObject = null, CAdxPlayEndChecker.CallBackDelegate i_CallbackDelegate = null)
    {
        // Sets the update path from CResourceManager.SoundUrl only for the duration of PlayVOICE,
        // then resets it to empty. Any path set before this call is not restored.
        SetSoundUpdatePath(CMonoSingleton<CResourceManager>.Instance.SoundUrl);
        var ret = PlayVOICE(i_CueId, i_CallbackGameObject, i_CallbackDelegate);
        SetSoundUpdatePath(string.Empty);
        return ret;
    }

    void CallBackPlayVOICE(int i_CueId)
    {
        PlayEndFinishCallBackMng(m_voiceMngList, i_CueId);
    }

    public void StopVOICE(int i_CueId, bool i_callBackOff = false)
    {
        StopMng(m_voiceMngList, i_CueId, i_callBackOff);
    }

    public void StopVOICE_All(bool i_callBackOff = false)
    {
        StopMng(m_voiceMngList, -1, i_callBackOff);
    }

    public bool IsPlayingVOICE(int i_CueId = -1)
    {
        if (m_MuteVOICE)
        {
            return false;
        }

        return IsPlayingMng(m_voiceMngList, i_CueId);
    }

    /// <summary>
    /// Passes no delegate, so SetStartPlay attaches no end checker.
    /// </summary>
    public bool PlayBGM(int i_CueId)
    {
        return PlayBGM(i_CueId, null, null);
    }

    public bool PlayBGM(int i_CueId, bool i_IsLoop, GameObject i_CallbackGameObject = null, CAdxPlayEndChecker.CallBackDelegate i_CallbackDelegate = null)
    {
        return PlayBGM(i_CueId, i_CallbackGameObject, i_CallbackDelegate);
    }

    //-----------------------------------------------------------
    //BGM

    /// <summary>
    /// 指定のメソッドより再生を行います。指定を行った場合、完了後に呼び出されます
    /// 再生するたびに、Soundオブジェクトを破棄して再度作り直すか、常設のSoundのデータを書き換えて再生する２種類あります
    /// </summary>
    /// <param name="i_CueId"></param>
    /// <param name="i_CallbackGameObject"></param>
    /// <param name="i_CallbackDelegate"></param>
    /// <returns></returns>
    public bool PlayBGM(int i_CueId, GameObject i_CallbackGameObject, CAdxPlayEndChecker.CallBackDelegate i_CallbackDelegate = null)
    {
        if (!IsEffectiveCueId(i_CueId))
        {
            return false;
        }

        if ((m_CurrentBGMSource != null) && (GetCurrentBGM() == i_CueId))
        {
            //既に流れているBGMは読み込まない
            return false;
        }

        // The previous track is stopped and the new one starts in an idle slot.
        if (m_CurrentBGMSource != null)
        {
            m_CurrentBGMSource.Stop();
        }
        m_CurrentBGMSource = GetUnUseBGMSource();
        if (m_CurrentBGMSource != null)
        {
            SetStartPlay(m_CurrentBGMSource, i_CueId, false, 1.0f, (i_CallbackDelegate != null), false, i_CallbackGameObject, i_CallbackDelegate);

            return true;
        }

        return false;
    }

    /// <summary>
    /// Stops every playing slot, not only the current one, and always returns true.
    /// </summary>
    public bool StopBGM()
    {
        foreach (CAdxSourceWrapper source in m_BGMSourceList)
        {
            if (source.isPlaying)
            {
                source.Stop();
                m_CurrentBGMSource = null;
            }
        }

        return true;
    }

    /// <summary>
    /// Looks up the cue in m_CommonBGMList. A missing key logs through DebugLog and returns false.
    /// </summary>
    public bool PlayCommonBGM(ECommonBGM i_BGMID, bool i_IsLoop = true)
    {
        CSound_BGM.ECueId id;
        if (!m_CommonBGMList.TryGetValue(i_BGMID, out id))
        {
            CMonoSingleton<CAdxManager>.Instance.DebugLog("PlayCommonBGM...i_BGMID is MissMatch m_CommonBGMList...set->" + i_BGMID);
            return false;
        }

        return PlayBGM((int)id, i_IsLoop, null, null);
    }

    /// <summary>
    /// System系SEの再生
    /// </summary>
    /// <param name="i_CueId"></param>
    /// <returns></returns>
    public bool PlaySysSE(int i_CueId)
    {
        if (m_CommonController == null)
        {
            return false;
        }

        if (!IsEffectiveCueId(i_CueId))
        {
            return false;
        }

        if (m_MuteSE)
        {
            return false;
        }

        int id = m_CommonController.Play(i_CueId, 1.0f, false);
        return (0 <= id);
    }


    public bool PlaySysSE(string i_CueReferenceKeyName)
    {
        // Returns false before GetCueId is called when no controller exists.
        return (m_CommonController != null) && PlaySysSE(m_CommonController.GetCueId(i_CueReferenceKeyName));
    }

    /// <summary>
    /// m_CommonController must be set before this is called. While SE is muted it returns false.
    /// </summary>
    public bool IsPlayingSysSE(int i_CueId = -1)
    {
        if (m_MuteSE)
        {
            return false;
        }

        return m_CommonController.IsPlaying(i_CueId);
    }
    #region Scene Audio Listner Control
    /// <summary>
    /// Enables the new listener. A listener registered earlier is replaced without being disabled.
    /// Passing null disables and clears the current one.
    /// </summary>
    public static void RegisSceneAudioListner(CriAtomListener i_Listner)
    {
        if (i_Listner != null)
        {
            s_SceneAudioListner = i_Listner;
            s_SceneAudioListner.enabled = true;
        }
        else
        {
            // 消すのは登録できなかった場合
            UnregisSceneAudioListner();
        }
    }

    /// <summary>
    /// Disables the listener before dropping the reference. Does nothing when none is registered.
    /// </summary>
    public static void UnregisSceneAudioListner()
    {
        if (s_SceneAudioListner != null)
        {
            s_SceneAudioListner.enabled = false;
            s_SceneAudioListner = null;
        }
    }
    #endregion

    /// <summary>
    /// Affects only AddCueSheet(string, ...), which is where this prefix is read.
    /// </summary>
    public void SetSoundUpdatePath(string path)
    {
        m_SoundUpdatePath = path;
    }

    /// <summary>
    /// A null or empty awbFile is passed on as empty, without the prefix. For example, prefix P,
    /// sheet S, acb S.acb and no awb lead to CriAtom.AddCueSheet("PS", "PS.acb", ""). The
    /// unprefixed name is recorded before the CRI call, and a name already recorded returns null.
    /// The new sheet is then registered with CResourceManager.
    /// </summary>
    public CriAtomCueSheet AddCueSheet(string cueSheetName, string acbFile, string awbFile, CriFsBinder binder = null)
    {
        DebugLog("AddCueSheet: " + cueSheetName + "\n" + acbFile + "\n" + awbFile);

        if (awbFile == null)
        {
            awbFile = string.Empty;
        }

        if (m_loadedCueSheetList.Contains(cueSheetName))
        {
            DebugLog("AddCueSheet...既に追加済のキューシートを追加しようとしました：" + cueSheetName);
            return null;
        }
        m_loadedCueSheetList.Add(cueSheetName);

        var sheet = CriAtom.AddCueSheet(m_SoundUpdatePath + cueSheetName, m_SoundUpdatePath + acbFile, awbFile == string.Empty ? string.Empty : m_SoundUpdatePath + awbFile, binder);
        CMonoSingleton<CResourceManager>.Instance.RegisterSoundUpdate(sheet);
        return sheet;
    }

    /// <summary>
    /// Records the resolved name, then adds the sheet under that name with the paths exactly as
    /// given. A name already recorded returns null.
    /// </summary>
    public CriAtomCueSheet AddCueSheet(int cueSheet, string acbFile, string awbFile, CriFsBinder binder = null)
    {
        if (awbFile == null)
        {
            awbFile = string.Empty;
        }

        // Auto-add must stay off here. With it on, the lookup would call AddCueSheetType, which
        // calls back into this method before the name is recorded, so the calls would never end.
        string cueSheetName = GetDefineCueSheetName(cueSheet, false);

        if (m_loadedCueSheetList.Contains(cueSheetName))
        {
            //追加済みだったら再登録しない
            return null;
        }
        m_loadedCueSheetList.Add(cueSheetName);

        CriAtomCueSheet cueSheetObj = null;
        {
            cueSheetObj = CriAtom.AddCueSheet(cueSheetName, acbFile, awbFile, binder);
        }
        CMonoSingleton<CResourceManager>.Instance.RegisterSoundUpdate(cueSheetObj);
        return cueSheetObj;
    }

    /// <summary>
    /// The folder is chosen in priority order. Streaming assets come first, when the .acb file is
    /// visible there or the sheet is listed in StreaminAssetFiles. The install target path comes
    /// next, and CResourceManager.SoundUrl last. The .acb and optional .awb are joined to that
    /// folder and passed to AddCueSheet(int, ...). The type must be in CSoundDefine's table.
    /// </summary>
    public CriAtomCueSheet AddCueSheetType(int cueSheetType, bool useStreamingAssetsFlag = true)
    {
        CueSheetInfo info = CSoundDefine.GetCueSheetInfo(cueSheetType);

        //streamingAssetsPath はAndroidではURLになる為、AddCueSheetできない

        string localpath = System.IO.Path.Combine(CriWare.installTargetPath, info.m_CueSheetName + ".acb");
        // The existence check uses Unity's streaming assets folder, while a sheet found there is
        // loaded through CriWare.streamingAssetsPath.
        string streamingpath = System.IO.Path.Combine(Application.streamingAssetsPath, info.m_CueSheetName + ".acb");

        string path;
        if ((System.IO.File.Exists(streamingpath) == true) || (StreaminAssetFiles.Contains(info.m_CueSheetName) == true))
        {
            path = CriWare.streamingAssetsPath;
        }
        else if (System.IO.File.Exists(localpath) == true)     //ローカルにあったらそこから読み込む
        {
            path = CriWare.installTargetPath;
        }
        else
        {
            path = CMonoSingleton<CResourceManager>.Instance.SoundUrl;
        }

        string acbpath = System.IO.Path.Combine(path, info.m_CueSheetName + ".acb");
        string awbpath = GetAwbFileName(cueSheetType);
        if (awbpath != null)
        {
            awbpath = System.IO.Path.Combine(path, awbpath);
        }

        return AddCueSheet(cueSheetType, acbpath, awbpath, null);
    }

    public void RemoveCueSheet(int cueSheet)
    {
        // The name is resolved with auto-add on, then removed from CRI and from the loaded list.
        // Sheets removed through this overload are not unregistered from CResourceManager.
        string cueSheetName = GetDefineCueSheetName(cueSheet, true);

        if (!m_loadedCueSheetList.Contains(cueSheetName))
        {
            //CueSheetが登録されていない状態でもこのメソッドを通ることがある為、警告は出さない
            DebugLog("RemoveCueSheet...追加されていないキューシートを削除しようとしました：" + cueSheet);
            return;
        }

        CriAtom.RemoveCueSheet(cueSheetName);
        m_loadedCueSheetList.Remove(cueSheetName);
    }


    public void RemoveCueSheet(string cueSheetName)
    {
        // A name that is not loaded only logs. A loaded one is unregistered from CResourceManager
        // before being removed from CRI and from the list.
        if (!m_loadedCueSheetList.Contains(cueSheetName))
        {
            //CueSheetが登録されていない状態でもこのメソッドを通ることがある為、警告は出さない
            DebugLog("RemoveCueSheet...追加されていないキューシートを削除しようとしました：" + cueSheetName);
            return;
        }

        CMonoSingleton<CResourceManager>.Instance.UnregisterSoundUpdate(cueSheetName);

        CriAtom.RemoveCueSheet(cueSheetName);
        m_loadedCueSheetList.Remove(cueSheetName);
    }

    //プレイヤーのバージョンアップ(=キャラのキューシートが再利用できない状態)を考慮して該当キャラのキューシートを全て削除する
    public void RemoveCueSheet_AllCharacter()
    {
        // The sheet types kept are 0, 10, 20, 30, 40, 50 and 60, resolved without auto-adding. A
        // type missing from the table gives null, which matches no loaded name.
        string[] defaultCueSheet = new string[]{
                GetDefineCueSheetName(0, false),
                GetDefineCueSheetName(10, false),
                GetDefineCueSheetName(20, false),
                GetDefineCueSheetName(30, false),
                GetDefineCueSheetName(40, false),
                GetDefineCueSheetName(50, false),
                GetDefineCueSheetName(60, false)
                };

        // Iterates over a copy because RemoveCueSheet removes from m_loadedCueSheetList. Iterating
        // the live list would throw InvalidOperationException on the next step.
        List<string> removeLoadedCueSheetList = new List<string>(GetLoadedCueSheetList());

        foreach (string removeLoadedCueSheet in removeLoadedCueSheetList)
        {
            //登録を削除して良いか？
            bool doRemoveFlag = true;

            foreach (string defaultCDN in defaultCueSheet)
            {
                if (removeLoadedCueSheet == defaultCDN)
                {
                    //"デフォルト"指定しているキューシートであるならば、削除してはいけない
                    doRemoveFlag = false;
                    break;
                }
            }

            if (doRemoveFlag)
            {
                // Every other loaded sheet, update sheets included, goes through
                // RemoveCueSheet(string), which also unregisters it from CResourceManager.
                RemoveCueSheet(removeLoadedCueSheet);
            }
        }
    }

    /// <summary>
    /// Registers the ACF file with no binder, then adds the sheet through AddCueSheet(int, ...), so
    /// an already recorded sheet is not added again.
    /// </summary>
    public void AddData(string acfFilePath, string acbFilePath, string awbFilePath, int cueSheet)
    {
        DebugLog("AddData");

        //登録（１回のみで良い）
        CriAtomEx.RegisterAcf(null, acfFilePath);

        AddCueSheet(cueSheet, acbFilePath, awbFilePath, null);

        DebugLog("RegisterAcfAcb. " + System.IO.Path.GetFileName(acfFilePath) + ", " + System.IO.Path.GetFileName(acbFilePath) + ". cueSheet==" + cueSheet);
    }

    /// <summary>
    /// Removes the sheet first, then unregisters the ACF. The closing log resolves the name again
    /// without auto-adding.
    /// </summary>
    public void RemoveData(int cueSheet)
    {
        RemoveCueSheet(cueSheet);
        CriAtomEx.UnregisterAcf();

        DebugLog("UnregisterAcf and RemoveCueSheet==" + GetDefineCueSheetName(cueSheet, false));
    }

    public void DebugLog(string message)
    {
        if (m_OnDebugLog)
        {
            Debug.Log(message);
        }
    }


    /// <summary>
    /// Copy of the SE list size, refreshed every frame by Update. As a public field it shows in the
    /// inspector.
    /// </summary>
    public int m_seMngCount = 0;
    void Update()
    {
        m_seMngCount = m_seMngList.Count;
    }


    #region BGM Change

    /// <summary>
    /// Cue ids that GetSheetType assigns to sheet type 60 instead of dividing them. For example,
    /// 10012 would otherwise give 10.
    /// </summary>
    static List<int> defaultSystemCue = new List<int>
    {
        10012,
        10013,
        10014,
        10016,
    };

    /// <summary>
    /// A rule edited in the inspector: when story StoryId reaches wave WaveId, CheckSoundChangeWave
    /// switches the BGM to CueId.
    /// </summary>
    [System.Serializable]
    public class ChangeSoundInfo
    {
        public int StoryId;
        public int WaveId;
        public int CueId;
    }

    [SerializeField]
    List<ChangeSoundInfo> ChangeSoundInfoList;

    /// <summary>
    /// Story ids of 0 or below return at once. Otherwise the first rule matching both story and
    /// wave plays its cue through PlayBGM, which leaves a cue that is already playing untouched.
    /// </summary>
    public void CheckSoundChangeWave(int storyId, int waveCount)
    {
        //Tutorial
        if(storyId <= 0)
        {
            return;
        }

        foreach (var element in ChangeSoundInfoList)
        {
            if(element.StoryId == storyId && element.WaveId == waveCount)
            {
                PlayBGM(element.CueId, true);
                break;
            }
        }
    }

    /// <summary>
    /// Returns false as soon as any rule names this story, and true when none does. An empty or
    /// all-unrelated list gives true.
    /// </summary>
    public bool IsChangeLastMinsBGM(int storyId)
    {
        var result = true;
        foreach (var element in ChangeSoundInfoList)
        {
            if (element.StoryId == storyId)
            {
                result = false;
                break;
            }
        }

        return result;
    }
    #endregion
}
