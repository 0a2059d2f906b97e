/*
 * Fills one player's slot in a room view. SetToDefault blanks the slot to a waiting state.
 * UpdateURD fills in the icon, character name, level and player name from replication data and
 * sets the Animator's isSetChara and isStandby flags. SetPanelState chooses which buttons are
 * visible. In debug builds, Update finds the PhotonPlayer whose userId matches the current data
 * and shows its ping; in other builds, Awake hides the ping text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ExitGames.Client.Photon;
using Pb;

/** プレイヤーパネルの情報を表示 */
class CPlayerPanelBase : MonoBehaviour
{
    /** パネル毎のパーツファイルリスト */
    private class CPartsList
    {
        /** 読み込みファイルパス */
        public string m_ObjectPath;
        /** パネル生成直後の独自初期化アクション */
        public Action<Transform> m_InitAction;

        /** 使用できないようにしておく */
        private CPartsList()
        {

        }

        /// <summary>
        /// Holds a part's object path and its initialisation action. The parameterless constructor
        /// is private, so both values must be supplied.
        /// </summary>
        public CPartsList(string path, Action<Transform> action)
        {
            m_ObjectPath = path;
            m_InitAction = action;
        }
    }

    /// <summary>
    /// パネルステート
    /// </summary>
    public enum EPanelState
    {
        Player,
        MasterAuth,
        Lock
    }

    [SerializeField]
    private Transform m_PanelRoot = null;

    public bool IsUserOnline
    {
        get;
        set;
    }

    public bool IsStandby
    {
        get
        {
            // Reads the Animator's isStandby flag, and is always false while the panel root is
            // inactive in the hierarchy.
            return this.m_PanelRoot.gameObject.activeInHierarchy && this.m_PanelRoot.GetComponent<Animator>().GetBool("isStandby");
        }
    }

    /// <summary>
    /// デバッグビルド以外ではPing表示を隠す
    /// </summary>
    void Awake()
    {
        if (!UnityEngine.Debug.isDebugBuild) m_TXTPing.gameObject.SetActive(false);
    }

    /// <summary>
    /// プレイヤーパネル更新
    /// </summary>
    public virtual void SetStandby(bool i_bStandby)
    {
        // Has no effect while the panel root is inactive.
        if (this.m_PanelRoot.gameObject.activeInHierarchy)
            this.m_PanelRoot.GetComponent<Animator>().SetBool("isStandby", i_bStandby);
    }

    /** 表情ボタンのリスナーを追加 */
    public void AddListenerSelectCom(UnityEngine.Events.UnityAction action)
    {
        // The same action is attached to both buttons.
        m_BtnSelectCom.onClick.AddListener(action);
        m_BtnSelectComEmpty.onClick.AddListener(action);
    }

    public void SetToDefault()
    {
        // Clearing the current data and setting the character id to 0 forces the next UpdateURD to
        // reload everything.
        m_CurrentURD = null;
        m_CharaID = 0;
        m_IMGIcon.sprite = null;
        m_TXTCharaName.ValidAction(text => text.text = string.Empty);
        m_TXTCharaLevel.text = "-";
        m_TXTPlayerName.text = "ログイン待ち";
        IsUserOnline = false;
        this.SetStandby(false);
        m_PanelRoot.GetComponent<Animator>().SetBool("isSetChara", false);
    }

    public void Set(
            string i_IconPath, string characterName, string playerName, int characterLevel, bool isBot
        )
    {
        CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(i_IconPath, m_IMGIcon);
        m_TXTCharaName.ValidAction(text => text.text = characterName);
        m_TXTCharaLevel.text = "" + characterLevel;
        m_TXTPlayerName.text = playerName;
        IsUserOnline = true;
    }

    public void UpdateURD(IUserReplicationData i_URD)
    {
        if (!this.m_PanelRoot.gameObject.activeInHierarchy) return;

        UpdateStandby(i_URD);
        m_PanelRoot.GetComponent<Animator>().SetBool("isSetChara", true);
        // The standby state and isSetChara are refreshed on every call, but the full reload runs
        // only when the data object or the character id has changed.
        if (ReferenceEquals(m_CurrentURD, i_URD) && m_CharaID == i_URD.InstantiateData.CharacterId)
            return;

        ICharacterDef Chara = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(i_URD.InstantiateData.CharacterId);
        // An unknown character id leaves the panel showing its previous contents.
        if (Chara.CheckNull())
            return;

        // The level is shown one higher than stored: a CharacterLevel of 0 displays as "1".
        Set(Chara.IconMbResPath,
            Chara.FirstNameEn + " " + Chara.LastNameEn,
            i_URD.UserName,
            i_URD.InstantiateData.CharacterLevel + 1,
            i_URD.IsBot
            );
        m_CharaID = i_URD.InstantiateData.CharacterId;
        m_CurrentURD = i_URD;

    }

    public void UpdateStandby(IUserReplicationData i_URD)
    {
        // Only MatchingRoomStandby counts as standby, and the Animator is set only when that
        // differs from its current value.
        bool isStandbyPermanent = i_URD.UserState == EUserState.MatchingRoomStandby;
        if (isStandbyPermanent != IsStandby)
        {
            this.SetStandby(isStandbyPermanent);
        }
    }

    public void SetPanelState(EPanelState panelState)
    {
        switch (panelState)
        {
            case EPanelState.Player:
                m_BtnUserInfo.gameObject.SetActive(false);
                m_BtnSelectCom.gameObject.SetActive(false);
                m_BtnSelectComEmpty.gameObject.SetActive(false);
                break;
            case EPanelState.MasterAuth:
                m_BtnUserInfo.gameObject.SetActive(false);
                m_BtnSelectCom.gameObject.SetActive(true);
                // The empty-slot select button appears only in coop games.
                if(AGameInfo.Current.IsCoopGame)
                    m_BtnSelectComEmpty.gameObject.SetActive(true);
                else
                    m_BtnSelectComEmpty.gameObject.SetActive(false);
                break;
            case EPanelState.Lock:
                m_BtnUserInfo.gameObject.SetActive(false);
                m_BtnSelectCom.gameObject.SetActive(false);
                m_BtnSelectComEmpty.gameObject.SetActive(false);
                break;
        }
    }

    void Update()
    {
        //計測するのはデバッグビルドのみ
        if (UnityEngine.Debug.isDebugBuild)
        {
            // Searches the player list every frame until a match is found, then keeps using the
            // cached PhotonPlayer.
            if (this.MPhotonPlayer != null)
            {
                m_TXTPing.text = this.MPhotonPlayer.GetPing().ToString();
            }
            else if (m_CurrentURD != null)
            {
                foreach (PhotonPlayer pp in PhotonNetwork.playerList)
                {
                    if (pp.userId == m_CurrentURD.UserId.ToString())
                    {
                        this.MPhotonPlayer = pp;
                    }
                }
            }
            
        }
    }

    /* パーツ系 */
    public UnityEngine.UI.Image m_IMGIcon;
    public UnityEngine.UI.Text m_TXTCharaName;
    public UnityEngine.UI.Text m_TXTCharaLevel;
    public UnityEngine.UI.Text m_TXTPlayerName;
    public UnityEngine.UI.Text m_TXTPing;
    public UnityEngine.UI.Image m_IMGPlayerName;
    public UnityEngine.UI.Image m_IMGWindow;

    public UnityEngine.UI.Button m_BtnUserInfo;
    public UnityEngine.UI.Button m_BtnSelectCom;
    public UnityEngine.UI.Button m_BtnSelectComEmpty;

    [NonSerialized] public IUserReplicationData m_CurrentURD;
    [NonSerialized] public int m_CharaID;

    [NonSerialized] public PhotonPlayer MPhotonPlayer;
}
