/*
 * Drives a player profile panel that shows a player's name, rank, level and experience gauge,
 * clan, story and multiplayer battle records and comment, and lets the local user rename
 * themselves or change their comment. One shared instance is created from a prefab by the static
 * factories, which set the page type, data and close callback and then call LoadData. LoadData
 * does nothing until Start has wired the buttons and set m_InitedFlag, and Start then loads with
 * m_StartAutoInitFlag. Name and comment edits open message windows whose OK button sends a request
 * through the web socket manager; success updates labels, m_MyPageData and local save data, and a
 * failure maps the server status to an error window. GetRefData fetches another player's data and
 * caches it per player id.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Pb;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class CUI_MyPage : CMonoBehaviour
{
	/// <summary>
	/// Selects which position table SetCharacterID consults: GetInstancePlayerPop sets NORMAL, and
	/// both GetInstanceClanPop overloads set CRAN.
	/// </summary>
	public enum PAGE_TYPE
	{
		/// <summary>
		/// ノーマル
		/// </summary>
		NORMAL,
		/// <summary>
		/// クラン
		/// </summary>
		CRAN
	}

	/// <summary>
	/// static getter
	/// </summary>
	static private CUI_MyPage m_Instance = null;

    /// <summary>
    /// Read only by SetCharacterID, so changing it affects only later calls to that method.
    /// </summary>
    private PAGE_TYPE m_PageType = PAGE_TYPE.NORMAL;

    /// <summary>
    /// Written into every label by SetText(true) so a panel shows a neutral value before real data
    /// arrives.
    /// </summary>
    readonly string BLANK_TEXT = "---";
    [SerializeField]
    private Text m_NameText = null;
	[SerializeField]
	private Text m_LevelText = null;
    [SerializeField]
    private Text m_ExpText = null;
    [SerializeField]
    private Text m_NextExpText = null;
    [SerializeField]
    private Image m_ExpGage = null;
	[SerializeField]
	private PlayerRankImage m_RankImage = null;

	[SerializeField]
	private Text m_CuranText = null;

	[SerializeField]
	private MyapegeTextList storyHistory = null;

	[SerializeField]
	private MyapegeTextList multiHistory = null;

	

	[SerializeField]
	private Text m_PlayerCommentText = null;

    [SerializeField]
    private Button m_Btn_NameEdit = null;
    [SerializeField]
    private Button m_Btn_CommentEdit = null;
    [SerializeField]
    private Button m_Btn_Back = null;

    [SerializeField]
    private TemplateButtonController NameEditDecideButton = null;

    [SerializeField]
    private CUICmnMessageWin m_NameEditParent = null;
    [SerializeField]
    private CUICmnMessageWin m_CommentEditParent = null;

    [SerializeField]
    private CUIBuyWindowController m_CUIBuyWindowController = null;

    //プレイヤー詳細表示から呼ばれたら true
    [SerializeField]
    private bool m_DispMyInfoFlag = false;

	/// <summary>
	/// Used only to build ERROR_MSG_COMMENT_LENGTH_OVER; the code here does not measure the comment
	/// against it before sending, and the length error comes back as a server status.
	/// </summary>
	private const int COMMENT_LENGTH = 40;

    public CMyPageData m_MyPageData = null;
    public CUserClanData m_UserClanData = null;

    /// <summary>
    /// Invoked first by OnClick_Close; set through the write-only OnClick_BackButtonAction
    /// property, which each factory assigns.
    /// </summary>
    private System.Action m_OnClick_BackButtonAction;

    // キャラクターがある表示位置
    readonly Vector2 m_DefaultCharaImagePos = new Vector2(-685f, -80f);

    // 常設表示用
    readonly Dictionary<ECharacter, Vector2> m_SetCharaImagePos_NormalPage = new Dictionary<ECharacter, Vector2>
	{
		{ECharacter.PC_Yuzuki, new Vector2(-707f, -80f)},
		{ECharacter.PC_Daichi, new Vector2(-745f, -80f)},
		{ECharacter.PC_Jin, new Vector2(-727f, -80f)},
		{ECharacter.PC_Rumon, new Vector2(-723f, -80f)},
		{ECharacter.PC_Rei, new Vector2(-781f, -80f)},
		{ECharacter.PC_Saki, new Vector2(-727f, -80f)},
		{ECharacter.PC_Lucy, new Vector2(-762f, -80f)},
		{ECharacter.PC_Talio, new Vector2(-762f, -80f)},
		{ECharacter.PC_Meiring, new Vector2(-711f, -80f)}
	};

    // サムネイル用
    readonly Dictionary<ECharacter, Vector2> m_SetCharaImagePos_CranPage = new Dictionary<ECharacter, Vector2>
	{
		{ECharacter.PC_Talio, new Vector2(-727f, -122f)},
	};


    //プレイヤーランキング
    [SerializeField]
    private CClan_BaseFrame playerRanking = null;
    //マイページ画像
    [SerializeField]
    private GameObject mypageCalam = null;

    [SerializeField]
    private Button rankingButton = null;
    

    //■タブボタン
    [SerializeField]
    private Button storyTab = null;
    [SerializeField]
    private GameObject storyTabOn = null;
    [SerializeField]
    private GameObject storyColum = null;
    [SerializeField]
    private Button multiTab = null;
    [SerializeField]
    private GameObject multiTabOn = null;
    [SerializeField]
    private GameObject multiColum = null;


    
    /// <summary>
    /// Pairs the profile and clan data for one player; this is the unit stored in m_DataCacheList
    /// and handed to GetRefData's callback.
    /// </summary>
    public class CDataSet
    {
        public CMyPageData m_MyPageData = null;
        public CUserClanData m_UserClanData = null;
    }

    /// <summary>
    /// Keyed by player id and filled only from successful GetRefData responses. Entries are never
    /// refreshed, so a cached player keeps the first fetched data until ClearCacheData runs.
    /// </summary>
    private Dictionary<long, CDataSet> m_DataCacheList = new Dictionary<long, CDataSet>();

    private readonly string PAY_NAME_CHANGE_MONEY_CONF_MESSAGE_FROMAT = "名前を変更する場合、{0}ゴールドかかります。\r\n名前を変更しますか？";

    private readonly string ERROR_MSG_OVERLAP = "入力された名前はすでに存在します\r\n他の名前を入力してください";
    private readonly string ERROR_MSG_LENGTH_OVER_FORMAT = "コードネームは10文字以内で入力してください";
    private readonly string ERROR_MSG_NAME_LENGTH_OVER = "コードネームは10文字以内で入力してください";
    private readonly string ERROR_MSG_NG_WORD_MATCH = "NGワードが含まれているため設定できません";

    private readonly string ERROR_MSG_DONT_HAVE_ENOUGH_GOLD = "必要なGOLDが不足しています";
    private readonly string ERROR_MSG_COMMENT_LENGTH_OVER = "入力されたコメントは長すぎます" + Environment.NewLine + COMMENT_LENGTH + "文字以内で入力してください";

	[SerializeField]
    private CUICmnMessageWin m_ErrorWindow = null;
    /// <summary>
    /// True while a GetRefData or StartNameChange request is outstanding; the edit buttons and
    /// OnEndEdit_Name ignore user input while it is set.
    /// </summary>
    private bool m_IsConneecting = false;

    // input text
    [SerializeField]
    private InputField m_NameInputField = null;
    [SerializeField]
    private InputField m_CommentInputField = null;
    
    /// <summary>
    /// Found lazily from the input field's placeholder the first time SetInputObjTextNameStr or
    /// SetInputObjTextCommentStr runs, then reused.
    /// </summary>
    private Text m_NamePlaceholderText = null;
    private Text m_CommentPlaceholderText = null;
    
    /// <summary>
    /// Hold the last values reported by the input fields' end-edit events; StartCommentChange sends
    /// m_NewCommentStr and OpenPayMoneyConf passes m_NewNameStr on.
    /// </summary>
    string m_NewCommentStr = string.Empty;
    string m_NewNameStr = string.Empty;
    
    /// <summary>
    /// Read live from m_MyPageData, so they change as soon as a successful edit writes the new
    /// value; any use before m_MyPageData is assigned throws.
    /// </summary>
    private string m_BeforeName { get { return m_MyPageData.m_UserName; } }
    private string m_BeforeComment { get { return m_MyPageData.m_PlayerComment; } }

    bool m_EnableNameChangeFlag = true;

	readonly string nameInputPlaceHolder = "名前を入力（10文字まで）";
    readonly string commentInputPlaceHodler = "コメントを入力（40文字まで）";

    /// <summary>
    /// Passed to LoadData from Start; SetTextBlank can set it to false before Start runs, so the
    /// blank labels are not replaced by a data load.
    /// </summary>
    private bool m_StartAutoInitFlag = true;


    /// <summary>
    /// Returns RenamePriceRMoney from the common parameter definition, or 1 when that definition is
    /// not available.
    /// </summary>
    private int GetNameChangePayGold()
    {
        if(CMonoSingleton<CResourceManager>.Instance.DB.GetCommonParametersDef() == null)
        {
            return 1;
        }

        return CMonoSingleton<CResourceManager>.Instance.DB.GetCommonParametersDef().RenamePriceRMoney;
    }

    /// <summary>
    /// Fills the panel from a server player-info response, copying it into freshly created data
    /// objects rather than keeping the response.
    /// </summary>
    public static CUI_MyPage GetInstanceClanPop( PBPlayerInfoResp i_PBPlayerInfoResp, Transform i_Parent, System.Action i_CloseAction = null )
    {
        if( m_Instance == null )
        {
            // All three factories load this same prefab; only the page type and data they assign
            // differ.
            GameObject pb_obj = GameObject.Instantiate( CMonoSingleton<CResourceManager>.Instance.Load( "Prefabs/UI/OutGame/MyPage_CranPop" ), new Vector3( 0, 0, 0 ), Quaternion.identity ) as GameObject;

            if( pb_obj == null ) { return null; }

            m_Instance = pb_obj.GetComponent<CUI_MyPage>();
            // The cache is cleared only when a new instance is created; reusing the existing
            // instance keeps earlier entries.
            m_Instance.ClearCacheData();
        }

        // A null parent leaves the current parent unchanged, but the local position is reset to
        // the origin in both cases.
        if( i_Parent != null )
        {
            m_Instance.gameObject.transform.parent = i_Parent;
        }

        m_Instance.gameObject.transform.localPosition = new Vector3( 0, 0, 0 );

        m_Instance.SetPageType( PAGE_TYPE.CRAN );
        
        m_Instance.m_MyPageData = new CMyPageData();
        m_Instance.m_UserClanData = new CUserClanData();
        // Passes -1 as the last argument, where GetRefData passes the requested player id.
        i_PBPlayerInfoResp.ToCopy( m_Instance.m_MyPageData, m_Instance.m_UserClanData, -1 );

        m_Instance.OnClick_BackButtonAction = i_CloseAction;

        // Before Start has run this call returns at once because m_InitedFlag is still false;
        // Start performs the load itself later.
        m_Instance.LoadData( true );

        return m_Instance;
    }

	/// <summary>
	/// Walks the character definitions; the callback returns true for each definition whose type
	/// differs from inCharaID and false once it has handled the matching one. The position starts
	/// at m_DefaultCharaImagePos and is replaced by the page type's table entry when one exists: on
	/// a NORMAL page PC_Rei gives (-781, -80), on a CRAN page PC_Talio gives (-727, -122), and
	/// PC_Yuzuki on a CRAN page has no entry and keeps (-685, -80).
	/// </summary>
	public void SetCharacterID(ECharacter inCharaID)
	{
		var resourceManager = CMonoSingleton<CResourceManager>.Instance;
		resourceManager.DB.ForEachCharacterDef
		( 
		    characterDef =>
            {
				if( characterDef.CharaType != inCharaID )
				{
				    return true;
				}


				Vector2 result = m_DefaultCharaImagePos;
    	        Vector2 setPos;

    	        // 生成先によって　位置調整
    	        if( m_PageType == CUI_MyPage.PAGE_TYPE.NORMAL )
    	        {
    	            if( m_SetCharaImagePos_NormalPage.TryGetValue( characterDef.CharaType, out setPos ) )
    	            {
    	                result.x = setPos.x;
    	                result.y = setPos.y;
    	            }
    	        }
    	        else
    	        {
    	            if( m_SetCharaImagePos_CranPage.TryGetValue( characterDef.CharaType, out setPos ) )
    	            {
    	                result.x = setPos.x;
    	                result.y = setPos.y;
    	            }
    	        }

				return false;
            }
        );
	}

    /// <summary>
    /// Unlike the response-based overload, this keeps the caller's CMyPageData object itself, so a
    /// successful rename or comment change also writes into the caller's object. The clan data is
    /// wrapped in a new CUserClanData.
    /// </summary>
    public static CUI_MyPage GetInstanceClanPop( CMyPageData i_MyPageData, IUserClanData i_UserClanData, Transform i_Parent, System.Action i_CloseAction = null )
	{
        if( m_Instance == null )
        {
            GameObject pb_obj = GameObject.Instantiate( CMonoSingleton<CResourceManager>.Instance.Load( "Prefabs/UI/OutGame/MyPage_CranPop" ), new Vector3( 0, 0, 0 ), Quaternion.identity ) as GameObject;
			
            if( pb_obj == null ) { return null; }

            m_Instance = pb_obj.GetComponent<CUI_MyPage>();
            m_Instance.ClearCacheData();
        }

        if( i_Parent != null )
        {
            m_Instance.gameObject.transform.parent = i_Parent;
        }

        m_Instance.gameObject.transform.localPosition = new Vector3( 0, 0, 0 );

        m_Instance.SetPageType( PAGE_TYPE.CRAN );
        
        m_Instance.m_MyPageData = i_MyPageData;
        m_Instance.m_UserClanData = new CUserClanData( i_UserClanData );

        m_Instance.OnClick_BackButtonAction = i_CloseAction;

        m_Instance.LoadData( true );

        return m_Instance;
    }

    /// <summary>
    /// Same sequence as the clan overload with a CMyPageData argument, but sets the NORMAL page
    /// type, so SetCharacterID uses the normal-page position table.
    /// </summary>
    public static CUI_MyPage GetInstancePlayerPop( CMyPageData i_MyPageData, IUserClanData i_UserClanData, Transform i_Parent, System.Action i_CloseAction = null )
    {
        if( m_Instance == null )
        {
            GameObject pb_obj = GameObject.Instantiate( CMonoSingleton<CResourceManager>.Instance.Load( "Prefabs/UI/OutGame/MyPage_CranPop" ), new Vector3( 0, 0, 0 ), Quaternion.identity ) as GameObject;

            if( pb_obj == null ) { return null; }

            m_Instance = pb_obj.GetComponent<CUI_MyPage>();
            m_Instance.ClearCacheData();
        }

        if( i_Parent != null )
        {
            m_Instance.gameObject.transform.parent = i_Parent;
        }

        m_Instance.gameObject.transform.localPosition = new Vector3( 0, 0, 0 );

        m_Instance.SetPageType( PAGE_TYPE.NORMAL );

        m_Instance.m_MyPageData = i_MyPageData;
        m_Instance.m_UserClanData = new CUserClanData( i_UserClanData );

        m_Instance.OnClick_BackButtonAction = i_CloseAction;

        m_Instance.LoadData( true );

        return m_Instance;
    }

	/// <summary>
	/// Only stores the value; it takes effect the next time SetText reaches SetCharacterID.
	/// </summary>
	public void SetPageType( PAGE_TYPE i_PageType )
    {
        m_PageType = i_PageType;
    }

    /// <summary>
    /// Write-only. When true, LoadData builds data from local save data if none was given and shows
    /// the edit buttons, and OnClick_Close leaves the object active.
    /// </summary>
    public bool DispMyInfo
    {
        set{ m_DispMyInfoFlag = value; }
    }
    /// <summary>
    /// プレイヤーランキング表示切り替え
    /// </summary>
    public void OpenPlayerRanking()
    {
        // Toggles on the ranking frame's current active state: opening the ranking hides the
        // my-page column and closing it shows the column again.
        if (!playerRanking.gameObject.GetActive())
        {
            playerRanking.Open();
            mypageCalam.SetActive(false); 
        } else 
        {
           playerRanking.Close();
           mypageCalam.SetActive(true);  
        }
    }

    /// <summary>
    /// A cache hit calls i_FinishAction immediately and sends nothing. On a miss it requests the
    /// player's info and calls i_FinishAction from the response callback, only on success.
    /// </summary>
    public void GetRefData( long i_PlayerId, System.Action<CDataSet> i_FinishAction )
    {
        CDataSet pb_DataSet = new CDataSet();

        if( m_DataCacheList.TryGetValue( i_PlayerId, out pb_DataSet ) )
        {
            i_FinishAction( pb_DataSet );
            return;
        }

        var param = new PBPlayerInfo();

        param.PlayerId = i_PlayerId;

        m_IsConneecting = true;
        // m_IsConneecting stays true until this callback runs, which blocks name and comment
        // editing for the duration.
        CMonoSingleton<CWebSocketManager>.Instance.Send( param, this, ( EWebSockResult i_Result, object i_pbRespObj ) =>
        {
            m_IsConneecting = false;

            // After a common error the method returns without calling i_FinishAction and without
            // showing its own error window.
            if( CUIBuyWindowController.IsCommonErrorCheck( i_Result, m_ErrorWindow ) )
            {
                return;
            }

            bool result = false;
            string errorLog = string.Empty;

            PBPlayerInfoResp pb_resonce = i_pbRespObj as PBPlayerInfoResp;
            if( pb_resonce == null )
            {
                errorLog = "resonce is Null";
            }
            else if( pb_resonce.status == PBPlayerInfoResp.Status.SUCCESS )
            {
                result = true;

                CDataSet pb_ResultSet = new CDataSet();

                pb_ResultSet.m_MyPageData = new CMyPageData();
                pb_ResultSet.m_UserClanData = new CUserClanData();
                pb_resonce.ToCopy( pb_ResultSet.m_MyPageData, pb_ResultSet.m_UserClanData, i_PlayerId );

                // Dictionary.Add throws on a duplicate key, which could occur if two requests for
                // the same player were in flight; the first response to arrive is the one cached.
                if( ! m_DataCacheList.ContainsKey( i_PlayerId ) )
                {
                    m_DataCacheList.Add( i_PlayerId, pb_ResultSet );
                }

                i_FinishAction( pb_ResultSet );
            }
            else
            {
                errorLog = pb_resonce.status.ToString();
            }

            // Covers both a null response and a non-success status; the caller's i_FinishAction is
            // never called in these cases.
            if( ! result )
            {
                CUIBuyWindowController.CreateErrorWindow( m_ErrorWindow, CUIBuyWindowController.ERROR_MSG_ERROR, null );
                Debug.LogError( "Error : " + errorLog );
            }
        });
    }

    public void ClearCacheData()
    {
        m_DataCacheList.Clear();
    }

    public Action OnClick_BackButtonAction
    {
        set{ m_OnClick_BackButtonAction = value; }
    }

    
    /// <summary>
    /// True only when the new name differs from the stored name as a string, so resubmitting the
    /// current name sends nothing.
    /// </summary>
    bool IsEditName( string i_NewName )
    {
        return ( i_NewName != m_BeforeName ? true : false );
    }

    bool IsEditComment( string i_NewComment )
    {
        return ( i_NewComment != m_BeforeComment ? true : false );
    }
    


    // Use this for initialization
    void Start()
    {
        // Buttons are wired before the flag is set and data is loaded, so LoadData can show edit
        // buttons that already have listeners.
        SetButtonInit();

        // Must come before LoadData, which returns immediately while this flag is false.
        m_InitedFlag = true;
        LoadData( m_StartAutoInitFlag );

        // Every bot definition's user name goes into m_NGNames, so StartNameChange rejects a
        // rename to any bot's name without contacting the server.
        CMonoSingleton<CResourceManager>.Instance.DB.ForEachBotDef( def =>
        {
            m_NGNames.Add( def.UserName );
            return true;
        });
    }
    
    void SetButtonInit()
    {
        if( m_Btn_Back != null )
        {
            m_Btn_Back.onClick.AddListener( OnClick_Close );
        }

        if( m_Btn_NameEdit != null )
        {
            m_Btn_NameEdit.onClick.AddListener( ( ) => { OnClick_NameEdit( ); } );
            // Both edit buttons start hidden; only LoadData shows them, and only when
            // m_DispMyInfoFlag is true.
            m_Btn_NameEdit.gameObject.SetActive( false );
        }

        if( m_Btn_CommentEdit != null )
        {
            m_Btn_CommentEdit.onClick.AddListener( ( ) => { OnClick_CommentEdit( ); } );
            m_Btn_CommentEdit.gameObject.SetActive( false );
        }

        //プレイヤーランキング画面を開く
        if( rankingButton != null )
        {
            rankingButton.onClick.AddListener( ( ) => { OpenPlayerRanking(); } );
        }

        // End-edit records the candidate name; value-changed only updates the decide button, and
        // only while the name edit window is active.
        if( m_NameInputField != null )
        {
        	m_NameInputField.onEndEdit.AddListener( ( string editedStr ) => { OnEndEdit_Name( editedStr ); } );
            
            //入力切り替え監視
            m_NameInputField.onValueChanged.AddListener((string editedStr) => { 
            	//名前入力欄ならば
	            if(m_NameEditParent.gameObject.activeSelf)
	            {
	            	//空欄と現名称でなければ入力可
	            	NameEditDecideButton.interactable = !string.IsNullOrEmpty(editedStr) && editedStr != m_BeforeName;

	            	//ボタンプッシュで高さ補正が乱れるので 無効化して補正して戻している
	            	NameEditDecideButton.gameObject.SetActive(false); 
	            	NameEditDecideButton.gameObject.SetActive(true);
	            }
        	});
		}

        if( m_CommentInputField != null )
        {
            // The comment field only records its value on end-edit; nothing is sent until the
            // comment window's OK button is pressed.
            m_CommentInputField.onEndEdit.AddListener( (string editedStr ) => { m_NewCommentStr = editedStr; } );
        }

        //ストーリータブ表示
        if (storyTab != null)
        {
            // Each tab shows its own highlight and column and hides the other tab's, so exactly
            // one column is visible after either click.
            storyTab.onClick.AddListener(() =>
            {
                storyTabOn.gameObject.SetActive(true);
                multiTabOn.gameObject.SetActive(false);
                storyColum.gameObject.SetActive(true);
                multiColum.gameObject.SetActive(false);
            });
        }

        if (multiTab != null)
        {
            multiTab.onClick.AddListener(() =>
            {
                storyTabOn.gameObject.SetActive(false);
                multiTabOn.gameObject.SetActive(true);
                storyColum.gameObject.SetActive(false);
                multiColum.gameObject.SetActive(true);
            });
        }

	}

    /// <summary>
    /// Records the edited name for a later OK press; while a request is outstanding the edit is
    /// discarded and the field is reset to the current name.
    /// </summary>
    void OnEndEdit_Name( string i_NewName )
    {
        if( m_IsConneecting )
        {
	        SetInputObjTextNameStr(m_BeforeName);

            return;
        }

		m_NewNameStr = i_NewName;
        m_EnableNameChangeFlag = false;
	}

    /// <summary>
    /// Setting InputField.text also raises onValueChanged, so while the name window is active this
    /// call also runs the decide-button listener set up in SetButtonInit.
    /// </summary>
    void SetInputObjTextNameStr( string i_Name )
    { 
        if( m_NameInputField == null )
        {
            return;
        }

        if( m_NamePlaceholderText == null )
        {
            m_NamePlaceholderText = m_NameInputField.placeholder.GetComponent<Text>();
        }
        m_NamePlaceholderText.text = nameInputPlaceHolder;
        m_NameInputField.text = i_Name;
    }

    void SetInputObjTextCommentStr( string i_Comment )
    { 
        if( m_CommentInputField == null )
        {
            return;
        }

        if( m_CommentPlaceholderText == null )
        {
            m_CommentPlaceholderText = m_CommentInputField.placeholder.GetComponent<Text>();
        }
        m_CommentPlaceholderText.text = commentInputPlaceHodler;
        m_CommentInputField.text = i_Comment;
    }

    /// <summary>
    /// Opens the name window with OK/Cancel. The window's close animation runs first, then button
    /// id 0 leads to OpenPayMoneyConf; any other id only closes it.
    /// </summary>
    void OnClick_NameEdit()
    {
        if( m_IsConneecting ) { return; }

        m_NameEditParent.IsVisible = true;
        // アクション割り当て
        m_NameEditParent.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;

        m_NameEditParent.OnButtonClickCallback = ( int buttonId ) =>
        {
            m_NameEditParent.Close( ( ) =>
            {
                m_NameEditParent.IsVisible = false;

                if( buttonId == 0 )
                {
                    OpenPayMoneyConf( );
                }
            });
        };
		        
              
        // 表示
        m_NameEditParent.Open();
		
        //入力欄を初期化
		SetInputObjTextNameStr( m_BeforeName );
        // Set after the field is reset, so the decide button always starts disabled whatever the
        // value-changed listener decided.
        NameEditDecideButton.interactable = false;
        
    }

	//■コメントの変更
    void OnClick_CommentEdit()
    {
        // Same flow as the name editor: the window closes, then button id 0 starts
        // StartCommentChange.
        if( m_IsConneecting ) { return; }

        m_CommentEditParent.IsVisible = true;
        m_CommentEditParent.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;

        m_CommentEditParent.OnButtonClickCallback = ( int buttonId ) =>
        {
            m_CommentEditParent.Close( ( ) =>
            {
                m_CommentEditParent.IsVisible = false;

                if( buttonId == 0 )
                {
                    StartCommentChange( );
                }
            });
        };

        m_CommentEditParent.Open();

        // The field is reset to the stored comment each time the window opens.
        SetInputObjTextCommentStr( m_BeforeComment );
    }

    /// <summary>
    /// Sends m_NewCommentStr only when it differs from the stored comment; unlike a rename, no
    /// waiting window is shown.
    /// </summary>
    private void StartCommentChange()
    {
        Debug.Log("StartCommentChange");

        if( ! IsEditComment( m_NewCommentStr ) )
        {
            return;
        }

		var param = new PBSetIntroduction();
		param.Introduction = m_NewCommentStr;

        CMonoSingleton<CWebSocketManager>.Instance.Send( param, this, ( EWebSockResult i_Result, object i_pbRespObj ) =>
        {
            if( CUIBuyWindowController.IsCommonErrorCheck( i_Result, m_ErrorWindow ) )
            {
                // On a common error the input field is reset to the stored comment.
                SetInputObjTextCommentStr( m_BeforeComment );
                return;
            }

            bool result = false;
            string errorLog = string.Empty;
            string errorMessage = CUIBuyWindowController.ERROR_MSG_ERROR; 
            PBSetIntroductionResp pb_resonce = i_pbRespObj as PBSetIntroductionResp;
            if( pb_resonce == null )
            {
                errorLog = "resonce is Null";
            }
            else
            { 
                // FAILURE and any status not listed keep the generic ERROR_MSG_ERROR message, as
                // does a null response.
                switch( pb_resonce.status )
                {
                    case PBSetIntroductionResp.Status.SUCCESS:
                        result = true;
                        break;

                    case PBSetIntroductionResp.Status.FAILURE:
                        break;

					case PBSetIntroductionResp.Status.ERROR_NG_WORD_MATCH:
						errorMessage = ERROR_MSG_NG_WORD_MATCH;
						break;

                    case PBSetIntroductionResp.Status.ERROR_LENGE_OVER:
                        errorMessage = ERROR_MSG_COMMENT_LENGTH_OVER;
                        break;
                }
            }

            // Success updates the input field, m_MyPageData, local save data (saved at once) and
            // the wrapped label, in that order.
            if( result )
            {
                Debug.Log("success!!~");
                SetInputObjTextCommentStr( m_NewCommentStr );
                m_MyPageData.m_PlayerComment = m_NewCommentStr;
                
                CMonoSingleton<CSaveDataManager>.Instance.UserData.PlayerComment = m_MyPageData.m_PlayerComment;
                CMonoSingleton<CSaveDataManager>.Instance.Save();

                m_PlayerCommentText.text = GetWrappedComment( m_NewCommentStr );
            }
            else
            {
                CUIBuyWindowController.CreateErrorWindow( m_ErrorWindow, errorMessage, null );

                SetInputObjTextCommentStr( m_BeforeComment );
            }
        });
    }

    /// <summary>
    /// Inserts at most one line break, after the first 20 characters: a 25-character comment
    /// becomes 20 characters, a newline, then 5, and a 20-character comment is unchanged. Null or
    /// empty gives an empty string.
    /// </summary>
    string GetWrappedComment( string i_Comment )
    {
        if( string.IsNullOrEmpty( i_Comment ) )
        {
            return string.Empty;
        }

        string result = i_Comment;

        if( result.Length > 20 )
        {
            result = result.Insert( 20, "\n" );
        }

        return result;
    }

    /// <summary>
    /// Shows no dialog of its own; it calls StartNameChange directly when the pending name differs
    /// from the current one and otherwise does nothing.
    /// </summary>
    private void OpenPayMoneyConf()
    {        
        if( ! IsEditName( m_NewNameStr ) )
        {
            return;
        }

        StartNameChange( m_NewNameStr );
    }

	/// <summary>
	/// Filled with bot user names in Start; StartNameChange checks with exact, case-sensitive
	/// string equality.
	/// </summary>
	private List<string> m_NGNames = new List<string>();

    /// <summary>
    /// Rejects bot names locally, then sends the change with a button-less waiting window open; the
    /// response closes that window before showing either the result or an error.
    /// </summary>
    private void StartNameChange( string i_NewName )
    {
		//NGワードに一致するか
		if( m_NGNames.Contains( i_NewName ) )
		{
			CUIBuyWindowController.CreateErrorWindow( m_ErrorWindow, ERROR_MSG_NG_WORD_MATCH, null );
            SetInputObjTextNameStr( m_BeforeName );
			return;	
		}

        m_IsConneecting = true;

		//NGワードに一致しなかったら、サーバー通信実行
        var param = new PBNameChange();
        param.ChangeName = m_NewNameStr;
        // This window has no buttons and stays open until the response callback closes it through
        // CloseCmnWindow.
        m_ErrorWindow.OpenCommonWindowNoButton( "通信中", "サーバと通信しています・・・・" );

        CMonoSingleton<CWebSocketManager>.Instance.Send( param, this, ( EWebSockResult i_Result, object i_pbRespObj ) =>
        {
            m_IsConneecting = false;

            // On a common error the waiting window is closed first and the field is reset to the
            // current name in its close callback.
            if( CUIBuyWindowController.IsCommonErrorCheck( i_Result, m_ErrorWindow ) )
            {
                m_ErrorWindow.CloseCmnWindow( ( ) =>
                {
                    SetInputObjTextNameStr( m_BeforeName );
                });
                return;
            }

            bool result = false;
            string errorLog = string.Empty;
            string errorMessage = CUIBuyWindowController.ERROR_MSG_ERROR; 
            PBNameChangeResp pb_resonce = i_pbRespObj as PBNameChangeResp;
            if( pb_resonce == null )
            {
                errorLog = "resonce is Null";
            }
            else
            {
                errorLog = pb_resonce.status.ToString();
                // Statuses map to specific messages; FAILURE, a null response and any status not
                // listed keep the generic ERROR_MSG_ERROR message.
                switch( pb_resonce.status )
                {
                    case PBNameChangeResp.Status.SUCCESS:
                        result = true;
                        break;

                    case PBNameChangeResp.Status.OVERLAP:
                        errorMessage = ERROR_MSG_OVERLAP;
                        break;

                    case PBNameChangeResp.Status.FAILURE:
                        break;

                    case PBNameChangeResp.Status.ERROR_NG_WORD_MATCH:
                        errorMessage = ERROR_MSG_NG_WORD_MATCH;
                        break;

                    case PBNameChangeResp.Status.ERROR_NAME_LENGTH_OVER:
                        errorMessage = ERROR_MSG_NAME_LENGTH_OVER;
                        break;

                    case PBNameChangeResp.Status.ERROR_DONT_HAVE_ENOUGH_GOLD:
                        errorMessage = ERROR_MSG_DONT_HAVE_ENOUGH_GOLD;
                        break;
                }
            }

            m_ErrorWindow.CloseCmnWindow( ( ) =>
            {
                if( result )
                {
                    // The chained assignment updates the label and m_MyPageData together, which
                    // also changes m_BeforeName for later edits.
                    m_NameText.text = m_MyPageData.m_UserName = i_NewName;
                    SetInputObjTextNameStr( i_NewName );

			        CMonoSingleton<CSaveDataManager>.Instance.UserData.UserName = i_NewName;
			        CMonoSingleton<CSaveDataManager>.Instance.Save();

                    m_EnableNameChangeFlag = false;

                    // Asks the fundage panel to refresh itself after the rename succeeds.
                    CUIFundagePanel.instance.ValidAction((CUIFundagePanel panel) => {
                        panel.RefreshPanel();
                    });
                }
                else
                {
                    CUIBuyWindowController.CreateErrorWindow( m_ErrorWindow, errorMessage, null );
                    
                    SetInputObjTextNameStr( m_BeforeName );
                }
            });
        });
    }

	/// <summary>
	/// Runs the close callback first; the panel hides itself only when it is not in my-info mode.
	/// </summary>
	public void OnClick_Close()
    {
            if (m_OnClick_BackButtonAction != null)
            {
                m_OnClick_BackButtonAction();
            }

            if (!m_DispMyInfoFlag)
            {
                this.gameObject.SetActive(false);
            }
    }

    /// <summary>
    /// Blanks every label right away and stores the flag that Start will pass to LoadData.
    /// </summary>
    public void SetTextBlank( bool i_StartAutoInitFlag )
    {
        SetText( true );
        m_StartAutoInitFlag = i_StartAutoInitFlag;
    }

    /// <summary>
    /// Set only in Start; until then LoadData does nothing, including calls made by the factories.
    /// </summary>
    bool m_InitedFlag = false;
    // ページ遷移のたびに呼ばれる
    public void LoadData( bool i_SetFlag = true )
    {
        // Edit buttons are always hidden again on each load and shown again below only in my-info
        // mode.
        if( !m_InitedFlag )   return;

        if( m_Btn_NameEdit != null )
        {
            m_Btn_NameEdit.gameObject.SetActive( false );
        }

        if( m_Btn_CommentEdit != null )
        {
            m_Btn_CommentEdit.gameObject.SetActive( false );
        }

        // With i_SetFlag false, the load stops after hiding the edit buttons and leaves all labels
        // as they were.
        if(!i_SetFlag)
        {
            return;
        }

        if( m_DispMyInfoFlag )
        {
            // 他人表示ではなし
            if( m_MyPageData == null )
            {
                // Built from local save data only when no data was assigned; data a factory
                // supplied is kept.
                m_MyPageData = new CMyPageData();
                CMonoSingleton<CSaveDataManager>.Instance.UserData.SetupMyPageData( m_MyPageData );
            }

            m_Btn_NameEdit.gameObject.SetActive( true );
            m_Btn_CommentEdit.gameObject.SetActive( true );
        }

        SetText( );
    }

    private void SetText( bool i_SetBlankFlag = false )
    {
        // The blank path does not need m_MyPageData, so it can run before any data exists.
        if( i_SetBlankFlag )
        {
            m_NameText.text = BLANK_TEXT;
            m_LevelText.text = BLANK_TEXT;
            m_ExpText.text = BLANK_TEXT;
            m_NextExpText.text = BLANK_TEXT;

            if( m_ExpGage != null )
            {
                m_ExpGage.fillAmount = 0;
            }
			// Rank 0 is passed for the blank state, and the gauge above is emptied.
			m_RankImage.SetRank(0);
			m_CuranText.text = BLANK_TEXT;

			storyHistory.WinCntText.text = BLANK_TEXT;
			storyHistory.DestroyText.text = BLANK_TEXT;
			storyHistory.ContinueDestText.text = BLANK_TEXT;
			storyHistory.KillText.text = BLANK_TEXT;
			storyHistory.TopText.text = BLANK_TEXT;
			storyHistory.HeadShotText.text = BLANK_TEXT;

			multiHistory.WinCntText.text = BLANK_TEXT;
			multiHistory.DestroyText.text = BLANK_TEXT;
			multiHistory.ContinueDestText.text = BLANK_TEXT;
			multiHistory.KillText.text = BLANK_TEXT;
			multiHistory.TopText.text = BLANK_TEXT;
			multiHistory.HeadShotText.text = BLANK_TEXT;			

            m_PlayerCommentText.text = BLANK_TEXT;

            return;
        }

        // Without data the previous label contents remain unchanged.
        if( m_MyPageData == null )
        {
            return;
        }		
        var resourceMaster = CMonoSingleton<CResourceManager>.Instance;
        m_NameText.text = m_MyPageData.m_UserName;

        m_RankImage.SetRank(m_MyPageData.m_PlayerRank);

		// With null clan data the clan label keeps whatever it showed before; otherwise it shows a
		// fixed label when not in a clan, or the clan name.
		if(m_UserClanData != null)
		{
			m_CuranText.text = (m_UserClanData.IsJoinClan == false) ? "未所属" : m_UserClanData.ClanName;
		}

		//■プレイヤーランク(Lv)を更新する
        int playerLevel = resourceMaster.DB.CalcUserLevel(m_MyPageData.m_Exp);
        m_LevelText.text = "Lv." + playerLevel.ToString();

        // Both the level and the gauge ratio are computed from the total experience by the
        // resource database.
        float levelRatio = resourceMaster.DB.CalcLevelRatio(m_MyPageData.m_Exp);
       
        if( m_ExpText != null )
        {
            m_ExpText.text = m_MyPageData.m_Exp.ToString();
        }

        if( m_NextExpText != null )
        {
	        ulong thisLevelAmountEXP = resourceMaster.DB.CalcNextLevelExp( playerLevel );
            // Subtracts the current experience from the value CalcNextLevelExp returns for this
            // level: a value of 1500 with 1200 experience shows 300 after the prefix text.
            int nextLevelRemainingEXP = ( int )( thisLevelAmountEXP - m_MyPageData.m_Exp );
            m_NextExpText.text = "あと" + nextLevelRemainingEXP.ToString();
        }



		//■ストーリー戦績
		CMypageStoryHistory storyHistoryData = m_MyPageData.m_StoryBattleHistory;
		// Story progress comes from local save data rather than from m_MyPageData.
		int pDataPage = CMonoSingleton<CSaveDataManager>.Instance.UserData.StoryPage;
		int pDataIndex = CMonoSingleton<CSaveDataManager>.Instance.UserData.StoryIndex;
		// True in my-info mode or when the shown player's name equals the saved user name.
		bool isOwnData = m_DispMyInfoFlag || m_MyPageData.m_UserName == CMonoSingleton<CSaveDataManager>.Instance.UserData.UserName;
		// Story progress is shown only when both the page and the index are above zero; it is
		// read from local save data, so it is shown only when the displayed player is the user.
		if(isOwnData && pDataPage > 0 && pDataIndex > 0)
		{
			storyHistory.WinCntText.text = string.Format( "{0}章{1}話", pDataPage.ToString() , pDataIndex.ToString());  //ストーリーの進行度
		}
		else
		{
			storyHistory.WinCntText.text = "---";   //ないっぽいので
		}

		// The remaining story figures come from the player's own data and are shown for any
		// player.
		storyHistory.DestroyText.text = storyHistoryData.m_TotalFieldObjectKillCount.ToString();
        storyHistory.ContinueDestText.text = storyHistoryData.m_BestPlayerContinuousKillCount.ToString();
        storyHistory.KillText.text = storyHistoryData.m_TotalPlayerKillCount.ToString();
        storyHistory.TopText.text = storyHistoryData.m_TotalMatchMvpCount.ToString();
        storyHistory.HeadShotText.text = storyHistoryData.m_TotalPlayerHeadShotKillCount.ToString();

		//■集会戦績
		CMypageBattleHistory multiHistoryData = m_MyPageData.m_MultiBattleHistory;
		uint cntw = multiHistoryData.m_TotalMatchWinCount;  //勝利数
        uint cntl = multiHistoryData.m_TotalMatchLoseCount; //敗北数
        uint cntd = multiHistoryData.m_TotalMatchDrawCount; //同率数
		// Total matches played is wins plus losses plus draws: 12, 5 and 3 give 20.
		uint totals = cntw + cntl + cntd;                               //全部足すと全部の戦闘数

		multiHistory.WinCntText.text = string.Format( "{0}戦", totals.ToString());
		multiHistory.DestroyText.text = multiHistoryData.m_TotalFieldObjectKillCount.ToString();
        multiHistory.ContinueDestText.text = multiHistoryData.m_BestPlayerContinuousKillCount.ToString();
        multiHistory.KillText.text = multiHistoryData.m_TotalPlayerKillCount.ToString();
        multiHistory.TopText.text = multiHistoryData.m_TotalMatchMvpCount.ToString();
        multiHistory.HeadShotText.text = multiHistoryData.m_TotalPlayerHeadShotKillCount.ToString();

		// Each line shows how many times the player finished in that place.
		multiHistory.firstText.text  = "1位 " + multiHistoryData.mTotalRank1 + "回";
        multiHistory.secondText.text = "2位 " + multiHistoryData.mTotalRank2 + "回";
        multiHistory.thirdText.text  = "3位 " + multiHistoryData.mTotalRank3 + "回";

		//■EXPゲージ
		if(m_ExpGage != null)
		{
			// The gauge uses the ratio computed earlier from the same experience value.
			m_ExpGage.fillAmount = levelRatio;
		}

        // The comment label uses GetWrappedComment, so a long comment breaks after its first 20
        // characters.
        m_PlayerCommentText.text = GetWrappedComment( m_MyPageData.m_PlayerComment );
        
        // プレイ中のユニット セットしなおし
        if(m_MyPageData.m_PlayCharacter == ECharacter.Unknown)
        {
            // With an unknown character the method returns here, so the name and comment input
            // fields are not refreshed.
            return;
        }

        // After the character step the name and comment input fields are reset to the stored
        // values, discarding any unsent edits.
        SetCharacterID(m_MyPageData.m_PlayCharacter);


        // 入力文字エリア 更新
        SetInputObjTextNameStr( m_BeforeName );
        SetInputObjTextCommentStr( m_BeforeComment );
    }
}
