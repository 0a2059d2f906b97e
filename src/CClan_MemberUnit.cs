/*
 * Shows one clan member row. SetUnitData reads the member table and sets the role flags from key
 * presence, along with the player id, text fields and role label. It also sets the greet button
 * state and an icon found by scanning the character definitions. OnGreet sends a greeting through
 * the root clan screen and marks the row greeted. OnPlayer builds a request table and asks the
 * root to open player information.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Pb;

public class CClan_MemberUnit : CMonoBehaviour
{
    #region PROPERTY

    /// <summary>
    /// プレイヤーID
    /// </summary>
    public long PlayerID { get; protected set; }

    /// <summary>
    /// プレイヤー名
    /// </summary>
    public string PlayerName { get { return (this.m_PlayerName == null) ? string.Empty : this.m_PlayerName.text; } }

    /// <summary>
    /// 自分かどうか
    /// </summary>
    public bool IsMine { get; protected set; }

    /// <summary>
    /// リーダーかどうか
    /// </summary>
    public bool IsLeader { get; protected set; }

    /// <summary>
    /// サブリーダーかどうか
    /// </summary>
    public bool IsSubleader { get; protected set; }

    /// <summary>
    /// 挨拶したかどうか
    /// </summary>
    public bool IsAlreadyGreet { get; protected set; }

    [SerializeField]
    private GameObject m_LeaderMark;

    [SerializeField]
    private Text mLeaderText;

    /// <summary>
    /// プレイヤー名アサイン
    /// </summary>
    [SerializeField]
    private Text m_PlayerName;

    /// <summary>
    /// レベルアサイン
    /// </summary>
    [SerializeField]
    private Text m_LevelText;

    /// <summary>
    /// 挨拶ボタン
    /// </summary>
    [SerializeField]
    private CClan_ButtonToggle m_GreetButton;

    /// <summary>
    /// 戦歴
    /// </summary>
    [SerializeField]
    private Text m_WinText;

    /// <summary>
    /// バトルポイント
    /// </summary>
    [SerializeField]
    private Text m_Point;

    #endregion

    /// <summary>
    /// Taken from the "root" key. When it is null, OnGreet sends nothing and OnPlayer does nothing.
    /// </summary>
    private CClan_MyClan m_Root;


    /// <summary>
    /// ユニットデータ設定
    /// </summary>
    /// <param name="unitData"></param>
    public void SetUnitData(Hashtable unitData)
    {
        // Each flag comes only from the key's presence; values are ignored.
        this.m_Root = (unitData.ContainsKey("root") == true) ? (unitData["root"] as CClan_MyClan) : (null);
        this.IsMine = unitData.ContainsKey("mine") == true;
        this.IsLeader = unitData.ContainsKey("leader") == true;
        this.IsSubleader = unitData.ContainsKey("subleader") == true;
        // "pid" must be a boxed long for this cast; without the key the id is 0.
        this.PlayerID = (unitData.ContainsKey("pid") == true) ? ((long)unitData["pid"]) : (0);
        //user name
        if (this.m_PlayerName != null)
        {
            // "name", "level", "win", "lose" and "battle_point" are read without a presence check
            // whenever their Text fields are assigned.
            this.m_PlayerName.text = unitData["name"].ToString();
        }

        if (this.m_LevelText != null)
        {
            this.m_LevelText.text = unitData["level"].ToString();
        }

        if (this.m_WinText != null)
        {
            this.m_WinText.text = string.Format("勝利数:{0} 敗北数:{1}", unitData["win"].ToString(), unitData["lose"].ToString());
        }

        if (this.m_Point != null)
        {
            this.m_Point.text = unitData["battle_point"].ToString();
        }

        //リーダ表記
        if (this.IsLeader == true)
        {
            // Leader takes precedence over subleader when both keys are present.
            mLeaderText.text = "リーダー";
        }
        else if (this.IsSubleader == true)
        {
            mLeaderText.text = "サブリーダー";
        }
        else
        {
            //メンバー
            mLeaderText.text = string.Empty;
        }

        //挨拶ボタン
        if (this.IsMine == true)
        {
            // Your own row hides the greet button. Without a "greet" key, the button state is left
            // unchanged.
            this.m_GreetButton.gameObject.SetActive(false);
        }
        else if (unitData.ContainsKey("greet") == true)
        {
            // A greet value of 1 means already greeted; any other int means not yet.
            this.SetGreetButtonState((((int)unitData["greet"]) == 1));
        }

        var resourceManager = CMonoSingleton<CResourceManager>.Instance;
        // The callback returns false once the matching definition is handled, and true to keep
        // checking the others.
        resourceManager.DB.ForEachCharacterDef(characterDef =>
        {
            if (characterDef == null)
            {
                Debug.Log("Nothing ChraDef");
                return true;
            }

            // Without "last_character_id", id 1 is used. The value is computed inside the callback
            // for each definition.
            int lastCharacterId = unitData.ContainsKey("last_character_id") ? (int)unitData["last_character_id"] : 1;
            if ((int)characterDef.CharaType == lastCharacterId)
            {
                Debug.Log("キャラパス　：" + characterDef.PicResPath);
                var iconSprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(characterDef.PicResPath);
                // The sprite is replaced only when the loaded sprite is valid; otherwise the
                // previous one stays.
                if (iconSprite.CheckValid())
                {
                    m_LeaderMark.GetComponent<Image>().sprite = iconSprite;
                }
                return false;
            }

            return true;
        });

    }

    /// <summary>
    /// 挨拶する
    /// </summary>
    public void OnGreet()
    {
        if ((this.IsCanGreet() == false))
        {
            return;
        }

        if (this.m_Root != null)
        {
            Hashtable req = new Hashtable();
            req["playerid"] = this.PlayerID;
            this.m_Root.RequestClanGreeting(req);
        }

        // The button and flag are set to greeted even when m_Root is null and no request was sent.
        this.SetGreetButtonState(true);
    }

    /// <summary>
    /// 挨拶ボタン状態を設定
    /// </summary>
    /// <param name="already"></param>
    public void SetGreetButtonState(bool already)
    {
        if (this.m_GreetButton != null)
        {
            // true drives the toggle to its clicked state, false to its released state.
            if (already == true)
            {
                this.m_GreetButton.OnClick();
            }
            else
            {
                this.m_GreetButton.OnRelease();
            }
        }

        this.IsAlreadyGreet = already;
    }

    public bool IsCanGreet()
    {
        //自分には挨拶できない
        if (this.IsMine == true)
        {
            return false;
        }
        //挨拶済みなら挨拶できない
        return !(this.IsAlreadyGreet == true);
    }

    public void OnPlayer()
    {
        if (this.m_Root != null)
        {
            Hashtable req = new Hashtable();
            // This request uses "player_id", while OnGreet uses "playerid".
            req["player_id"] = this.PlayerID;
            req["name"] = this.PlayerName;

            // Exactly one role key is added, with leader checked before subleader.
            if (this.IsLeader == true)
            {
                req["leader"] = true;
            }
            else if (this.IsSubleader == true)
            {
                req["subleader"] = true;
            }
            else
            {
                req["member"] = true;
            }

            if (this.IsMine == true)
            {
                req["mine"] = true;
            }

            this.m_Root.OpenPlayerInformation(req);
        }
    }
}
