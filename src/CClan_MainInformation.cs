/*
 * Shows the clan information screen and sends clan edits to the server. Open copies the emblem
 * sprites from m_MyClan into this screen's images, hands them to the edit frame, and then opens
 * that edit frame. SetData takes the table under "info", records whether the player is leader, and
 * passes the table on to the edit frame. OnUpdate asks for confirmation and then calls
 * RequestClanEditMode. That method builds a PBClanEditMode from the edit frame's current values
 * and the preview manager's emblem ids. ReceiveClanEditMode applies the same values back through
 * SetData on success, or shows a message for each error status.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// クラン編集情報
/// </summary>
public class CClan_MainInformation : CClan_BaseFrame
{
    #region SERIALIZE FIELD
    /// <summary>
    /// 編集フレーム
    /// </summary>
    [SerializeField]
    private CClan_BaseFrame m_EditFreame;

    /// <summary>
    /// Source of the main and background emblem sprites that Open shows.
    /// </summary>
    [SerializeField]
    private CClan_MyClan m_MyClan;

    [SerializeField]
    private Image m_MainEmblem;

    [SerializeField]
    private Image m_BgEmblem;

    /// <summary>
    /// Supplies the main and background emblem ids sent in every edit request.
    /// </summary>
    [SerializeField]
    private global::Clan.ClanEmblemPreviewManager previewManager;
    #endregion
    #region PROTECTE FIELD
    /// <summary>
    /// リーダーかどうか
    /// </summary>
    private bool m_IsLeader;
    #endregion
    public CClan_MainInformation() { }
    #region GAME
    public void Awake()
    {

    }

    /// <summary>
    /// base.Open runs before the sprites are copied. The edit frame is opened at the end, so
    /// opening this screen also opens the edit form.
    /// </summary>
    public override void Open()
    {
        base.Open();
        RefreshView();

        //image更新
        m_MainEmblem.sprite = m_MyClan.GetMainEmblemSprite();
        m_BgEmblem.sprite = m_MyClan.GetBGEmblemSprite();
        // GetComponent reads the CClan_MainInformationEdit on the edit frame's own GameObject, so
        // that component must sit on the same object.
        m_EditFreame.GetComponent<CClan_MainInformationEdit>().SetMainEmblem(m_MainEmblem.sprite);
        m_EditFreame.GetComponent<CClan_MainInformationEdit>().SetBgEmblem(m_BgEmblem.sprite);

        OnEdit();
    }
    #endregion
    #region OVERRIDE
    /// <summary>
    /// データ設定
    /// </summary>
    /// <param name="data"></param>
    public override void SetData(Hashtable data)
    {
        // Without an "info" Hashtable, info is null. The leader flag and the edit frame then stay
        // as they were, but RefreshView still runs.
        Hashtable info = (data.ContainsKey("info") == true) ? (data["info"] as Hashtable) : (null);
        if (info != null)
        {
            // The flag comes from the key being present; its value is ignored.
            this.m_IsLeader = info.ContainsKey("leader") == true;

            if (this.m_EditFreame != null)
            {
                // The edit frame copies only the keys it knows from this table.
                this.m_EditFreame.SetData(info);
            }
        }
        RefreshView();
    }
    #endregion
    #region PROTECTED METHOD

    /// <summary>
    /// 表示更新
    /// </summary>
    protected void RefreshView()
    {

    }

    #endregion
    #region GAME
    public void OnClose()
    {
        this.Close();
    }

    public void OnEdit()
    {
        if (this.m_EditFreame != null)
        {
            this.m_EditFreame.Open();
        }
    }

    public void OnUpdate()
    {
        // OK starts the edit request; Cancel only closes the window.
        this.OpenCommonWindowOkCancel("クラン情報を更新します。\nよろしいですか？",
        () =>
        {
            this.RequestClanEditMode();
        },
        () =>
        {
            return;
        });
    }

    public void RequestClanEditMode()
    {
        // The `as` cast yields null when the edit frame is not a CClan_MainInformationEdit, and
        // then no request is sent.
        CClan_MainInformationEdit mainInfoEdit = this.m_EditFreame as CClan_MainInformationEdit;
        if (mainInfoEdit == null)
        {
            return;
        }

        Pb.PBClanEditMode protocol = new Pb.PBClanEditMode();

        // Values are read from the edit widgets at this moment. A key is present whenever its
        // widget is assigned, so the update_status entries follow which widgets exist.
        Hashtable updateValues = mainInfoEdit.GetUpdateValues();
        protocol.orders = Pb.PBClanEditMode.Orders.UPDATE_CLAN_INFO;
        protocol.update_status = new List<Pb.PBClanEditMode.UpdateStatus>();

        //モット-
        if (updateValues.ContainsKey("motto") == true)
        {
            protocol.update_status.Add(Pb.PBClanEditMode.UpdateStatus.MOTTO);
            protocol.Motto = updateValues["motto"].ToString();
        }

        //入会条件
        if (updateValues.ContainsKey("requirement_id") == true)
        {
            protocol.update_status.Add(Pb.PBClanEditMode.UpdateStatus.REQUIREMENT);
            // The stored value is a boxed int (the dropdown index), so the unbox to int must
            // match. For example, index 2 is sent as Requirement value 2.
            protocol.requirement = (Pb.PBClanEditMode.Requirement)((int)updateValues["requirement_id"]);
        }

        //活動地域   
        if (updateValues.ContainsKey("location_id") == true)
        {
            protocol.update_status.Add(Pb.PBClanEditMode.UpdateStatus.PLACE);
            // location_id is already one-based here: GetUpdateValues adds 1 to the dropdown index,
            // so index 0 is sent as Place 1.
            protocol.place = (Pb.PBClanEditMode.Place)((int)updateValues["location_id"]);
        }

        //活動頻度
        if (updateValues.ContainsKey("frequency_id") == true)
        {
            protocol.update_status.Add(Pb.PBClanEditMode.UpdateStatus.FREQUENCY);
            protocol.frequency = (Pb.PBClanEditMode.Frequency)((int)updateValues["frequency_id"]);
        }

        //エンブレム変更
        protocol.Emblem = new Pb.PBClanEditMode.ClanEmblem();
        // Emblem ids are always attached, but no UpdateStatus entry is added for them.
        protocol.Emblem.MainEmblemId = previewManager.MainIconId;
        protocol.Emblem.BgEmblemId = previewManager.BgIconId;

        // The response object goes to ReceiveClanEditMode; the failure path calls
        // FailedClanEditMode, which has no body.
        this.StartCoroutine(this.RequestServerAccess(protocol,
            (res) =>
            {
                this.ReceiveClanEditMode(res);
            },
            () =>
            {
                this.FailedClanEditMode();
            }));
    }

    /// <summary>
    /// リクエスト失敗
    /// </summary>
    public void FailedClanEditMode()
    {

    }

    /// <summary>
    /// クラン編集レスポンス受け取り
    /// </summary>
    /// <param name="obj"></param>
    public void ReceiveClanEditMode(object obj)
    {
        // The response is expected to be a PBClanEditModeResp.
        Pb.PBClanEditModeResp protoResp = obj as Pb.PBClanEditModeResp;

        Pb.PBClanEditModeResp.Status status = protoResp.status;
        switch (status)
        {
            case Pb.PBClanEditModeResp.Status.SUCCESS:

                // On success the values are read again from the widgets, not from the response.
                CClan_MainInformationEdit mainInfoEdit = this.m_EditFreame as CClan_MainInformationEdit;
                if (mainInfoEdit != null)
                {
                    Hashtable info = new Hashtable();
                    Hashtable updateValues = mainInfoEdit.GetUpdateValues();

                    // SetData sets m_IsLeader only when the "leader" key is present, so it is
                    // re-added here to keep a leader's flag from being cleared.
                    if (this.m_IsLeader == true)
                    {
                        updateValues["leader"] = true;
                    }

                    // Wrapped under "info" because SetData reads only that key.
                    info["info"] = updateValues;
                    this.SetData(info);
                    // After the local data is updated, the clan root is reloaded through
                    // CGameInfo_Clan.
                    CGameInfo_Clan.ReloadClanRoot();
                }

                this.RefreshView();
                break;
            case Pb.PBClanEditModeResp.Status.ERROR_UNAUTHORIZED_PLAYER:
                this.OpenCommonWindowOk("編集する権限ありません",
                () =>
                {
                    this.RefreshView();
                });
                break;

            case Pb.PBClanEditModeResp.Status.ERROR_CLAN_MEMBER_NOT_FOUND:
                this.OpenCommonWindowOk("クランメンバーが存在しません",
                () =>
                {
                    this.RefreshView();
                });
                break;

            case Pb.PBClanEditModeResp.Status.ERROR_SUB_LEADER_MAX_SIZE:
                this.OpenCommonWindowOk("これ以上サブリーダーを任命できません",
                () =>
                {
                    this.RefreshView();
                });
                break;

            case Pb.PBClanEditModeResp.Status.ERROR_NOT_HAVE_JOINED:
                this.OpenCommonWindowOk("クランに所属していません",
                () =>
                {
                    this.RefreshView();
                });
                break;
            case Pb.PBClanEditModeResp.Status.ERROR_ELECTED_SUB_LEADER_ALREADY:
                this.OpenCommonWindowOk("すでにサブリーダーです",
                () =>
                {
                    this.RefreshView();
                });
                break;

            case Pb.PBClanEditModeResp.Status.ERROR_IS_NOT_SUB_LEADER:
                this.OpenCommonWindowOk("サブリーダーではありません",
                () =>
                {
                    this.RefreshView();
                });
                break;
            case Pb.PBClanEditModeResp.Status.UPDATE_STATUS_NOT_FOUND:
                this.OpenCommonWindowOk("更新対象が設定されていません",
                () =>
                {
                    this.RefreshView();
                });
                break;

            // The two motto errors close without calling RefreshView, leaving the entered motto in
            // place to be changed. A status not listed in this switch does nothing.
            case Pb.PBClanEditModeResp.Status.ERROR_MAX_SIZE_FOR_MOTTO:
                this.OpenCommonWindowOk("入力されたモットーが長すぎます。\nモットーを変更してください。",
                () =>
                {

                });
                break;
            case Pb.PBClanEditModeResp.Status.ERROR_NG_WORD_MATCH_FOR_MOTTO:
                this.OpenCommonWindowOk("入力されたモットーに不適切な文が含まれています。\nモットーを変更してください。",
                () =>
                {

                });
                break;

            case Pb.PBClanEditModeResp.Status.FAILURE:
                this.OpenCommonWindowOk("不明なエラー",
                () =>
                {
                    this.RefreshView();
                });
                break;
        }
    }
    #endregion
}
