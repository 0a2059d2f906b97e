/*
 * Runs a sound test screen: a scrolling list shows the cues of one cue sheet at a time. A dropdown
 * picks the sheet from a fixed table, a second dropdown, an order button and a loop filter sort
 * the list, and a toggle group sets its column count. Pressing an item plays BGM, or plays SE
 * either plainly or at a movable 3D source, and marks the item as playing; the end-of-play
 * callback clears that mark once no copy of the cue is still sounding. Three sliders with mute
 * buttons set category volumes on the audio manager. Init must run before anything else, and
 * Finish writes the volumes and mutes to save data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CUISoundTest : AUIScene
{
    /// <summary>
    /// An "as" cast, so this is null whenever the scene held in s_Current is not a CUISoundTest.
    /// </summary>
    public static CUISoundTest Current { get { return s_Current as CUISoundTest; } }

    [SerializeField]
    private Canvas m_Canvas = null;

    /// <summary>
    /// Found among this object's children in Init_ScrollController; every list controller is added
    /// as a component on its GameObject.
    /// </summary>
    private CScrollEx m_scrollEx = null;

    [SerializeField]
    private Dropdown m_CueSheetDropDown = null;

    [SerializeField]
    private Dropdown m_SortDropDown = null;

    /// <summary>
    /// Not serialized: Init_VolumeController takes it as the parent of the first slider parent.
    /// </summary>
    private GameObject m_VolumeOptionWindow = null;

    /// <summary>
    /// Set by Finish and reset by Init; it is only read by the log line in CallBack_PlayEnd.
    /// </summary>
    private bool m_finisFlag = false;

    private bool m_onDestroyFlag = false;


    [SerializeField]
    private Transform m_seParent = null;

    [SerializeField]
    private GameObject m_3dOpionWindow = null;

    /// <summary>
    /// The marker image named "SoundPosImage", found in Init_3dOptionSlider and moved in screen
    /// space by the 3D position sliders.
    /// </summary>
    private GameObject m_SoundPosObject = null;

    [SerializeField]
    private Toggle m_loopFilter = null;

    [SerializeField]
    private ToggleGroup m_dispModeToggleGroup = null;

    /// <summary>
    /// Selects the Simple controller classes instead of the full ones in both Init_ScrollController
    /// and SetScrollController.
    /// </summary>
    [SerializeField]
    private bool m_simpleDispModeFlag = true;

    /// <summary>
    /// Dropdown index i selects entry i. Indices 0 to 4 each get their own controller, and dropdown
    /// value * 10 equals their entry (index 3 gives 30). Every entry from 1010 up is shared by one
    /// voice controller whose SheetType is rewritten to the chosen entry.
    /// </summary>
    private readonly int[] m_CueSheetList =
    {
        0,
        10,
        20,
        30,
        40,
        1010,
        1020,
        1030,
        1040,
        1050,
        1060,
        1070,
        1080,
        1090,
        1100,
        1110,
        1120,
        1130,
        1140,
        1150,
        1160,
        10101,
        19901,
    };

    /// <summary>
    /// Built in Init_ScrollController in table order. With this table it holds six controllers, the
    /// five fixed ones at indices 0 to 4 and the shared voice controller at index 5, which is what
    /// m_currentController relies on.
    /// </summary>
    private List<CSoundTest_ScrollExItemControllerBase> m_scrollExItemControlleList = new List<CSoundTest_ScrollExItemControllerBase>();

    /// <summary>
    /// 昇順でソートする方か.
    /// </summary>
    private bool m_SortAscendingFlag = true;

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// True only while a GameObject named "CRIWARE" exists in the scene, since GameObject.Find
    /// returns null when none matches.
    /// </summary>
    private bool isEffective
    {
        get { return (GameObject.Find("CRIWARE") != null); }
    }

    /// <summary>
    /// Returns the first index whose entry is at least 1010, which is 5 for the current table, and
    /// 0 if there is none. This is also where the shared voice controller sits in the controller
    /// list.
    /// </summary>
    private int GetVoice01DropDownValue()
    {
        for (int i = 0; i < m_CueSheetList.Length; i++)
        {
            if (m_CueSheetList[i] >= 1010) return i;
        }
        return 0;
    }

    protected virtual void Start()
    {
        if (!this.isEffective){ return; }
    }
    
    /// <summary>
    /// Asks the audio manager which sheet type the cue belongs to and returns the first controller
    /// with that SheetType. For a voice cue, a match exists only while the shared controller's
    /// SheetType equals that cue's sheet; otherwise this returns null.
    /// </summary>
    private CSoundTest_ScrollExItemControllerBase GetController(int cueId)
    {
        int type = CMonoSingleton<CAdxManager>.Instance.GetSheetType(cueId);

        foreach (var item in m_scrollExItemControlleList)
        {
            if (type == item.SheetType) return item;
        }
        
        return null;
    }


    /// <summary>
    /// This getter has a side effect. Example: dropdown value 7 is at least 5, so id becomes 5 and
    /// the voice controller's SheetType is set to m_CueSheetList[7] = 1030 before it is returned.
    /// Dropdown value 2 simply returns list entry 2.
    /// </summary>
    private CSoundTest_ScrollExItemControllerBase m_currentController
    {
        get
        {
            int id = m_CueSheetDropDown.value;

            int index = GetVoice01DropDownValue();

            if (id >= index)
            {
                id = index;
                m_scrollExItemControlleList[id].SheetType = m_CueSheetList[m_CueSheetDropDown.value];
            }

            return m_scrollExItemControlleList[id];
        }
    }

    /// <summary>
    /// Three parents, one per volume category; index i is cast to CAdxManager.CategoryType, so the
    /// inspector order must match that enum.
    /// </summary>
    [SerializeField]
    private GameObject[] m_sliderParentList = new GameObject[3];
    private CSliderSet[] m_sliderSetList = new CSliderSet[3];

    /// <summary>
    /// Toggled by OnPress_3dEffective; chooses between PlaySE3D at the source position and plain
    /// PlaySE in OnPress_CueButton.
    /// </summary>
    private bool m_Use3dPositioning = true;

    /// <summary>
    /// Filled by Init_3dOptionSlider: the horizontal slider drives world X and the vertical one
    /// drives world Z.
    /// </summary>
    private Option3dPosControllerSet m_optionSlider_x = new Option3dPosControllerSet();
    private Option3dPosControllerSet m_optionSlider_z = new Option3dPosControllerSet();

    /// <summary>
    /// スクロール制御の初期化.
    /// </summary>
    private void Init_ScrollController()
    {
        // Takes the first CScrollEx on this object or its children; GetComponentInChildren skips
        // inactive objects.
        m_scrollEx = this.gameObject.GetComponentInChildren<CScrollEx>();

        foreach (int cueId in m_CueSheetList)
        {
            CSoundTest_ScrollExItemControllerBase ScrollExItemController = null;

            // Each branch adds one component per fixed sheet. The Simple and full variants share
            // the same case layout, so keep both switches in step when adding a sheet.
            if (!m_simpleDispModeFlag)
            {
                switch (cueId)
                {
                    case 0:
                        ScrollExItemController = m_scrollEx.gameObject.AddComponent<CSoundTest_ScrollExItemController_BGM>();
                        break;
                    case 10:
                        ScrollExItemController = m_scrollEx.gameObject.AddComponent<CSoundTest_ScrollExItemController_System>();
                        break;
                    case 20:
                        ScrollExItemController = m_scrollEx.gameObject.AddComponent<CSoundTest_ScrollExItemController_Character>();
                        break;
                    case 30:
                        ScrollExItemController = m_scrollEx.gameObject.AddComponent<CSoundTest_ScrollExItemController_Weapon>();
                        break;
                    case 40:
                        ScrollExItemController = m_scrollEx.gameObject.AddComponent<CSoundTest_ScrollExItemController_Object>();
                        break;
                    default:
                        // Only the first voice entry adds the voice controller. Later voice
                        // entries find it already attached, leave the local variable null, and so
                        // add nothing to the list.
                        if (m_scrollEx.GetComponent<CSoundTest_ScrollExItemController_CharaVoice>() == null)
                        {
                            ScrollExItemController = m_scrollEx.gameObject.AddComponent<CSoundTest_ScrollExItemController_CharaVoice>();
                        }
                        break;
                }
            }
            else
            {
                switch (cueId)
                {
                    case 0:
                        ScrollExItemController = m_scrollEx.gameObject.AddComponent<CSoundTest_ScrollExItemControllerSimple_BGM>();
                        break;
                    case 10:
                        ScrollExItemController = m_scrollEx.gameObject.AddComponent<CSoundTest_ScrollExItemControllerSimple_System>();
                        break;
                    case 20:
                        ScrollExItemController = m_scrollEx.gameObject.AddComponent<CSoundTest_ScrollExItemControllerSimple_Character>();
                        break;
                    case 30:
                        ScrollExItemController = m_scrollEx.gameObject.AddComponent<CSoundTest_ScrollExItemControllerSimple_Weapon>();
                        break;
                    case 40:
                        ScrollExItemController = m_scrollEx.gameObject.AddComponent<CSoundTest_ScrollExItemControllerSimple_Object>();
                        break;
                    default:
                        if (m_scrollEx.GetComponent<CSoundTest_ScrollExItemControllerSimple_CharaVoice>() == null)
                        {
                            ScrollExItemController = m_scrollEx.gameObject.AddComponent<CSoundTest_ScrollExItemControllerSimple_CharaVoice>();
                        }
                        break;
                }
            }

            if (ScrollExItemController != null)
            {
                m_scrollExItemControlleList.Add(ScrollExItemController);
            }
        }

        // m_horizontalNum must already be set by Init_DispMode, because the controllers read it
        // during Init.
        foreach (var controller in m_scrollExItemControlleList)
        {
            controller.horizontalNum = m_horizontalNum;
            controller.Init();
            // Only controllers whose SheetType is 0 stay enabled; the others wait until
            // SetScrollController enables the one matching the selection.
            controller.enabled = (controller.SheetType == 0);
        }

        m_scrollEx.enabled = true;
    }

    /// <summary>
    /// UI（キューシート情報のドロップダウン）の初期化.
    /// </summary>
    private void Init_CueSheetDrowDown()
    {
        // Option labels read "index, sheet name". Only the caption is set here; the dropdown value
        // is not reset.
        m_CueSheetDropDown.options.Clear();
        m_CueSheetDropDown.captionText.text = string.Empty;

        for (int i = 0; i < m_CueSheetList.Length; i++)
        {
            m_CueSheetDropDown.options.Add(new Dropdown.OptionData(i.ToString() + ", " + CMonoSingleton<CAdxManager>.Instance.GetDefineCueSheetName(m_CueSheetList[i])));
        }

        m_CueSheetDropDown.captionText.text = m_CueSheetDropDown.options[0].text;

        // On every selection change, all character cue sheets are first removed from the audio
        // manager, and then the list is reloaded and re-sorted for the new index.
        m_CueSheetDropDown.onValueChanged.AddListener(
                    i_Index =>
                    {
                        CMonoSingleton<CAdxManager>.Instance.RemoveCueSheet_AllCharacter();
                        this.SetSortType();
                    }
                );
    }

    /// <summary>
    /// 現在設定されているSheetIdと比較し、
    /// ItemControllerのアタッチが間違っていれば再アタッチ。
    /// </summary>
    private void SetScrollController()
    {
        // Example: dropdown value 6 gives 60, which is above 40, so the voice branch sets the
        // shared controller's SheetType to m_CueSheetList[6] = 1020. Values 0 to 4 give 0 to 40
        // and fall through to the switches below.
        int currentSheetId = m_CueSheetDropDown.value * 10;

        if (currentSheetId > 40)
        {
            // Finds the shared voice controller, the only one with SheetType of at least 1010, and
            // stops after the first match.
            foreach (var item in m_scrollExItemControlleList)
            {
                if (item.SheetType >= 1010)
                {
                    item.SheetType = m_CueSheetList[m_CueSheetDropDown.value];
                    item.simpleDisp = m_simpleDispModeFlag;
                    m_scrollEx.ChangeController<CSoundTest_ScrollExItemControllerSimple_CharaVoice>();
                    m_scrollEx.UpdateAllItem();
                    item.enabled = true;
                    break;
                }
            }
            //キャラボイスの場合
            return;
        }

        if (!m_simpleDispModeFlag)
        {
            switch (currentSheetId)
            {
                case 0:
                    m_scrollEx.ChangeController<CSoundTest_ScrollExItemController_BGM>();
                    break;
                case 10:
                    m_scrollEx.ChangeController<CSoundTest_ScrollExItemController_System>();
                    break;
                case 20:
                    m_scrollEx.ChangeController<CSoundTest_ScrollExItemController_Character>();
                    break;
                case 30:
                    m_scrollEx.ChangeController<CSoundTest_ScrollExItemController_Weapon>();
                    break;
                case 40:
                    m_scrollEx.ChangeController<CSoundTest_ScrollExItemController_Object>();
                    break;
                default:
                    m_scrollEx.ChangeController<CSoundTest_ScrollExItemController_CharaVoice>();
                    break;
            }
        }
        else
        {
            switch (currentSheetId)
            {
                case 0:
                    m_scrollEx.ChangeController<CSoundTest_ScrollExItemControllerSimple_BGM>();
                    break;
                case 10:
                    m_scrollEx.ChangeController<CSoundTest_ScrollExItemControllerSimple_System>();
                    break;
                case 20:
                    m_scrollEx.ChangeController<CSoundTest_ScrollExItemControllerSimple_Character>();
                    break;
                case 30:
                    m_scrollEx.ChangeController<CSoundTest_ScrollExItemControllerSimple_Weapon>();
                    break;
                case 40:
                    m_scrollEx.ChangeController<CSoundTest_ScrollExItemControllerSimple_Object>();
                    break;
                default:
                    m_scrollEx.ChangeController<CSoundTest_ScrollExItemControllerSimple_CharaVoice>();
                    break;
            }
        }

        // Only the controller for the chosen fixed sheet stays enabled; the voice controller's
        // SheetType is at least 1010, so it never equals 0 to 40 and is disabled here.
        foreach (var item in m_scrollExItemControlleList)
        {
            item.enabled = (item.SheetType == currentSheetId);
        }
    }

    /// <summary>
    /// 昇順/降順の切り替え.
    /// </summary>
    /// <param name="buttonText"></param>
    public void OnPress_SortOrderChange(Text buttonText)
    {
        // The button label holds the state: a label reading ascending switches to descending, and
        // any other text switches to ascending. SetSortType then re-sorts using the new flag.
        if (buttonText.text != "昇順")
        {
            buttonText.text = "昇順";
            m_SortAscendingFlag = true;
        }
        else
        {
            buttonText.text = "降順";
            m_SortAscendingFlag = false;
        }

        this.SetSortType();
    }

    /// <summary>
    /// UI(リストのソート方法ドロップダウン)の初期化.
    /// </summary>
    private void Init_SortDrowDown()
    {
        m_SortDropDown.options.Clear();
        m_SortDropDown.captionText.text = string.Empty;

        // Two options whose index is cast to SortTypes. SetSortType casts the dropdown value the
        // same way, so option order must follow the enum values.
        for (int i = 0; i < 2; i++)
        {
            m_SortDropDown.options.Add(new Dropdown.OptionData(i.ToString() + ", " + CSoundTest_ScrollExItemControllerBase.GetSortTypeName((CSoundTest_ScrollExItemControllerBase.SortTypes)i)));
        }

        m_SortDropDown.captionText.text = m_SortDropDown.options[0].text;

        m_SortDropDown.onValueChanged.AddListener(
            i_Index =>
            {
                this.SetSortType();
            }
        );
    }

    /// <summary>
    /// 現在のリストをソートし、表示一覧に反映させる。
    /// </summary>
    private void SetSortType()
    {
        // Reading m_currentController here already rewrites the voice controller's SheetType when
        // a voice index is selected.
        if (m_currentController == null)
        {
            return;
        }

        // For a voice sheet the item data is rebuilt with SetItemData, because the shared
        // controller may still hold the previous voice sheet's cues.
        if (m_currentController.SheetType >= 1010)
        {
            int currentSheetId = m_CueSheetDropDown.value * 10;

            if (currentSheetId > 40)
            {
                foreach (var item in m_scrollExItemControlleList)
                {
                    if (item.SheetType >= 1010)
                    {
                        item.SheetType = m_CueSheetList[m_CueSheetDropDown.value];
                        break;
                    }
                }
            }

            m_currentController.SetItemData();
        }

        // Copied on every call so a column count changed by OnValueChange_DispMode takes effect on
        // the next sort.
        m_currentController.horizontalNum = m_horizontalNum;

        // The sort type comes from the sort dropdown, the order from the order button and the loop
        // filter from the toggle. The scroll view is then switched to the matching controller.
        m_currentController.ItemDataSort((CSoundTest_ScrollExItemControllerBase.SortTypes)m_SortDropDown.value, m_SortAscendingFlag,
                                            m_loopFilter.isOn);

        this.SetScrollController();
    }

    /// <summary>
    /// 音量調整スライダーの初期化
    /// </summary>
    private void Init_VolumeController()
    {
        // The window is activated while the sliders are set up, because GetComponentInChildren
        // skips inactive objects; it is hidden again at the end.
        m_VolumeOptionWindow = m_sliderParentList[0].transform.parent.gameObject;
        m_VolumeOptionWindow.SetActive(true);

        for (int i = 0; i < m_sliderSetList.Length; i++)
        {
            m_sliderSetList[i] = new CSliderSet();
            m_sliderSetList[i].Init(m_sliderParentList[i]);

            // Loads the manager's volume into the slider, then Apply writes it back and labels it.
            // Example: if the slider runs from 0 to 100, a volume of 0.5 gives value 50 and the
            // label "50 %".
            m_sliderSetList[i].m_slider.normalizedValue = CMonoSingleton<CAdxManager>.Instance.GetVolume((CAdxManager.CategoryType)i);
            m_sliderSetList[i].Apply((CAdxManager.CategoryType)i);

            bool muteFlag = CMonoSingleton<CAdxManager>.Instance.GetMute((CAdxManager.CategoryType)i);
            this.SetMuteText(i, muteFlag);
        }

        m_VolumeOptionWindow.SetActive(false);
    }

    /// <summary>
    /// Matches by reference against the three stored sliders; -1 means the slider belongs to none
    /// of them.
    /// </summary>
    private int GetSliderSetIndex(Slider i_slider)
    {
        for (int i = 0; i < m_sliderSetList.Length; i++)
        {
            if (m_sliderSetList[i].IsMatchSlider(i_slider)) return i;
        }
        return -1;
    }

    public void OnValueChange_Slider(Slider i_slider)
    {
        int index = this.GetSliderSetIndex(i_slider);

        if (index != -1)
        {
            // The set index doubles as the category, so slider set i controls
            // CAdxManager.CategoryType i.
            m_sliderSetList[index].Apply((CAdxManager.CategoryType)index);
        }
    }

    public void OnPress_MuteButton(Slider i_slider)
    {
        int index = this.GetSliderSetIndex(i_slider);

        if (index != -1)
        {
            // The label is the toggle state: "ON" (not muted) becomes muted with the label "OFF",
            // and "OFF" becomes unmuted with "ON".
            bool muteFlag = (m_sliderSetList[index].m_muteText.text == "ON") ? true : false;
            this.SetMuteText(index, muteFlag);
            CMonoSingleton<CAdxManager>.Instance.SetMute((CAdxManager.CategoryType)index, muteFlag);
        }
    }

    private void SetMuteText(int index, bool muteFlag)
    {
        m_sliderSetList[index].m_muteText.text = (muteFlag) ? "OFF" : "ON";
    }

    /// <summary>
    /// Runs in Init before Init_VolumeController reads volumes and mutes from the manager.
    /// </summary>
    private void ApplyForSaveData()
    {
        CMonoSingleton<CAdxManager>.Instance.BGMVol = CMonoSingleton<CSaveDataManager>.Instance.UserData.ConfigData.BgmVolume;
        CMonoSingleton<CAdxManager>.Instance.SEVol = CMonoSingleton<CSaveDataManager>.Instance.UserData.ConfigData.SeVolume;
        CMonoSingleton<CAdxManager>.Instance.VOICEVol = CMonoSingleton<CSaveDataManager>.Instance.UserData.ConfigData.VoiceVolume;
        CMonoSingleton<CAdxManager>.Instance.m_MuteBGM = CMonoSingleton<CSaveDataManager>.Instance.UserData.ConfigData.BgmMute;
        CMonoSingleton<CAdxManager>.Instance.m_MuteSE = CMonoSingleton<CSaveDataManager>.Instance.UserData.ConfigData.SeMute;
        CMonoSingleton<CAdxManager>.Instance.m_MuteVOICE = CMonoSingleton<CSaveDataManager>.Instance.UserData.ConfigData.VoiceMute;
    }

    private void ParamToSave()
    {
        var saveDataInstance = CMonoSingleton<CSaveDataManager>.Instance;
        // The settings are written into a copy of the current config, so any fields not set here
        // keep their saved values.
        // The live values are read first: copying a config pushes its saved volumes and mutes to the audio manager.
        var adx = CMonoSingleton<CAdxManager>.Instance;
        float bgmVol = adx.BGMVol, seVol = adx.SEVol, voiceVol = adx.VOICEVol;
        bool bgmMute = adx.m_MuteBGM, seMute = adx.m_MuteSE, voiceMute = adx.m_MuteVOICE;
        var config = new CUserConfigData(saveDataInstance.UserData.ConfigData);

        config.bgmVolume = bgmVol;
        config.seVolume = seVol;
        config.voiceVolume = voiceVol;
        config.bgmMute = bgmMute;
        config.seMute = seMute;
        config.voiceMute = voiceMute;

        // Replaces the stored config with the edited copy and then writes the user data out.
        saveDataInstance.UserData.SetConfigData(config);

        saveDataInstance.SaveUserData();
    }

    public void Init()
    {
        // Clears both flags so a reused scene logs fresh values.
        m_finisFlag = m_onDestroyFlag = false;

        CMonoSingleton<CAdxManager>.Instance.StopBGM();
        this.ApplyForSaveData();

        // Order matters: Init_DispMode sets m_horizontalNum, which Init_ScrollController passes to
        // each controller.
        this.Init_LoopFilter();
        this.Init_DispMode();
        this.Init_ScrollController();

        {
            // If the main camera has no CriAtomListener, a CAudioListener is added in its place.
            var l_listener = Camera.main.gameObject.GetComponent<CriAtomListener>();

            if (l_listener == null)
            {//リスナー持ってない場合は追加
                Camera.main.gameObject.AddComponent<CAudioListener>();
            }

            // Puts the listener on the audio manager's position.
            Camera.main.gameObject.transform.position = CMonoSingleton<CAdxManager>.Instance.transform.position;

            // The dropdown handlers work on the controller list, so they are set up only after
            // Init_ScrollController has filled it.
            this.Init_CueSheetDrowDown();
            this.Init_SortDrowDown();
            this.Init_VolumeController();
            this.Init_3dOptionSlider();
        }
    }

    /// <summary>
    /// Saves the current volumes and mutes, then starts the common out-game menu BGM.
    /// </summary>
    public void Finish()
    {
        m_finisFlag = true;

        ParamToSave();

        CMonoSingleton<CAdxManager>.Instance.PlayCommonBGM(CAdxManager.ECommonBGM.OutGame_Menu);
    }

    protected override void OnDestroy()
    {
        // Set before base.OnDestroy; like m_finisFlag it is only read by CallBack_PlayEnd's log
        // line.
        m_onDestroyFlag = true;

        base.OnDestroy();

        if (!this.isEffective){ return; }
    }

    /// <summary>
    /// Uses the SE parent's position, falling back to the main camera when no parent is assigned.
    /// </summary>
    private Vector3 GetPlaySound3dPosition()
    {
        if (m_seParent != null)
        {
            return m_seParent.transform.position;
        }
        else
        {
            return Camera.main.transform.position;
        }
    }

    public void OnPress_CueButton(CSoundTest_ScrollItem scrollItem)
    {
        // Dropdown index 0 is the BGM sheet; every other index takes the SE path.
        int currentSheetId = m_CueSheetDropDown.value;
        int cueId = scrollItem.m_data.m_CueId;

        if (currentSheetId == 0)
        {
            // Pressing the BGM that is already playing stops it and clears its flag. Any other BGM
            // is started and flagged only if PlayBGM succeeds.
            if (CMonoSingleton<CAdxManager>.Instance.GetCurrentBGM() == cueId)
            {
                CMonoSingleton<CAdxManager>.Instance.StopBGM();

                int count;

                var data = this.GetController(cueId).GetItemData(cueId, out count);
                data.m_PlayFlag = false;
                scrollItem.SetText_PlayFlag(false);
            }
            else
            {
                bool result = CMonoSingleton<CAdxManager>.Instance.PlayBGM(cueId,
                                            this.gameObject,
                                            CallBack_PlayEnd
                                            );

                if (result)
                {
                    int count;
                    var data = m_currentController.GetItemData(cueId, out count);
                    data.m_PlayFlag = true;
                    scrollItem.SetText_PlayFlag(true);
                }
                else
                {
                    return;
                }
            }
        }
        else
        {
            bool result = true;

            // Holding Q while pressing a playing SE stops it and returns. Without Q, each press
            // starts another instance, which is why CallBack_PlayEnd counts the players still
            // sounding.
            if (Input.GetKey(KeyCode.Q))
            {
                if (CMonoSingleton<CAdxManager>.Instance.IsPlayingSE(cueId))
                {
                    CMonoSingleton<CAdxManager>.Instance.StopSE(cueId);

                    result = false;
                }
            }

            if (!result)
            {
                return;
            }

            if (m_Use3dPositioning)
            {
                // Plays at the current source position under m_seParent, which the 3D sliders
                // move.
                result = CMonoSingleton<CAdxManager>.Instance.PlaySE3D(m_seParent,
                                                cueId,
                                                GetPlaySound3dPosition(),
                                                 this.gameObject,
                                                 CallBack_PlayEnd
                                                 );
            }
            else
            {
                result = CMonoSingleton<CAdxManager>.Instance.PlaySE(cueId,
                                                this.gameObject,
                                                CallBack_PlayEnd
                                                );
            }

            if (!result)
            {
                return;
            }

            int count;
            var l_data = m_currentController.GetItemData(cueId, out count);
            // The label is set even when the current controller holds no data for this cue.
            if (l_data != null)
            {
                l_data.m_PlayFlag = true;
            }
            scrollItem.SetText_PlayFlag(true);
        }
    }

    private void CallBack_PlayEnd(int cueId)
    {
        Debug.Log("CallBack_PlayEnd...m_onDestroyFlag==" + m_onDestroyFlag + ", m_finisFlag==" + m_finisFlag);

        int count = 0;

        // Returns early when no controller owns the cue's sheet type, such as a voice cue whose
        // sheet is no longer loaded into the shared controller.
        CSoundTest_ScrollExItemControllerBase controller = GetController(cueId);

        if (controller == null)
        {
            return;
        }

        // For SE, the flag is kept while any player under m_seParent still plays this cue.
        // Example: a cue pressed twice whose first copy ends leaves one player sounding, so
        // nothing changes.
        if (controller.SheetType != 0)
        {
            int playBackNum = 0;

            var srcPlayers = m_seParent.GetComponentsInChildren<CAdxSourceWrapper>();
            foreach (var player in srcPlayers)
            {
                if (player.playCueId == cueId && player.isPlaying)
                {
                    playBackNum++;
                }
            }

            if (playBackNum >= 1)
            {
                return;
            }
        }

        {
            // When the default lookup finds nothing, the overload with false is tried, and its
            // result is used without a null check.
            var data = controller.GetItemData(cueId, out count);

            if (data == null)
            {
                count = 0;
                controller.GetItemData(cueId, out count, false).m_PlayFlag = false;
            }
            else
            {
                data.m_PlayFlag = false;
                if (controller == m_currentController)
                {
                    // The item index divided by the column count gives its row. Example: item 7
                    // with 3 columns refreshes row 2. Rows are redrawn only when the controller is
                    // the one being shown.
                    m_scrollEx.UpdateItem(count / m_currentController.horizontalNum);
                }
            }

        }
    }

    public void OnPress_AllStopButton()
    {
        int cueId = 0;
        int dataCount = 0;

        int currentBGM = CMonoSingleton<CAdxManager>.Instance.GetCurrentBGM();
        // GetCurrentBGM returns -1 when no BGM is playing.
        if (currentBGM != -1)
        {
            CMonoSingleton<CAdxManager>.Instance.StopBGM();
            var controller = GetController(currentBGM);
            var data = controller.GetItemData(currentBGM, out dataCount);
            if (data == null)
            {
                controller.GetItemData(currentBGM, out dataCount, false).m_PlayFlag = false;
            }
            else
            {
                data.m_PlayFlag = false;
                if (controller == m_currentController)
                {
                    m_scrollEx.UpdateItem(dataCount / m_currentController.horizontalNum);
                }
            }
        }

        // Each sounding player is stopped one by one so that its item flag and row can be cleared
        // too.
        var srcPlayers = m_seParent.GetComponentsInChildren<CAdxSourceWrapper>();
        foreach (var player in srcPlayers)
        {
            if (player.isPlaying)
            {
                cueId = player.playCueId;
                player.Stop();

                var controller = GetController(cueId);
                var data = controller.GetItemData(cueId, out dataCount);
                if (data == null)
                {
                    dataCount = 0;
                    controller.GetItemData(cueId, out dataCount, false).m_PlayFlag = false;
                }
                else
                {
                    data.m_PlayFlag = false;
                    if (controller == m_currentController)
                    {
                        m_scrollEx.UpdateItem(dataCount / m_currentController.horizontalNum);
                    }
                }
            }
        }

        // Called after the per-player loop, so the flags are already cleared by then.
        CMonoSingleton<CAdxManager>.Instance.StopSE_All(false);

    }

    public void OnPress_VolumeOptionButton()
    {
        // The volume and 3D windows are mutually exclusive: opening one hides the other.
        m_VolumeOptionWindow.SetActive(!m_VolumeOptionWindow.activeSelf);

        if (m_VolumeOptionWindow.activeSelf && m_3dOpionWindow.activeSelf) m_3dOpionWindow.SetActive(false);
    }

    public void OnPress_3dOptionButton()
    {
        m_3dOpionWindow.SetActive(!m_3dOpionWindow.activeSelf);

        if (m_3dOpionWindow.activeSelf && m_VolumeOptionWindow.activeSelf) m_VolumeOptionWindow.SetActive(false);
    }

    /// <summary>
    /// Zeroes both sliders, moves the marker to the handle positions, and places the sound source
    /// at world X and Z 0 while keeping its height.
    /// </summary>
    public void OnPress_Reset3dPosition()
    {
        // Slider
        m_optionSlider_x.m_Slider.value = 0f;
        m_optionSlider_x.SetValueText();
        m_optionSlider_z.m_Slider.value = 0f;
        m_optionSlider_z.SetValueText();
       
        // SoundPos
        m_SoundPosObject.transform.position = new Vector3(m_optionSlider_x.GetPos()
                                                         , m_SoundPosObject.transform.position.y
                                                         , m_optionSlider_z.GetPos()
                                                         );
        
        // SoundObject
        m_seParent.transform.position = new Vector3(m_optionSlider_x.m_Slider.value
                                                   , m_seParent.transform.position.y
                                                   , m_optionSlider_z.m_Slider.value
                                                   );
    }


    public enum DirectionType
    {
        X = 0, 
        Z = 1,
    }

    /// <summary>
    /// Horizontal sliders map to X; vertical ones, whether bottom-to-top or top-to-bottom, map to
    /// Z.
    /// </summary>
    public DirectionType Get3DPosSliderDirectionType(Slider i_Slider)
    {
        if( i_Slider.direction == Slider.Direction.LeftToRight
         || i_Slider.direction == Slider.Direction.RightToLeft)
        {
            return DirectionType.X;
        }
        return DirectionType.Z;
    }

    /// <summary>
    /// Groups one 3D position slider with its value label and its handle image.
    /// </summary>
    public class Option3dPosControllerSet
    {
        public Slider m_Slider;
        public Text m_PosText;

        GameObject m_handle;

        /// <summary>
        /// Uses the first Text under the slider as the label. If several images are named "Handle",
        /// the last one found is kept.
        /// </summary>
        public void Init( Slider i_Slider)
        {
            m_Slider = i_Slider;
            m_PosText = i_Slider.GetComponentInChildren<Text>();
            
            Image[] images = i_Slider.GetComponentsInChildren<Image>();
            foreach (Image image in images)
            {
                if(image.name == "Handle")
                {
                    m_handle = image.gameObject;
                }
            }
        }

        /// <summary>
        /// Refreshes the label, then returns the handle's world X for a horizontal slider or its
        /// world Y for a vertical one. The marker therefore moves in screen space, not in world
        /// space.
        /// </summary>
        public float GetPos()
        {
            SetValueText();
            if ( m_Slider.direction == Slider.Direction.LeftToRight
              || m_Slider.direction == Slider.Direction.RightToLeft)
            {
                return m_handle.transform.position.x;
            }
            return m_handle.transform.position.y;
        }

        public void SetValueText()
        {
            // One decimal place, so 3.14159 is shown as "3.1".
            m_PosText.text = m_Slider.value.ToString("F1");
        }
    }

    private void Init_3dOptionSlider()
    {
        // Activated briefly so GetComponentsInChildren finds the sliders and images; if two
        // sliders share a direction, the last one found wins.
        m_3dOpionWindow.SetActive(true);

        Slider[] sliders = m_3dOpionWindow.GetComponentsInChildren<Slider>();
        foreach( Slider slider in sliders )
        {
            if( this.Get3DPosSliderDirectionType(slider) == DirectionType.X)
            {
                m_optionSlider_x.Init(slider);
            }
            else
            {
                m_optionSlider_z.Init(slider);
            }
        }

        Image[] images = m_3dOpionWindow.GetComponentsInChildren<Image>();
        foreach( Image image in images )
        {
            if(image.name == "SoundPosImage")
            {
                m_SoundPosObject = image.gameObject;
            }
        }

        m_3dOpionWindow.SetActive(false);
    }

    /// <summary>
    /// 再生位置のOption_Sliderが変更されたとき.
    /// </summary>
    /// <param name="i_Slider"></param>
    public void OnValueChange_3dPosSlider( Slider i_Slider )
    {
        Vector3 pos = m_SoundPosObject.transform.position;

        // The Z slider moves the marker along screen Y, while the sound source below moves along
        // world Z.
        if(this.Get3DPosSliderDirectionType(i_Slider) == DirectionType.X)
        {
            pos.x = m_optionSlider_x.GetPos();
        }
        else
        {
            pos.y = m_optionSlider_z.GetPos();
        }

        // The source takes the raw slider values as world X and Z and keeps its own height.
        m_SoundPosObject.transform.position = pos;

        //音声再生オブジェクトの位置反映
        m_seParent.transform.position = new Vector3( m_optionSlider_x.m_Slider.value
                                                   , m_seParent.transform.position.y
                                                   , m_optionSlider_z.m_Slider.value
                                                   ) ;
    }

    /// <summary>
    /// スライダーに座標情報を反映させる。
    /// </summary>
    /// <param name="i_Value_x"></param>
    /// <param name="i_Value_z"></param>
    public void SetSliderValue( float i_Value_x, float i_Value_z )
    {
        // Inputs are fractions of each slider's range. The sound source moves, but the marker
        // image is not updated here.
        m_optionSlider_x.m_Slider.normalizedValue = i_Value_x;
        m_optionSlider_x.SetValueText();

        m_optionSlider_z.m_Slider.normalizedValue = i_Value_z;
        m_optionSlider_z.SetValueText();

        //音声再生オブジェクトの位置反映
        m_seParent.transform.position = new Vector3(m_optionSlider_x.m_Slider.value
                                                   , m_seParent.transform.position.y
                                                   , m_optionSlider_z.m_Slider.value
                                                   ) ;
    }

    public void OnPress_3dEffective(Text i_ButtonText)
    {
        m_Use3dPositioning = !m_Use3dPositioning;

        // The label reads enabled while 3D positioning is on and disabled while it is off.
        i_ButtonText.text = !m_Use3dPositioning ? "無効" : "有効";
    }

    private void Init_LoopFilter()
    {
        m_loopFilter.onValueChanged.AddListener
        (
            i_IsOn =>
            {
                // The loop filter is applied inside ItemDataSort, so any toggle change re-sorts
                // the list.
                this.OnValueChange_LoopFilter();
            }
        );
    }

    private void OnValueChange_LoopFilter()
    {
        this.SetSortType();
    }

    void Init_DispMode()
    {
        // The first toggle that is on sets the column count from its name, for example a toggle
        // named "3" gives 3 columns. Any further toggles that are on are switched off.
        // Convert.ToInt32 throws if the name is not a number.
        Toggle[] toggles = m_dispModeToggleGroup.gameObject.GetComponentsInChildren<Toggle>();
        bool existEnabled = false;
        foreach ( Toggle toggle in toggles )
        {
            if( toggle.isOn )
            {
                if(!existEnabled)
                {
                    existEnabled = true;
                    //マジックナンバー注意
                    m_horizontalNum = System.Convert.ToInt32(toggle.name);
                }
                else
                {
                    toggle.isOn = false;
                }
            }
        }
    }

    /// <summary>
    /// Columns per row, starting at 1 when no display-mode toggle is on. It is used to turn an item
    /// index into a row index.
    /// </summary>
    private int m_horizontalNum = 1;

    public void OnValueChange_DispMode( Toggle changeToggle )
    {
        // Toggle groups also fire for the toggle turning off, so only the one turning on is
        // handled, and the list is re-sorted only when the count actually changes.
        if (changeToggle.isOn)
        {
            int horizontalNum = System.Convert.ToInt32(changeToggle.name);
            if (m_horizontalNum != horizontalNum)
            {
                m_horizontalNum = horizontalNum;
                this.SetSortType();
            }
        }
    }

    /// <summary>
    /// Groups one volume slider with its value and mute labels, found by the names "Text_Value" and
    /// "Text_Mute".
    /// </summary>
    private class CSliderSet
    {
        public Slider m_slider; 
        public Text m_volumeText; 
        public Text m_muteText;

        public CSliderSet()
        {
        }

        public void Init( GameObject i_sliderParent)
        {
            m_slider = i_sliderParent.GetComponentInChildren<Slider>();

            Text[] texts = i_sliderParent.GetComponentsInChildren<Text>();
            foreach( Text text in texts ){
                if( text.name == "Text_Value")
                {
                    m_volumeText = text;
                }
                else if( text.name == "Text_Mute")
                {
                    m_muteText = text;
                }
            }
        }

        public void Apply( CAdxManager.CategoryType category )
        {
            // The label shows the slider value truncated to an integer percentage, while the
            // manager receives the normalized value.
            m_volumeText.text = ((int)m_slider.value).ToString() + " %";
            CMonoSingleton<CAdxManager>.Instance.SetVolume(category, m_slider.normalizedValue);
        }

        public bool IsMatchSlider(Slider i_slider)
        {
            return (m_slider == i_slider) ? true : false;
        }
    }
}
