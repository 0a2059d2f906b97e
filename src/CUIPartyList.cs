/*
 * Shows a list of joinable parties and turns a tap on an entry into a join attempt. A refresh can
 * come from the refresh button, from Initialize or from two Photon connection callbacks.
 * RenewPartyList then takes one of two paths: the Photon path asks the Photon subsystem for
 * joinable rooms, while the socket path requests room info and then filters and samples it. Both
 * paths refill a pool of rows held by CUIItemList_PartyList, whose Initialize (run in Start) has
 * to come before any AddListItem. A Photon row ends in JoinRoom and then OnJoinedRoom or
 * OnPhotonJoinRoomFailed; a socket row goes through EntryParty(long), which may recheck the room
 * before invoking the entry callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Pb;

public class CUIPartyList : MonoBehaviour
{
    /// <summary>
    /// Shared by NotFoundErrorDialog and EntryErrorDialog; each call rewrites its title, text and
    /// button callback, so a second error replaces the content of the first.
    /// </summary>
    [SerializeField]
    private CUICmnMessageWin m_UICmnMsgWin = null;

    [SerializeField]
    private Button m_RenewPartyListButton = null;

    private System.Action m_OnBackClick = null;
    public System.Action OnBackButtonClick
    {
        set { this.m_OnBackClick = value; }
    }

    /// <summary>
    /// Invoked by EntryParty(long) once a socket-listed room is accepted, or at once when the room
    /// check is skipped; if it is null, only the start sound plays.
    /// </summary>
    private System.Action m_OnEntryPartyClick = null;
    public System.Action OnEntryPartyButtonClick
    {
        set { this.m_OnEntryPartyClick = value; }
    }

    //++++++++++++++++++++++++++++++++++++++++++++++
    // unity callback
    //++++++++++++++++++++++++++++++++++++++++++++++
    void Awake()
    {
        // 「パーティリストを更新」ボタン
        this.m_RenewPartyListButton.ValidAction((Button btn) =>
        {
            // Each press reruns RenewPartyList, which picks the Photon or socket path on its own.
            btn.onClick.AddListener(() =>
            {
                this.RenewPartyList();
            });
        });
    }

    void Start()
    {
        // Sets up the row pool before any list fill; Initialize adds the hidden template as the
        // first pooled row, and an AddListItem before it would leave the template active outside
        // the pool.
        m_PartyListManager.Initialize();
        m_UICmnMsgWin.IsVisible = false;
    }

    //++++++++++++++++++++++++++++++++++++++++++++++
    // public method
    //++++++++++++++++++++++++++++++++++++++++++++++
    public void Initialize()
    {
        // OfflineMode is read before the Photon branch below clears it, so a call made while
        // offline does not refresh here; the list then has to be refreshed by the button or by
        // OnConnectedToMaster or OnJoinedLobby.
        if (!CMonoSingleton<CNetworkManager>.Instance.OfflineMode)
            this.RenewPartyList();

        if (CMonoSingleton<CNetworkManager>.Instance.IsPhoton)
        {
            // OnJoinedRoom returns early while OfflineMode is true, so clearing it here lets a
            // later Photon join go on to the matching scene.
            CMonoSingleton<CNetworkManager>.Instance.IsJoinLobby = true;
            CMonoSingleton<CNetworkManager>.Instance.OfflineMode = false;
        }
    }

    //++++++++++++++++++++++++++++++++++++++++++++++
    // use PhotonNetwork
    //++++++++++++++++++++++++++++++++++++++++++++++
#region PunBehaviour CallBacks
    void OnConnectedToMaster()
    {
        // Photon callbacks named by convention, like OnJoinedRoom and OnPhotonJoinRoomFailed
        // below; each connection step triggers a refresh, which covers Initialize calls that
        // skipped it while offline.
        this.RenewPartyList();
    }

    void OnJoinedLobby()
    {
        this.RenewPartyList();
    }
#endregion PunBehaviour CallBacks

    /// <summary>
    /// Photon path of the refresh: the room query is deferred through DelayAction(0.01f, ...), and
    /// the old rows are cleared only inside the result callback, so the previous list stays visible
    /// until the new one arrives. Also called by the join-failure paths to redraw the list.
    /// </summary>
    private void RenewPartyList_Photon()
    {
        this.DelayAction(0.01f, () =>
        {
            CNetworkSubsystem_Photon.JoinableStoryList(this, (list) =>
            {
                // リストを空にする
                m_PartyListManager.ClearAllItem();

                //----------
                // create new list
                foreach (var room in list)
                {
                    var item = m_PartyListManager.AddListItem();
                    // Each room gets its own click handler, since foreach captures a fresh room
                    // per pass; the team 0 invite code is stored before JoinRoom, so it is already
                    // set when OnJoinedRoom runs.
                    item.SetupContent(room, () =>
                    {
                        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Ok);
                        CMonoSingleton<CNetworkManager>.Instance.InviteCode = room.RoomInfo.GetInviteCodeTeam0();
                        // RoomInfo.name selects the string overload of EntryParty, which joins by
                        // Photon room name.
                        this.EntryParty(room.RoomInfo.name);
                    });
                }
                //----------
            });
        });
    }

    /// <summary>
    /// パーティリストを更新する
    /// </summary>
    private void RenewPartyList()
    {
        // Photon always takes the Photon path; only the socket path below clears the list before
        // sending, so its list stays empty while the request is pending.
        if (CMonoSingleton<CNetworkManager>.Instance.IsPhoton)
        {
            this.RenewPartyList_Photon();
            return;
        }

        // Captured by the response callback, which looks up each room's story in it to hide rooms
        // whose story the player has not cleared.
        var userData = CMonoSingleton<CSaveDataManager>.Instance.UserData;

        // リストを空にする
        m_PartyListManager.ClearAllItem();
        
        // パーティ情報リストの取得
        CMonoSingleton<CWebSocketManager>.Instance.Send(new PBRoomInfo(), this, (i_Result, i_RespPBObj) =>
        {
            // Error and timeout return without a dialog, leaving the already cleared list empty.
            if (i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout)
                return;

            var roomInfoResp = i_RespPBObj as PBRoomInfoResp;
            // A null response and a NOT_FOUND status are both treated as no joinable party.
            if (roomInfoResp.CheckNull() || roomInfoResp.status.CompareTo(PBRoomInfoResp.Status.NOT_FOUND) == 0)
            {
                // 参加可能なパーティがなかった
                this.NotFoundErrorDialog();
                return;
            }

            var roomStatuses = new List<PBRoomInfoResp.RoomStatus>();
            foreach (var roomStatus in roomInfoResp.RoomStatuses)
            {
                // ストーリが登録されていないはおかしい
                if (roomStatus.StoryId == 0)
                    continue;

                // "OPEN"以外のはおかしい
                if (roomStatus.InStatus != PBRoomInfoResp.InStatus.OPEN)
                    continue;

                var story = userData.GetStoryData(roomStatus.StoryId);
                // クリア前のストーリ
                if (story == null || story.ClearTime < 0.0f)
                    continue;

                // ルームが出来てから１分経っていれば表示しない
                var limitTime = new System.DateTime(roomStatus.CreatedAt, System.DateTimeKind.Utc).AddSeconds(120);
                // CreatedAt is read as UTC ticks, and the room expires 120 s after creation; it is
                // hidden once fewer than 60 s remain, that is, once it is older than 60 s.
                // Example: created at 10:00:00 gives a limit of 10:02:00; at 10:00:45, 75 s remain
                // and it shows; at 10:01:10, 50 s remain and it is skipped.
                if ((limitTime - CMonoSingleton<CWebRequestManager>.Instance.NowTime).TotalSeconds < 60)
                    continue;

                roomStatuses.Add(roomStatus);
            }

            // When every returned room was filtered out, the else branch shows the same not-found
            // dialog as an empty server answer.
            if (roomStatuses.Count > 0)
            {
                var randIndexes = new List<int>();
                // At most 10 rooms are shown: with 10 or fewer, every index is kept; with more, 10
                // distinct indexes are drawn at random.
                if (roomStatuses.Count <= 10)
                {
                    for (int i = 0; i < roomStatuses.Count; i++)
                    {
                        randIndexes.Add(i);
                    }
                }
                else
                {
                    // 重複しないように１０個の乱数を取得
                    while (randIndexes.Count < 10)
                    {
                        // The int overload of Range excludes its upper bound, so each draw is a
                        // valid index; duplicates are redrawn, and the loop ends because more than
                        // 10 rooms exist in this branch.
                        var number = UnityEngine.Random.Range(0, roomStatuses.Count);
                        if (!randIndexes.Contains(number))
                        {
                            randIndexes.Add(number);
                        }
                    }
                }

                // 降順で並び変える
                randIndexes.Sort((i1, i2) =>
                {
                    // Orders the chosen indexes by CreatedAt, newest first: the later room returns
                    // -1 and moves ahead. Example: CreatedAt values 5, 9 and 7 end up as 9, 7, 5.
                    if (roomStatuses[i1].CreatedAt == roomStatuses[i2].CreatedAt)
                        return 0;

                    return roomStatuses[i1].CreatedAt < roomStatuses[i2].CreatedAt ? 1 : -1;
                });

                foreach (var randIndex in randIndexes)
                {
                    var roomStatus = roomStatuses[randIndex];
                    var item = m_PartyListManager.AddListItem();
                    // The handler passes the numeric RoomId, which selects EntryParty(long) rather
                    // than the Photon overload.
                    item.SetupContent(roomStatus, () =>
                    {
                        this.EntryParty(roomStatus.RoomId);
                    });
                }
            }
            else
            {
                // 参加可能なパーティがなかった
                this.NotFoundErrorDialog();
            }
        });
    }

    /// <summary>
    /// パーティに参加する
    /// </summary>
    private void EntryParty(string roomId)
    {
        // offline mode
        if (!CMonoSingleton<CNetworkManager>.Instance.IsPhoton)
            return;

        // Only starts the join; the outcome arrives later in OnJoinedRoom or
        // OnPhotonJoinRoomFailed. Without Photon a click does nothing.
        PhotonNetwork.JoinRoom(roomId);
    }
	
    /// <summary>
    /// A successful join alone is not enough: the room's own status property decides, and rooms
    /// that are unset, closed, exited or in game are left again and the list is redrawn.
    /// </summary>
    private void OnJoinedRoom()
    {
        if (CMonoSingleton<CNetworkManager>.Instance.OfflineMode)
            return;

        // ステージ画面に遷移する
        CNetworkManager.Instance.InvitedRoomName = PhotonNetwork.room.name;

        // Story and rule ids are written before the status check, so they stay set even when the
        // join is rejected below.
        CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.storyId = PhotonNetwork.room.GetStoryId();
        CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.gameRuleId = PhotonNetwork.room.GetRuleId();

        var roomStatus = PhotonNetwork.room.GetRoomStatus();
        // An unset status, default(ERoomStatus), is treated as a missing room, the same as CLOSE
        // and EXIT.
        if (roomStatus == default(ERoomStatus) || roomStatus == ERoomStatus.CLOSE || roomStatus == ERoomStatus.EXIT)
        {
            EntryErrorDialog("参加しようとしたパーティーが見つかりませんでした。");
            PhotonNetwork.LeaveRoom();
            this.RenewPartyList_Photon();
        }
        else if (roomStatus == ERoomStatus.INGAME)
        {
            EntryErrorDialog("参加しようとしたパーティーは\n既に開始されています。");
            PhotonNetwork.LeaveRoom();
            this.RenewPartyList_Photon();
        }
        else
        {
            // Only an accepted room reaches the scene change: after the NowLoading fade-out
            // completes, the callback sets co-op story matching, plays the start sound and loads
            // MatchingScene.
            CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeOutCall(
                EScreenFadeType.NowLoading, (0.25f), false, 0f, () =>
                {
                    CMonoSingleton<CNetworkManager>.Instance.MatchingType = EMultiPlayMode.CoopStory;
                    CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Start);
                    SceneManager.LoadScene("MatchingScene");
            });
        }
    }

    private void OnPhotonJoinRoomFailed(object[] codeAndMsg)
    {
        // codeAndMsg is not read; every failure shows the same message and redraws the Photon
        // list.
        EntryErrorDialog("参加できませんでした。");
        this.RenewPartyList_Photon();
    }
    
    void EntryParty(long roomId)
    {
        // With IsUnityLegacy and DbgUseDonutsSrv both set, the room is fetched again by id and
        // checked before the entry callback runs; otherwise the callback runs at once with no
        // check.
        var netMan = CNetworkManager.Instance;
        if (netMan.IsUnityLegacy && CMonoSingleton<CSaveDataManager>.Instance.DbgUseDonutsSrv)
        {
            // パーティ情報の取得
            CMonoSingleton<CWebSocketManager>.Instance.Send(
                new PBRoomInfo()
                {
                    RoomId = new System.Collections.Generic.List<long>()
                    {
                        roomId
                    },
                    GameRulesId = null,
                },
                this,
                (i_Result, i_RespPBObj) =>
            {
                // Error or timeout drops the attempt without any dialog.
                if (i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout)
                    return;

                var roomInfoResp = i_RespPBObj as PBRoomInfoResp;
                if (roomInfoResp.CheckNull() || roomInfoResp.status.CompareTo(PBRoomInfoResp.Status.NOT_FOUND) == 0)
                {
                    EntryErrorDialog("参加しようとしたパーティーが見つかりませんでした。");
                    return;
                }

                PBRoomInfoResp.RoomStatus findRoomStatus = null;
                // The reply may list several rooms, so the one with the requested id is searched
                // for; if none matches, findRoomStatus stays null and counts as not found.
                foreach (var roomStatus in roomInfoResp.RoomStatuses)
                {
                    if (roomStatus.RoomId == roomId)
                    {
                        findRoomStatus = roomStatus;
                        break;
                    }
                }

                // Checks run in order: a missing or unusable status, then in game, then full.
                // Example: an OPEN room with PlayerCountTeam0 of 4 fails the third test; with 3 it
                // is accepted.
                if (findRoomStatus == null || findRoomStatus.InStatus == default(PBRoomInfoResp.InStatus) || findRoomStatus.InStatus == PBRoomInfoResp.InStatus.CLOSE || findRoomStatus.InStatus == PBRoomInfoResp.InStatus.EXIT )
                {
                    EntryErrorDialog("参加しようとしたパーティーが見つかりませんでした。");
                }
                else if (findRoomStatus.InStatus == PBRoomInfoResp.InStatus.INGAME)
                {
                    EntryErrorDialog("参加しようとしたパーティーは\n既に開始されています。");
                }
                else if (findRoomStatus.PlayerCountTeam0 >= 4)
                {
                    EntryErrorDialog("参加しようとしたパーティーは満員です。");
                }
                else
                {
                    // パーティ申請数を加算
                    CMonoSingleton<CWebSocketManager>.Instance.Send(new PBMissionSpecialCount(PBMissionSpecialCount.Category.JOIN_PARTY), null, null);

                    CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Start);
                    // The numeric room id is stored as text in InvitedRoomName, the same field
                    // OnJoinedRoom fills with the Photon room name; the story id is copied before
                    // the callback runs.
                    netMan.InvitedRoomName = findRoomStatus.RoomId.ToString();
                    CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.storyId = findRoomStatus.StoryId;
                    if (this.m_OnEntryPartyClick != null)
                        this.m_OnEntryPartyClick();
                }
            });
        }
        else
        {
            // Unchecked path: the room is not fetched again, so no room name or story id is stored
            // before the callback.
            CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Start);
            if (this.m_OnEntryPartyClick != null)
                this.m_OnEntryPartyClick();
        }
    }

    private void NotFoundErrorDialog()
    {
        // The rich-text tail prints the joining rule in red at size 28, matching the ClearTime
        // filter in RenewPartyList.
        const string MessageText =
            "参加可能なパーティーが" + "\n" +
            "見つかりませんでした。" + "\n" +
            "リストを更新してください" + "\n" +
            "<color=#FF0000FF><size=28>※パーティーにはクリア済のストーリーのみ参加することができます。</size></color>";

        // IsVisible is switched on before Open, and the OK handler clears it only in Close's
        // completion callback, so the window stays shown while it closes.
        m_UICmnMsgWin.IsVisible = true;
        m_UICmnMsgWin.TitleText = "パーティーリストエラー";
        m_UICmnMsgWin.SetMessageText(0, MessageText);
        m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
        // buttonId is ignored: with ButtonSet Ok, any press closes the window.
        m_UICmnMsgWin.OnButtonClickCallback = (buttonId) =>
        {
            m_UICmnMsgWin.Close(() =>
            {
                m_UICmnMsgWin.IsVisible = false;
            });
        };
        m_UICmnMsgWin.Open();
    }

    private void EntryErrorDialog(string messageText)
    {
        m_UICmnMsgWin.IsVisible = true;
        m_UICmnMsgWin.TitleText = "パーティー参加エラー";
        // Appends the same refresh-the-list line that the not-found text carries, so callers pass
        // only the reason.
        m_UICmnMsgWin.SetMessageText(0, messageText + "\nリストを更新してください");
        m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
        m_UICmnMsgWin.OnButtonClickCallback = (buttonId) =>
        {
            m_UICmnMsgWin.Close(() =>
            {
                m_UICmnMsgWin.IsVisible = false;
            });
        };
        m_UICmnMsgWin.Open();
    }

    /// <summary>
    /// Pool of list rows built from a scene template: rows are hidden instead of destroyed and
    /// reused by AddListItem, and m_FirstItem itself becomes the first pooled row.
    /// </summary>
    [Serializable]
    private class CUIItemList_PartyList
    {
        [SerializeField]
        CUIListItem_PartyList m_FirstItem = null;

        List<CUIListItem_PartyList> m_ItemList = new List<CUIListItem_PartyList>();

        public void Initialize()
        {
            // Runs only on an empty pool, so repeated calls never add the template twice; hiding
            // it keeps an empty list blank.
            if( this.m_ItemList.Count == 0 )
            {
                this.m_FirstItem.gameObject.SetActive( false );
                this.m_ItemList.Add( this.m_FirstItem );
            }
        }

        public CUIListItem_PartyList AddListItem()
        {
            if( this.m_FirstItem == null)
            {
                return null;
            }

            CUIListItem_PartyList _item = null;
            // Reuses the first inactive row; the pool grows only when every row is active.
            foreach( var item in this.m_ItemList )
            {
                if( !item.gameObject.activeSelf )
                {
                    _item = item;
                    break;
                }
            }

            if( _item == null )
            {
                // SetParent keeps the world transform by default, which can change the clone's
                // scale, so the scale is reset to one after parenting it next to the template.
                GameObject _itemGameObject = Instantiate( this.m_FirstItem.gameObject );
                if( _itemGameObject == null )
                {
                    return null;
                }
                _itemGameObject.transform.SetParent( this.m_FirstItem.transform.parent );
                _itemGameObject.transform.localScale = Vector3.one;

                _item = _itemGameObject.GetComponent<CUIListItem_PartyList>();
                // A clone without the row component is destroyed and null is returned, so the pool
                // holds only usable rows.
                if( _item == null )
                {
                    Destroy( _itemGameObject );
                    return null;
                }

                this.m_ItemList.Add( _item );
            }

            // Activated last, so a reused row and a new clone both come back visible for the
            // caller's SetupContent.
            _item.gameObject.SetActive( true );

            return _item;
        }

        public void ClearAllItem()
        {
            // Hides rows without destroying them, so refreshes reuse the same objects and the pool
            // never shrinks.
            foreach( var item in this.m_ItemList )
            {
                item.gameObject.SetActive( false );
            }
        }

        private void ForEachItem( Func<CUIListItem_PartyList, bool> i_Callback )
        {
            // A null callback does nothing; otherwise the walk stops at the first row for which
            // the callback returns false.
            if( i_Callback == null ) return;

            foreach( var item in this.m_ItemList )
            {
                if( !i_Callback( item ) )
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Row pool set up in the inspector; without a template, AddListItem returns null.
    /// </summary>
    [SerializeField]
    private CUIItemList_PartyList m_PartyListManager = null;
}
