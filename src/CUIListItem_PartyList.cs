/*
 * Shows one open room in a party list and controls whether it can still be joined. Two
 * SetupContent overloads turn a server room status or an extended network room into arguments for
 * the third. That third overload fills the texts, loads the leader icon, works out the room's
 * closing time and wires the entry button. Update then compares the closing time with the server
 * time each frame and, once it has passed, shows the close plate and disables entry.
 * RewardItemInfo carries a reward's type and id as an IReward.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Pb;

public class CUIListItem_PartyList : MonoBehaviour
{
    [SerializeField]
    private Button m_EntryButton;
    [SerializeField]
    private Text m_PlayerNumText;
    [SerializeField]
    private Text m_StageNameText;
    [SerializeField]
    private Text m_ProfileText;
    [SerializeField]
    private Text m_LeaderNameText;
    [SerializeField]
    private Text m_ConditionText;
    [SerializeField]
    private List<Image> m_RewardIconImages;
    [SerializeField]
    private GameObject m_ClosePlateObject;
    /// <summary>
    /// UTC time after which the room is shown as closed; set by SetupContent and read by Update.
    /// </summary>
    private DateTime m_CloseTime;

    [SerializeField]
    private Image LeaderCharaImage;

    public void SetupContent(PBRoomInfoResp.RoomStatus roomStatus,UnityEngine.Events.UnityAction onEntryCallback)
    {
        List<RewardItemInfo> reward_list = new List<RewardItemInfo>();
        // Rewards may be null, which leaves an empty reward list.
        if(null != roomStatus.Rewards)
        {
            foreach (Pb.PBRoomInfoResp.RoomStatus.BattleReward reward in roomStatus.Rewards)
            {
                reward_list.Add(new RewardItemInfo(reward.ItemType, reward.ItemId));
            }
        }

        //初期化
        SetupContent(roomStatus.LeaderName, roomStatus.LeaderDescription, roomStatus.GameRulesId, roomStatus.StoryId, roomStatus.PlayerCountTeam0, roomStatus.PlayerCountTeam1, roomStatus.CreatedAt, onEntryCallback, reward_list);
    }

    /// <summary>
    /// Passes "..." as the description and hands over the room's leader character id, which the
    /// server-status overload leaves at the default 0.
    /// </summary>
    public void SetupContent(CNetworkSubsystem_Photon.RoomInfoExtend r, UnityEngine.Events.UnityAction onEntryCallback)
    {
        //初期化
        SetupContent(r.RoomInfo.GetLeaderName(), "...",
            r.RoomInfo.GetRuleId(), r.RoomInfo.GetStoryId(),
            r.RoomInfo.GetPlayerCountTeam0(), r.RoomInfo.GetPlayerCountTeam1(),
            r.RoomInfo.GetCreatedTicks(), onEntryCallback, r.reward_list, r.RoomInfo.GetLeaderCharaId());
    }

    public void SetupContent(string leaderName, string leaderDescription, int gameRulesId, int storyId, int playerCountTeam0, int playerCountTeam1, long createdAt, UnityEngine.Events.UnityAction onEntryCallback, List<RewardItemInfo> reward_list, int selectCharaId = 0)
    {
        // The closed state is reset first, since a reused row may have been closed by Update for
        // an earlier room.
        m_EntryButton.interactable = true;
        m_ClosePlateObject.SetActive(false);
        m_LeaderNameText.text = leaderName;
        m_ProfileText.text = leaderDescription;

        //キャラアイコン
        if (selectCharaId > 0 && LeaderCharaImage != null)
        {
            // The icon is only touched when the character id is positive and an image is assigned.
            // A missing character definition hides the image instead of loading it.
            ICharacterDef charaDef = CResourceManager.Instance.DB.GetCharacterDef(selectCharaId);
            if (charaDef != null) CResourceManager.Instance.SetSpriteAsync(charaDef.IconMbResPath, LeaderCharaImage);
            else LeaderCharaImage.gameObject.SetActive(false);
        }

        var db = CResourceManager.Instance.DB;
        //協力
        if(db.IsCoopGame(gameRulesId))
        {
            // Cooperative rooms use the story name as the stage name; if the story is not found,
            // the previous stage text stays.
            var storyDef = db.GetDef<CStoryDef>(storyId);
            if (storyDef != null)
            {
                //ステージ名
                m_StageNameText.text = storyDef.Name;
            }
            
            //募集人数
            int NeedsNum = 4 - playerCountTeam0;
            // Shows the spaces left out of 4 in team 0: with 1 player the text reads あと:3人.
            m_PlayerNumText.text = "あと:" + NeedsNum + "人";
            // createdAt is read as UTC ticks. Cooperative rooms close 120 seconds after creation,
            // versus rooms 240 seconds after.
            m_CloseTime = new DateTime(createdAt, DateTimeKind.Utc).AddSeconds(120);

        }
        //対戦
        else
        {
            //ステージ名
            m_StageNameText.text = "対戦";
            //プレイヤー数
            m_PlayerNumText.text
                = "人数:"
                + (playerCountTeam0 + playerCountTeam1)
                + "/"
                + 8;
            m_CloseTime = new DateTime(createdAt, DateTimeKind.Utc).AddSeconds(240);
        }

        // Runs the close check at once, so a room already past its closing time appears closed
        // without waiting for the next frame.
        if (this.enabled) { this.Update(); }

        var rule = CResourceManager.Instance.DB.GetGameRuleDef(gameRulesId);
        if (rule != null)
        {
            //捜索可能説明文
            m_ConditionText.text = rule.Description;
        }

        //参加ボタン
        m_EntryButton.ValidAction(btn =>
        {
            // Old listeners are removed before the new callback is added, so a reused row does not
            // also fire callbacks from earlier setups.
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(onEntryCallback);
        });
    }

    protected void Update()
    {
        var delta = m_CloseTime - CWebRequestManager.Instance.NowTime;

        // The activeSelf check makes the close step run only once. For example, a delta of -1
        // second closes the row, while +5 seconds leaves it open.
        if (delta.TotalSeconds < 0 &&
            this.m_ClosePlateObject.activeSelf == false)
        {
            this.m_ClosePlateObject.SetActive(true);
            this.m_EntryButton.interactable = false;
        }
    }

    public class RewardItemInfo : IReward
    {
        public ERewardItemType type;
        public int itemId;
        public RewardItemInfo(int i_Type, int id)
        {
            type    = (ERewardItemType)i_Type;
            itemId  = id;
        }
        public ERewardItemType ItemType
        {
            get { return type; }
        }

        public int ItemId
        {
            get { return itemId; }
        }

        public int Count
        {
            get
            {
                // Count is always reported as 0.
                return 0;
            }
        }
    }
}
