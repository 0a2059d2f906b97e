/*
 * Provides the clan edit form: a motto input, dropdowns for join requirement, location and
 * frequency, and emblem editing. Initialize fills the dropdowns once from CGameInfo_Clan. SetData
 * copies the known keys into m_Data, and RefreshData pushes m_Data into the widgets.
 * GetUpdateValues reads the widgets back into a fresh table of ids and display strings for
 * CClan_MainInformation. Location ids are one-based while the dropdown index is zero-based, so a 1
 * is added or subtracted at each crossing. OnCreateEmblem fills the emblem preview with the
 * current ids and sprites, fetches the emblem list from the server when needed, and opens the
 * emblem window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Pb;

/// <summary>
/// クラン編集情報
/// </summary>
public class CClan_MainInformationEdit : CClan_BaseFrame
{
    #region SERIALIZE FIELD

    /// <summary>
    /// モット-入力
    /// </summary>
    [SerializeField]
    private InputField m_MottoText;

    /// <summary>
    /// 入会条件ドロップダウン
    /// </summary>
    [SerializeField]
    private Dropdown m_JoinDropdown;

    /// <summary>
    /// 活動地域ドロップダウン
    /// </summary>
    [SerializeField]
    private Dropdown m_LocationDropdown;

    /// <summary>
    /// 活動頻度ドロップダウン
    /// </summary>
    [SerializeField]
    private Dropdown m_FrequencyDropdown;

    /// <summary>
    /// エンブレム変更する
    /// </summary>
    [SerializeField]
    private Button m_ChangeEmblem;

    /// <summary>
    /// Message window whose GameObject also carries the ClanEmblemPreviewManager and
    /// ClanEmblemNodeList components that this class reads and fills.
    /// </summary>
    [SerializeField]
    private CUICmnMessageWin createEmblemWindow;

    /// <summary>
    /// Set through SetMainEmblem and SetBgEmblem, and passed to the preview manager as the "before"
    /// emblems in OnCreateEmblem.
    /// </summary>
    private Sprite m_MainEmblem;
    private Sprite m_BgEmblem;

    #endregion
    #region PROTECTE FIELD

    /// <summary>
    /// データ
    /// </summary>
    protected Hashtable m_Data = new Hashtable();

    /// <summary>
    /// 初期化済?
    /// </summary>
    protected bool m_Initialize = false;

    /// <summary>
    /// IsFirst turns true once the first list request is sent, and listCount holds the entry count
    /// of the last response. A request repeats only while listCount is still 0, which is also the
    /// case after a failed request.
    /// </summary>
    private bool IsFirst = false;
    private int listCount = 0;
    #endregion

    #region UNITY
    /// <summary>
    /// Initialize also runs from Open; the m_Initialize guard keeps the option lists from being
    /// rebuilt.
    /// </summary>
    public void Awake()
    {
        this.Initialize();
    }
    #endregion
    #region METHOD
    /// <summary>
    /// 初期化
    /// </summary>
    protected void Initialize()
    {
        if (this.m_Initialize == true)
        {
            return;
        }

        if (this.m_JoinDropdown != null)
        {
            this.m_JoinDropdown.ClearOptions();

            List<string> options = new List<string>();
            // Requirement options use zero-based indexes, so the dropdown index equals
            // requirement_id.
            for (int i = 0; i < CGameInfo_Clan.GetRequirementStringNum(); i++)
            {
                options.Add(CGameInfo_Clan.GetRequirementString(i));
            }
            this.m_JoinDropdown.AddOptions(options);
        }

        if (this.m_LocationDropdown != null)
        {
            this.m_LocationDropdown.ClearOptions();

            List<string> options = new List<string>();
            for (int i = 0; i < CGameInfo_Clan.GetLocationStringNum(); i++)
            {
                // Location strings are fetched with i + 1, so dropdown index 0 shows location id
                // 1. RefreshData subtracts 1 and GetUpdateValues adds 1 to match.
                options.Add(CGameInfo_Clan.GetLocationString(i + 1));
            }
            this.m_LocationDropdown.AddOptions(options);

            //デフォルトで「東京」にしておく
            m_LocationDropdown.value = 12;
        }

        // Frequency is zero-based, like requirement.
        if (this.m_FrequencyDropdown != null)
        {
            this.m_FrequencyDropdown.ClearOptions();

            List<string> options = new List<string>();
            for (int i = 0; i < CGameInfo_Clan.GetFrequencyStringNum(); i++)
            {
                options.Add(CGameInfo_Clan.GetFrequencyString(i));
            }
            this.m_FrequencyDropdown.AddOptions(options);
        }

        m_Initialize = true;
    }

    #endregion
    #region BASE OVERRIDE
    /// <summary>
    /// 開く
    /// </summary>
    public override void Open()
    {
        // Initialize runs before RefreshData so the dropdowns already have options when their
        // values are set.
        this.Initialize();
        base.Open();

        this.RefreshData();
    }

    /// <summary>
    /// データ設定
    /// </summary>
    /// <param name="data"></param>
    public override void SetData(Hashtable data)
    {
        // A new table replaces the old one, so keys missing from data are dropped. RefreshData
        // then resets those widgets to empty text or index 0. A missing location_id therefore also
        // overrides the location default set in Initialize.
        this.m_Data = new Hashtable();

        if (data.ContainsKey("motto") == true)
        {
            this.m_Data["motto"] = data["motto"];
        }

        if (data.ContainsKey("requirement_id") == true)
        {
            this.m_Data["requirement_id"] = data["requirement_id"];
        }

        if (data.ContainsKey("location_id") == true)
        {
            this.m_Data["location_id"] = data["location_id"];
        }

        if (data.ContainsKey("frequency_id") == true)
        {
            this.m_Data["frequency_id"] = data["frequency_id"];
        }

        // The emblem ids are kept only in m_Data. OnCreateEmblem unboxes them as int, so they must
        // be present as ints before it is called.
        if (data.ContainsKey("main_emblem_id") == true)
        {
            this.m_Data["main_emblem_id"] = data["main_emblem_id"];
        }

        if (data.ContainsKey("bg_emblem_id") == true)
        {
            this.m_Data["bg_emblem_id"] = data["bg_emblem_id"];
        }

        this.RefreshData();
    }
    #endregion

    /// <summary>
    /// データ更新
    /// </summary>
    public void RefreshData()
    {
        //モットー
        if (this.m_MottoText != null)
        {
            if (this.m_Data.ContainsKey("motto") == true)
            {
                this.m_MottoText.text = this.m_Data["motto"].ToString();
            }
            else
            {
                this.m_MottoText.text = string.Empty;
            }
        }

        //入会条件
        if (this.m_JoinDropdown != null)
        {
            if (this.m_Data.ContainsKey("requirement_id") == true)
            {
                // Stored ids must be boxed ints for these casts.
                this.m_JoinDropdown.value = (int)this.m_Data["requirement_id"];
            }
            else
            {
                this.m_JoinDropdown.value = 0;
            }
        }

        //活動地域
        if (this.m_LocationDropdown != null)
        {
            if (this.m_Data.ContainsKey("location_id") == true)
            {
                // For example, location_id 5 selects dropdown index 4.
                this.m_LocationDropdown.value = (int)this.m_Data["location_id"] - 1;
            }
            else
            {
                this.m_LocationDropdown.value = 0;
            }
        }

        //活動頻度
        if (this.m_FrequencyDropdown != null)
        {
            if (this.m_Data.ContainsKey("frequency_id") == true)
            {
                this.m_FrequencyDropdown.value = (int)this.m_Data["frequency_id"];
            }
            else
            {
                this.m_FrequencyDropdown.value = 0;
            }
        }
    }

    /// <summary>
    /// 更新情報を取得
    /// </summary>
    /// <returns></returns>
    public Hashtable GetUpdateValues()
    {
        // Each assigned widget adds both an id and a display string. The "requirement", "location"
        // and "frequency" keys match those read by CClan_MainInformationView.SetData.
        Hashtable ret = new Hashtable();

        //モットー
        if (this.m_MottoText != null)
        {
            ret["motto"] = this.m_MottoText.text;
        }

        //入会条件
        if (this.m_JoinDropdown != null)
        {
            ret["requirement_id"] = this.m_JoinDropdown.value;
            ret["requirement"] = CGameInfo_Clan.GetRequirementString(this.m_JoinDropdown.value);
        }

        //活動地域
        if (this.m_LocationDropdown != null)
        {
            // For example, dropdown index 0 gives location_id 1 and the string for location 1.
            ret["location_id"] = this.m_LocationDropdown.value + 1;
            ret["location"] = CGameInfo_Clan.GetLocationString(this.m_LocationDropdown.value + 1);
        }

        //活動頻度
        if (this.m_FrequencyDropdown != null)
        {
            ret["frequency_id"] = this.m_FrequencyDropdown.value;
            ret["frequency"] = CGameInfo_Clan.GetFrequencyString(this.m_FrequencyDropdown.value);
        }

        //エンブレム
        ret["main_emblem_id"] = createEmblemWindow.GetComponent<global::Clan.ClanEmblemPreviewManager>().MainIconId;
        // Both emblem ids come from the preview manager, not from m_Data, so they reflect the
        // choice currently made in the emblem window.
        ret["bg_emblem_id"] = createEmblemWindow.GetComponent<global::Clan.ClanEmblemPreviewManager>().BgIconId;


        return ret;
    }

    /// <summary>
    /// 変更前情報を取得
    /// </summary>
    /// <returns></returns>
    public Hashtable GetBeforeValues()
    {
        // Returns the same table instance that SetData built, so a caller's changes alter m_Data.
        return this.m_Data;
    }

    /// <summary>
    /// Coroutine that shows the window, sets its message and buttons, and waits until it reports
    /// Opened. It ends at once if no window is assigned.
    /// </summary>
    protected IEnumerator OpenWindowInternal(string message, CUICmnMessageWin.EButtonSet buttonset, System.Action<int> callback)
    {
        if (createEmblemWindow == null)
        {
            yield break;
        }

        createEmblemWindow.IsVisible = (true);
        createEmblemWindow.SetMessageText(0, message);
        createEmblemWindow.SetMessageText(1, string.Empty);
        createEmblemWindow.ButtonSet = (buttonset);
        createEmblemWindow.OnButtonClickCallback = ((int buttonId) =>
        {
            // The caller's callback runs only after the close has completed; the window is then
            // hidden.
            createEmblemWindow.Close(() =>
            {
                callback(buttonId);
                createEmblemWindow.IsVisible = false;
            });
        });

        createEmblemWindow.Open();

        // Waits one frame at a time until the window state reaches Opened.
        while (createEmblemWindow.WindowState != CUICmnMessageWin.EWindowState.Opened)
        {
            yield return null;
        }

    }

    /// <summary>
    /// The clicked button id is discarded; okCallback runs for any button.
    /// </summary>
    public void OpenCreateEmblemWindowOk(string message, System.Action okCallback)
    {
        this.StartCoroutine(OpenWindowInternal(message, CUICmnMessageWin.EButtonSet.Ok, (buttonId) =>
        {
            okCallback();
        }));
    }

    public void OnCreateEmblem()
    {
        // The current ids from m_Data and the sprites from SetMainEmblem and SetBgEmblem become
        // the preview's starting emblems.
        createEmblemWindow.GetComponent<global::Clan.ClanEmblemPreviewManager>().SetBeforeMainEmblem((int)m_Data["main_emblem_id"], m_MainEmblem);
        createEmblemWindow.GetComponent<global::Clan.ClanEmblemPreviewManager>().SetBeforeBgEmblem((int)m_Data["bg_emblem_id"], m_BgEmblem);

        // A list is requested on the first call, or again while the last response had no entries.
        if (IsFirst == false || listCount <= 0)
        {

            IsFirst = true;
            var protocol = new Pb.PBClanEmblemList();
            this.StartCoroutine(this.RequestServerAccess(protocol,
                (res) =>
                {
                    ReceiveEmblemList(res);
                },
                () =>
                {
                    FailedReceiveEmblemList();
                }));
        }

        // The window opens straight away. The list arrives asynchronously and fills the node lists
        // only when the response comes in.
        OpenCreateEmblemWindowOk("Edit Emblem", () =>
        {
        });
    }

    /// <summary>
    /// エンブレム情報が取得しできませんでした
    /// </summary>
    protected void FailedReceiveEmblemList()
    {
        Debug.Log("ConectFailed");
    }


    /// <summary>
    /// エンブレム情報を取得
    /// </summary>
    /// <param name="obj"></param>
    protected void ReceiveEmblemList(object obj)
    {
        PBClanEmblemListResp protoResp = obj as PBClanEmblemListResp;
        // listCount is stored before the empty check, so an empty response leaves it at 0 and the
        // next OnCreateEmblem requests the list again.
        listCount = protoResp.ClanEmblems.Count;

        if (listCount <= 0)
        {
            Debug.Log("内容物がありません");
            return;
        }

        List<global::Clan.ClanEmblemNode> emblemList = new List<global::Clan.ClanEmblemNode>();
        List<global::Clan.ClanEmblemNode> bgList = new List<global::Clan.ClanEmblemNode>();

        for (int i = 0; i < listCount; i++)
        {
            var settingData = new global::Clan.ClanEmblemNode();
            settingData.SetData((int)protoResp.ClanEmblems[i].Type, protoResp.ClanEmblems[i].EmblemId, protoResp.ClanEmblems[i].IconPath,
                                (int)protoResp.ClanEmblems[i].possession_type, protoResp.ClanEmblems[i].ShopId);
            // The emblems are split by type: BACK entries go to the background list and every other
            // type to the emblem list.
            if (settingData.Type == (int)PBClanEmblemListResp.ClanEmblem.EmblemType.BACK)
            {
                bgList.Add(settingData);
            }
            else
            {
                emblemList.Add(settingData);
            }
        }
        // Both lists are rebuilt from each response and handed to the node list component.
        createEmblemWindow.GetComponent<global::Clan.ClanEmblemNodeList>().SetBgList(bgList);
        createEmblemWindow.GetComponent<global::Clan.ClanEmblemNodeList>().SetEmblemList(emblemList);
    }


    public void SetMainEmblem(Sprite inMainEmblem)
    {
        this.m_MainEmblem = inMainEmblem;
    }

    public void SetBgEmblem(Sprite inBgEmblem)
    {
        this.m_BgEmblem = inBgEmblem;
    }
}
