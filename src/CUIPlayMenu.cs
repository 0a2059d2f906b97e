/*
 * Builds the play menu screen and routes its inputs through one dispatcher. Start first makes one
 * battle-field button per entry in the BattleFieldInfos asset, then wires the two tabs (by click
 * and by flick) and the multiplayer buttons. Tab and battle-field inputs all reach PlayMenuAction
 * as an int code. Opening a tab hides that tab and slides its scroll in. CloseScroll slides any
 * open scroll back out and re-shows its tab when the tween ends. The remaining methods only switch
 * the modal windows on and off.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CUIPlayMenu : MonoBehaviour
{
    enum PlayMenuActionType
    {
        FRIEND_EXPEDITIONARY_TAB = 0,
        MY_EXPEDITIONARY_TAB,
        /// <summary>
        /// Battle-field codes are this value plus the entry's m_ID, so any code of 100 or more is
        /// read back as a battle field; m_ID 3 gives 103 and then OpenBattleField(3).
        /// </summary>
        BATTLE_FIELD_ID = 100,
    }
    
    [SerializeField] RectTransform m_BattleFieldBase;
    [SerializeField] BattleFieldInfos m_BattleFieldInfos;

    [SerializeField] Button m_FriendExpeditionaryTab;
    [SerializeField] Button m_MyExpeditionaryTab;
    [SerializeField] RectTransform m_FriendExpeditionaryScroll;
    [SerializeField] RectTransform m_MyExpeditionaryScroll;
    
    [SerializeField] GameObject m_GameTypeWindow;
    [SerializeField] GameObject m_PlayTypeWindow;
    [SerializeField] GameObject m_MultiPlayButton;
    [SerializeField] GameObject m_ExpeditionaryButton;
    [SerializeField] GameObject m_ClanMutchButton;
    [SerializeField] GameObject m_MultiPlayCodeInputButton;
    [SerializeField] GameObject m_MultiPlayCodeInputWindow;
    
    void Start()
    {
        SetupBattleField();

        m_FriendExpeditionaryTab.onClick.AddListener( () => { PlayMenuAction( (int)PlayMenuActionType.FRIEND_EXPEDITIONARY_TAB ); } );

        m_MyExpeditionaryTab.onClick.AddListener( () => { PlayMenuAction( (int)PlayMenuActionType.MY_EXPEDITIONARY_TAB ); } );

        m_MultiPlayButton.GetComponent<Button>().onClick.AddListener( OpenPlayTypeWindow ); // マルチプレイ
        m_ClanMutchButton.GetComponent<Button>().onClick.AddListener( OpenPlayTypeWindow ); // 部隊対戦
        m_MultiPlayCodeInputButton.GetComponent<Button>().onClick.AddListener( OpenMultiPlayCodeInputWindow ); // プレイコード入力
        
        // Flicks reuse the click codes, so flicking right off the friend tab or left off the my
        // tab opens the same scroll as a click; both tabs need a FlickButton component, since a
        // missing one leaves fbutton null.
        FlickButton fbutton = m_FriendExpeditionaryTab.gameObject.GetComponent<FlickButton>();
        fbutton.m_FlickRightAction += () => { PlayMenuAction( (int)PlayMenuActionType.FRIEND_EXPEDITIONARY_TAB ); };
        
        fbutton = m_MyExpeditionaryTab.gameObject.GetComponent<FlickButton>();
        fbutton.m_FlickLeftAction += () => { PlayMenuAction( (int)PlayMenuActionType.MY_EXPEDITIONARY_TAB ); };
    }

    void Update()
    {   
    }

    void SetupBattleField()
    {
        RectTransform copyTargetRectTransform = null;
        int count = 0;

        // The template itself is used for the first entry and clones are made only for the rest,
        // so an empty list leaves the template with its prefab text and no listener.
        foreach( BattleFieldInfo bfinfo in m_BattleFieldInfos.m_BattleFieldInfos )
        {
            // マスタから対戦エリア登録
            if ( copyTargetRectTransform == null )
            {
                // 1つ目の並びはPrefabから取得
                copyTargetRectTransform = m_BattleFieldBase.GetComponent<RectTransform>();
            }
            else
            {
                // 2つ目以降はコピー
                copyTargetRectTransform = Instantiate( m_BattleFieldBase );
                // Passing false keeps the clone's local layout values instead of preserving its
                // world position under the new parent.
                copyTargetRectTransform.SetParent( m_BattleFieldBase.transform.parent, false );
                // Each clone takes the template's current index, pushing the template one place
                // later, so the order becomes clone 2, clone 3, ..., template, and the first entry
                // draws on top.
                copyTargetRectTransform.transform.SetSiblingIndex( m_BattleFieldBase.transform.GetSiblingIndex() );
            }

            // 位置は値から指定
            copyTargetRectTransform.anchoredPosition = bfinfo.m_Pos;

            // 対戦エリア名称
            Text name = copyTargetRectTransform.gameObject.GetComponentInChildren<Text>();
            name.text = bfinfo.m_Name;
            
            {
                // ボタン登録
                Button button = copyTargetRectTransform.gameObject.GetComponent<Button>();
                // foreach gives each iteration its own bfinfo, so every listener sends its own
                // entry's id.
                button.onClick.AddListener( () => { PlayMenuAction( (int)PlayMenuActionType.BATTLE_FIELD_ID + bfinfo.m_ID ); } );
            }

            count++;
        }
    }
    
    void PlayMenuAction( int type )
    {
        Hashtable arg = null;
        switch ( type )
        {
        // 友カゲフレンド開催
        case (int)PlayMenuActionType.FRIEND_EXPEDITIONARY_TAB:
            // Hiding the tab marks this scroll as open; CloseScroll reads exactly this flag.
            m_FriendExpeditionaryTab.gameObject.SetActive( false );
            arg = new Hashtable();
            arg.Add( "x", 0 );
            arg.Add( "isanchoredposition", true );
            arg.Add( "time", 0.5f );
            arg.Add( "easetype", iTween.EaseType.linear );
            iTween.MoveTo( m_FriendExpeditionaryScroll.gameObject, arg );
            break;
        
        // 私の遠征
        case (int)PlayMenuActionType.MY_EXPEDITIONARY_TAB:
            m_MyExpeditionaryTab.gameObject.SetActive( false );
            arg = new Hashtable();
            arg.Add( "x", 1520 );
            arg.Add( "isanchoredposition", true );
            arg.Add( "time", 0.5f );
            arg.Add( "easetype", iTween.EaseType.linear );
            iTween.MoveTo( m_MyExpeditionaryScroll.gameObject, arg );
            break;
            
        default:
            if ( type >= (int)PlayMenuActionType.BATTLE_FIELD_ID )
            {
                OpenBattleField( type - (int)PlayMenuActionType.BATTLE_FIELD_ID );
            }
            break;
        }
    }

    public void LeftButtonExit()
    {
        PlayMenuAction( (int)PlayMenuActionType.FRIEND_EXPEDITIONARY_TAB );
    }

    /// <summary>
    /// Each open scroll moves at a fixed speed of 800 rather than over a fixed time, so the slide
    /// lasts longer the farther the scroll is from its closing x.
    /// </summary>
    public void CloseScroll()
    {
        if ( m_FriendExpeditionaryTab.gameObject.activeSelf == false )
        {
            Hashtable arg = new Hashtable();
            arg.Add( "x", -400 );
            arg.Add( "isanchoredposition", true );
            arg.Add( "speed", 800f );
            arg.Add( "easetype", iTween.EaseType.linear );
            // iTween calls this method by name on this object, so renaming either completion
            // method stops its tab from reappearing without any error.
            arg.Add( "oncomplete", "CloseScrollCompleteFriend" );
            arg.Add( "oncompletetarget", gameObject );
            iTween.MoveTo( m_FriendExpeditionaryScroll.gameObject, arg );
        }

        if ( m_MyExpeditionaryTab.gameObject.activeSelf == false )
        {
            Hashtable arg = new Hashtable();
            arg.Add( "x", 1920 );
            arg.Add( "isanchoredposition", true );
            arg.Add( "speed", 800f );
            arg.Add( "easetype", iTween.EaseType.linear );
            arg.Add( "oncomplete", "CloseScrollCompleteMy" );
            arg.Add( "oncompletetarget", gameObject );
            iTween.MoveTo( m_MyExpeditionaryScroll.gameObject, arg );
        }
    }

    void CloseScrollCompleteFriend()
    {
        m_FriendExpeditionaryTab.gameObject.SetActive( true );
    }

    void CloseScrollCompleteMy()
    {
        m_MyExpeditionaryTab.gameObject.SetActive( true );
    }

    /// <summary>
    /// The id is ignored; every battle field opens the same game type window.
    /// </summary>
    void OpenBattleField( int id )
    {        
        m_GameTypeWindow.SetActive( true );
    }

    void OpenPlayTypeWindow()
    {
        m_PlayTypeWindow.SetActive( true );
    }

    void OpenMultiPlayCodeInputWindow()
    {
        m_MultiPlayCodeInputWindow.SetActive( true );
    }

    public void CloseMultiPlayCodeInputWindow()
    {
        m_MultiPlayCodeInputWindow.SetActive( false );
    }

    public void CloseGameTypeWindow()
    {
        m_GameTypeWindow.SetActive( false );
    }

    public void ClosePlayTypeWindow()
    {
        m_PlayTypeWindow.SetActive( false );
    }
}
