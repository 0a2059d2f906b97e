/*
 * Drives the map editor's on-screen HUD as a single live instance: Awake registers it, caches
 * scene objects found by fixed paths under BaseCanvas, maps text fields and prepares the
 * background canvas, and Start then fills the category, object and base map scroll views from
 * database definitions. Each scroll-view button gets a CUIEventTrigger whose callback data carries
 * the owning ScrollRect, so drags that start on a button are passed on to the list, while releases
 * select a category, hand an object to OnRelease_ObjectBtn or send a base map id to the editor
 * controller. CurrentFolder records which bottom folder is showing, and every show, switch and
 * hide of the folders goes through it. Awake must run before Start, since the scroll views are
 * built from the folder parts and object prefab cached there.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

using System;
using System.Collections.Generic;
using MoreLinq;
using DG.Tweening;

/// <summary>
/// Only one instance may be alive at a time: Awake throws if Current is already set, and OnDestroy
/// clears it.
/// </summary>
public class CUIMapEditorHud : CMonoBehaviour
{
	/// <summary>
	/// Keys of TextPartsNameTable; SetText writes to the Text component cached for each key.
	/// </summary>
	public enum ETextParts
	{
		MaxEnergy,
		CurrentEnergy,
		ObjectName,
		ObjectStat,
		MapID,
	}

	/// <summary>
	/// Each bottom folder consists of a title text object and a body scroll view.
	/// </summary>
	enum EUIParts_FolderParts
	{
		Title,
		Body,
	}

	/// <summary>
	/// Left is the enum's first value, so arrow callback data that is never set to Right scrolls
	/// left.
	/// </summary>
	private enum EHorizontalDir
	{
		Left,
		Right,
	}

	/// <summary>
	/// Callback data stored on each scroll-view trigger; the ScrollRect lets the drag handlers pass
	/// pointer events on to the list that holds the button.
	/// </summary>
	private class CScrollViewBtnCBData_Base : CUIEventTrigger.ICallbackData
	{
		public ScrollRect m_ScrollRect;
	}
	private class CScrollViewBtnCBData_Category : CScrollViewBtnCBData_Base
	{
		/// <summary>
		/// The first placeable definition found for this category's type; only its FieldObjType is
		/// read on release.
		/// </summary>
		public IFieldObjectDef m_FieldObDef;
	}
	private class CScrollViewBtnCBData_Object : CScrollViewBtnCBData_Base
	{
		public IUserFieldObjectData m_UserFieldObjData;
		public IFieldObjectDef m_FieldObDef;
	}
	private class CScrollViewBtnCBData_Basemap : CScrollViewBtnCBData_Base
	{
		/// <summary>
		/// Shown on the button as a two-digit number and passed to the controller on release.
		/// </summary>
		public int m_BaseMapId; 
	}
	private class CScrollViewBtnCBData_Arrow : CScrollViewBtnCBData_Base
	{
		public EHorizontalDir m_Dir;
	}
	
	/// <summary>
	/// One instance is reused for every button in a loop; Name and Text are overwritten before each
	/// InstantiateScrollViewButton call.
	/// </summary>
	private class CCreateButtonBaseParams
	{
		public CCreateButtonBaseParams( 
			GameObject i_Prefab,
			GameObject i_Parent,
			string i_ButtonName,
			string i_TextCompName,
			string i_ButtonText )
		{
			Prefab = i_Prefab;
			Parent = i_Parent;
			Name = i_ButtonName;
			TextCompName = i_TextCompName;
			Text = i_ButtonText;
		}
		/// <summary>
		/// Copies all five properties from another parameter set.
		/// </summary>
		public CCreateButtonBaseParams( CCreateButtonBaseParams i_CopyFrom )
		{
			Prefab = i_CopyFrom.Prefab;
			Parent = i_CopyFrom.Parent;
			Name = i_CopyFrom.Name;
			TextCompName = i_CopyFrom.TextCompName;
			Text = i_CopyFrom.Text;
		}

		public GameObject Prefab { get; set; }
		public GameObject Parent { get; set; }
		public string Name { get; set; }
		public string TextCompName { get; set; }
		public string Text { get; set; }
	}

	/// <summary>
	/// Handlers left null are skipped when the trigger is wired up.
	/// </summary>
	private class CCreateButtonCallbackParams
	{
		public CCreateButtonCallbackParams()
		{
		}

		public UnityAction<CUIEventTrigger, PointerEventData> OnBeginDrag { get; set; }
		public UnityAction<CUIEventTrigger, PointerEventData> OnDrag { get; set; }
		public UnityAction<CUIEventTrigger, PointerEventData> OnEndDrag { get; set; }
		public UnityAction<CUIEventTrigger, PointerEventData> OnLongPress { get; set; }
		public UnityAction<CUIEventTrigger, PointerEventData> OnLongpressRelease { get; set; }
		public UnityAction<CUIEventTrigger, PointerEventData> OnRelease { get; set; }

		/// <summary>
		/// Required: when it is null, InstantiateScrollViewButton attaches no trigger and returns
		/// null.
		/// </summary>
		public CUIEventTrigger.ICallbackData CallbackData { get; set; }
	}


	//------------------------------------------------------------------------
	// public
	public 			EUIParts_Folder 											CurrentFolder		{ get; private set; }		// 現在のフォルダタイプ
	/// <summary>
	/// Set true in Awake. While false, OnDrag_ScrollViewBtn stops passing drag moves to the
	/// ScrollRect; begin and end drag are still passed on.
	/// </summary>
	public 			bool 														CallScrollViewEvent	{ get; set; }				// スクロールビューの動作するフラグ。trueの時スクロールされていた、Eventを流す

	/// <summary>
	/// Stays a zero vector when the settings asset is missing; it is scaled by the bias argument in
	/// UpdateObjectControlPos.
	/// </summary>
	private 		Vector3	m_ObjectCtrlOffset;

	/// <summary>
	/// Found by the name btn_ObjectControl and hidden in Awake until ShowObjectControl is called.
	/// </summary>
	private 		GameObject														m_GO_ObjectControl;
	private 		GameObject 														m_GO_ObjectCreate;									// ベース
	private 		GameObject 														m_GO_ObjectInfo;									// インフォメーションベース
	private 		GameObject 														m_GO_BasemapConfirm;								// ベースマップ確認UI
	private 		GameObject 														m_GO_MapSelect;				
	private 		GameObject 														m_GO_Cost;
	private 		GameObject 														m_GO_FundagePanel;
	public 			GameObject 														m_GO_RootCanvas;									// rootとなるCanvas
	/// <summary>
	/// Filled once in SetupDynamicTextParts; a part whose object was not found has no entry, and
	/// SetText then does nothing.
	/// </summary>
	private 		Dictionary<ETextParts, Text>									m_TextComponents 	= new Dictionary<ETextParts, Text>();

	/// <summary>
	/// Filled in InitChache; parts not found in the scene are left out, so the folder switching
	/// loops only touch the parts that exist.
	/// </summary>
	private 		Dictionary<EUIParts_FolderParts, GameObject>					m_CategoryFolderParts	= new Dictionary<EUIParts_FolderParts, GameObject>();		//カテゴリーフォルダーよう
	private 		Dictionary<EUIParts_FolderParts, GameObject>					m_ObjectFolderParts		= new Dictionary<EUIParts_FolderParts, GameObject>();		//オブジェクトフォルダーよう
	private 		Dictionary<EUIParts_FolderParts, GameObject>					m_BasemapFolderParts	= new Dictionary<EUIParts_FolderParts, GameObject>();		//ベースマップフォルダーよう

	private 		GameObject														m_Prefab_ObjectBtn;
	/// <summary>
	/// Holds only category buttons created with callback data, for UpdateCategoryButtonText to
	/// refresh.
	/// </summary>
	private 		List<GameObject> 												m_BtnGOList_CategoryTab = new List<GameObject>();			// カテゴリーリストのボタンのキャッシュ

	/// <summary>
	/// Compared with Unknown to tell whether a category has been chosen; SetupScrollView_Category
	/// sets it to the first type it sees, and a category button release replaces it.
	/// </summary>
	private 		EFieldObjectType												m_CurrentCategory;									// 現在のカテゴリータイプ

	/// <summary>
	/// Invoked when an object button is released, with the pointer's screen position and the
	/// button's definition.
	/// </summary>
	public 	UnityAction<Vector2, IFieldObjectDef> OnRelease_ObjectBtn { get; set; }

	/// <summary>
	/// Keys of ButtonPartsNameTable; the circled numbers match those on the table entries.
	/// </summary>
	public enum EUIParts_Btn
	{
		Home,							// ①
		MapRoll,						// ②
		MapPitch,						// ④
		ObjectSet,						// ⑤
		ObjectReturn,					// ⑥
		ObjectDelete,					// ⑦
		ObjectRotate,					// ⑧
		NextMap,						// ⑨
		PrevMap,						// ⑩
		MapSet_ON,						// ⑪-2
		MapSet_OFF,						// ⑪-1
		ObjectSelect,			// ⑫-1
		ObjectSelect_Back,		// ⑯
		BasemapUse,				// ⑫-2
		BasemapSet,				// ⑬-2
		BottomColumn_Close,		// ⑰
		BasemapConfirm_Yes,		// ⑱
		BasemapConfirm_No,		// ⑲
		Capture,				// ⑳
	}

	/// <summary>
	/// Hide means the bottom column is closed; the other three values name the folder shown inside
	/// it.
	/// </summary>
	public enum EUIParts_Folder
	{
		Hide,
		Category,
		Object,
		Basemap,
	}
	/// <summary>
	/// Each value is zero-padded to three digits, so level 1 shows as 001 and cost 30 as 030;
	/// OBJINFO_STAT has no damage placeholder and takes three arguments.
	/// </summary>
	private static readonly string	OBJINFO_STAT_ATTACK			= "レベル：{0:000}\n" + "耐久値：{1:000}\n" + "コスト：{2:000}\n" + "攻撃力：{3:000}";
	private static readonly string	OBJINFO_STAT				= "レベル：{0:000}\n" + "耐久値：{1:000}\n" + "コスト：{2:000}\n" + "攻撃力： - ";
	/// <summary>
	/// Fractions of the screen size: on a 1920x1080 screen the info panel is placed 92.16 px right
	/// and 280.8 px above the pressed button.
	/// </summary>
	private static readonly Vector2	OBJINFO_2DOFFSET_SCRPCT_BTN	= new Vector2( 0.048f, 0.260f );

	// root
	private static readonly string													GO_ROOTCANVAS			= "BaseCanvas";
	/// <summary>
	/// Slash-separated paths passed to GameObject.Find, all starting from the root canvas.
	/// </summary>
	private static readonly string													GO_FUNDAGEPANEL			= GO_ROOTCANVAS + "/FundagePanel";

	private static readonly string 													GO_OBJCREATE 			= GO_ROOTCANVAS + "/BottomColumn";					// パーム要素Create_Base
	private static readonly string 													GO_COST					= GO_ROOTCANVAS + "/CostColumn";
	public static readonly string 													GO_MAPSELECT			= GO_ROOTCANVAS + "/MapSelect";
	private static readonly string 													GO_OBJECTINFO			= GO_ROOTCANVAS + "/Object_Info";
	public static readonly string													GO_BASEMAP_CONFIRM		= GO_ROOTCANVAS + "/Basemap_Info";
	private static readonly string 													GO_OBJFOLDER 			= GO_OBJCREATE + "/Category_Folder_alpha";			// ⑬
	/// <summary>
	/// Child of each scroll view body that receives the generated buttons.
	/// </summary>
	private static readonly string 													SCROLLCONTENT_NAME		= "Content";
	private static readonly string													BTN_OBJECT_CONTROL		= "btn_ObjectControl";
	private static readonly string 													PREFAB_BTN_CATEGORY		= "Prefabs/UI/MapEditor/BtnCategory";				// ⑭-1
	private static readonly string 													PREFAB_BTN_OBJECT		= "Prefabs/UI/MapEditor/BtnObject";					// ⑭-2
	private static readonly string 													PREFAB_BTN_BASEMAP		= "Prefabs/UI/MapEditor/BtnBasemap";				// ⑱
	private static readonly string													BTN_CATEGORY_TXTCOMP_NAME	= "CategoryNameValue";
	private static readonly string													BTN_CATEGORY_NUMCOMP_NAME	= "txt_CategoryNumberValue";
	private static readonly string													BTN_OBJECT_TXTCOMP_NAME	= "CategoryNameValue";
	private static readonly string													BTN_OBJECT_IMGCOMP_NAME	= "icon_ObjectCategory";
	private static readonly string													BTN_BASEMAP_TXTCOMP_NAME	= "BaseMapNameValue";
	private static readonly string 													BTN_ARROW_L				= "btn_WindowArrow_Left";
	private static readonly string 													BTN_ARROW_R				= "btn_WindowArrow_Right";
	private static readonly string 													CANVAS_BG				= "cvs_bg";
	private static readonly string 													POSTFIX_BTN_ON			= "_On";
	private static readonly string 													POSTFIX_BTN_OFF			= "_Off";
	private static readonly string 													BTN_MAPSET				= "btn_Set";
	/// <summary>
	/// Each folder's title and body objects live under the same Category_Folder_alpha parent; the
	/// three tables differ only in child names.
	/// </summary>
	private static readonly Dictionary<EUIParts_FolderParts, string>				CategoryFolderGOs		= new Dictionary<EUIParts_FolderParts, string>
	{
		{ EUIParts_FolderParts.Title, 	GO_OBJFOLDER + "/txt_CategoryTitle" },	// カテゴリータイル
		{ EUIParts_FolderParts.Body, 	GO_OBJFOLDER + "/bg_Window/ScrollView_Category" },	// カテゴリーボディ
	};
	private static readonly Dictionary<EUIParts_FolderParts, string>				ObjectFolderGOs			= new Dictionary<EUIParts_FolderParts, string>
	{
		{ EUIParts_FolderParts.Title, 	GO_OBJFOLDER + "/txt_CategoryValue" },	// オブジェクトタイトル
		{ EUIParts_FolderParts.Body, 	GO_OBJFOLDER + "/bg_Window/ScrollView_Object" },	// オブジェクトボディ
	};
	private static readonly Dictionary<EUIParts_FolderParts, string>				BaseMapFolderGOs			= new Dictionary<EUIParts_FolderParts, string>
	{
		{ EUIParts_FolderParts.Title, 	GO_OBJFOLDER + "/txt_BaseMapTitle" },			// ベースマップタイトル
		{ EUIParts_FolderParts.Body, 	GO_OBJFOLDER + "/bg_Window/ScrollView_BaseMap" },	// ベースマップボディ
	};
	/// <summary>
	/// Object names searched for below a parent (BaseCanvas by default); MapSet_ON and MapSet_OFF
	/// resolve to btn_Set_On and btn_Set_Off.
	/// </summary>
	private static readonly Dictionary<EUIParts_Btn, string>	ButtonPartsNameTable		= new Dictionary<EUIParts_Btn, string>
	{
		{EUIParts_Btn.Home, 				"btn_Home"				},	// ①
		{EUIParts_Btn.MapRoll, 				"btn_MapRoll"			},	// ②
		{EUIParts_Btn.MapPitch, 			"btn_MapPitch"			},	// ④
		{EUIParts_Btn.ObjectSet, 			"btn_ObjectSet"			},	// ⑤
		{EUIParts_Btn.ObjectReturn,			"btn_ObjectReturn"		},	// ⑥
		{EUIParts_Btn.ObjectDelete, 		"btn_ObjectDelete"		},	// ⑦
		{EUIParts_Btn.ObjectRotate,			"btn_ObjectRotate"		},	// ⑧
		{EUIParts_Btn.NextMap,				"btn_NextMap"			},	// ⑨
		{EUIParts_Btn.PrevMap,				"btn_PrevMap"			},	// ⑩
		{EUIParts_Btn.MapSet_ON,			BTN_MAPSET + POSTFIX_BTN_ON},	// ⑪-2
		{EUIParts_Btn.MapSet_OFF,			BTN_MAPSET + POSTFIX_BTN_OFF},	// ⑪-1
		{EUIParts_Btn.ObjectSelect,			"btn_ObjectFolder"					},	// ⑫-1
		{EUIParts_Btn.ObjectSelect_Back,	"btn_Back"								},	// ⑯
		{EUIParts_Btn.BasemapUse,			"btn_BaseMaptFolder"				},	// ⑫-2
		{EUIParts_Btn.BasemapSet,			"btn_BaseMapSet"					},	// ⑬-2
		{EUIParts_Btn.BottomColumn_Close,	"btn_Close"								},	// ⑰
		{EUIParts_Btn.BasemapConfirm_Yes,	"btn_OK"						},	// ⑱
		{EUIParts_Btn.BasemapConfirm_No,	"btn_Cancel"					},	// ⑲
		{EUIParts_Btn.Capture,				"btn_Capture"					},	// ⑳
	};
	/// <summary>
	/// Direction is taken from each name's last five characters: btn_WindowArrow_Right ends in
	/// Right, while btn_WindowArrow_Left ends in _Left and keeps the default Left.
	/// </summary>
	private static readonly List<string>										ArrowNames				= new List<string> // スクロールビューの左右移動ボタン
	{
		BTN_ARROW_L,
		BTN_ARROW_R,
	};
	
	/// <summary>
	/// Full Find paths of the Text objects filled by SetText.
	/// </summary>
	private static readonly Dictionary<ETextParts, string>						TextPartsNameTable		= new Dictionary<ETextParts, string>
	{
		{ETextParts.MaxEnergy,				GO_COST + "/txt_CostMax"		},
		{ETextParts.CurrentEnergy,			GO_COST + "/txt_CostValue"		},
		{ETextParts.ObjectName,				GO_OBJECTINFO + "/txt_ObjName"	},
		{ETextParts.ObjectStat,				GO_OBJECTINFO + "/txt_ObjStat"	},
		{ETextParts.MapID,					GO_MAPSELECT + "/txt_MapNumber_Value"	},
	};
	
	// singleton
	private static CUIMapEditorHud s_Current;
	
	/// <summary>
	/// Null before the first Awake and after OnDestroy.
	/// </summary>
	public static CUIMapEditorHud Current
	{
		get
		{
			return s_Current;
		}
	}

	//------------------
	// Functions
	//------------------

	// Buttons
	public string GetButtonName( EUIParts_Btn i_UIParts )
	{
		// On a missing key TryGetValue leaves outName null, which callers treat as no button and
		// return early.
		string outName;
		if ( !ButtonPartsNameTable.TryGetValue( i_UIParts, out outName ) )
		{
		}
		return outName;
	}
	/// <summary>
	/// Returns null when the enum has no name or the parent is not found; GameObject.Find only
	/// returns active objects, so the parent must be active.
	/// </summary>
	GameObject GetButtonGO( EUIParts_Btn i_UIParts, string i_ParentGOName = "" )
	{
		string ButtonName = GetButtonName( i_UIParts );
		if ( string.IsNullOrEmpty( ButtonName ) ) return null;


		if( string.IsNullOrEmpty( i_ParentGOName ) )
		{
			i_ParentGOName = GO_ROOTCANVAS;
		}

		GameObject	rootCanvas		= GameObject.Find( i_ParentGOName );
		if ( rootCanvas.CheckNull() ) return null;

		return rootCanvas.FindInChildren( ButtonName, true );
	}
	/// <summary>
	/// Returns the Button component of the object found by GetButtonGO.
	/// </summary>
	UnityEngine.UI.Button GetButton( EUIParts_Btn i_UIParts, string i_ParentGOName = "" )
	{
		return GetButtonGO( i_UIParts, i_ParentGOName ).GetComponent<UnityEngine.UI.Button>();
	}
	// find and set to button
	public void AddButtonCallback( EUIParts_Btn i_UIParts, Action<UnityEngine.UI.Button> i_Callback, string i_ParentGOName = "" )
	{
		// The listener is added only when both the name and the parent resolve; otherwise the call
		// does nothing.
		string ButtonName = GetButtonName( i_UIParts );
		if ( string.IsNullOrEmpty( ButtonName ) )	return;

		if( string.IsNullOrEmpty( i_ParentGOName ) )
		{
			i_ParentGOName = GO_ROOTCANVAS;
		}
		GameObject.Find( i_ParentGOName ).CheckValidAction( canvas => SetupUI_Button( canvas, ButtonName, i_Callback ) );
	}

	//------------------
	// Monobehaviours
	//------------------
	protected override void Awake()
	{
		// A second HUD fails here instead of replacing the registered one.
		if ( CUIMapEditorHud.Current != null )
		{
			throw new InvalidOperationException( "CUIMapEditorHud.Current is not null." );
		}
		
		s_Current = this;

		// Caching comes first because the later setup steps and Start read the cached objects.
		InitChache();
		SetupDynamicTextParts();
		SetupObjectControl();
		SetupBG();

		// Read last; if the settings asset is missing the control offset stays zero.
		GetSOParams();
		CallScrollViewEvent	= true;
	}

	/// <summary>
	/// Copies UIObjCtrlOffset out of the map editor settings asset held by CResourceManager.
	/// </summary>
	void GetSOParams()
	{
		CSO_MapEditorSettings	SO_MapEditorSettings	= CResourceManager.Instance.SO_MapEditorSettings;
		if ( SO_MapEditorSettings.CheckNull() ) { return; }

		m_ObjectCtrlOffset			= SO_MapEditorSettings.UIObjCtrlOffset;
	}
	
	/// <summary>
	/// Runs after every Awake, so the folder parts and object prefab cached in InitChache are in
	/// place before the scroll views are built.
	/// </summary>
	protected void Start()
	{
		SetupObjectCreate();
		// Also tells the editor controller the info panel is hidden.
		HideObjectInfoUI();
	}

	/// <summary>
	/// Looks up each fixed path once; because GameObject.Find skips inactive objects, these UI
	/// objects must be active when Awake runs or their fields stay null.
	/// </summary>
	void InitChache()
	{
		m_Prefab_ObjectBtn	= CResourceManager.Instance.Load( PREFAB_BTN_OBJECT ) as GameObject;
		m_Prefab_ObjectBtn.CheckNull();

		m_GO_ObjectCreate	= GameObject.Find( GO_OBJCREATE );
		m_GO_ObjectCreate.CheckNull();

		foreach( KeyValuePair<EUIParts_FolderParts, string> pair in CategoryFolderGOs )
		{
			GameObject go = GameObject.Find( pair.Value );
			if ( go.CheckNull() ) continue;
			m_CategoryFolderParts.Add( pair.Key, go );
		}

		foreach( KeyValuePair<EUIParts_FolderParts, string> pair in ObjectFolderGOs )
		{
			GameObject go = GameObject.Find( pair.Value );
			if ( go.CheckNull() ) continue;
			m_ObjectFolderParts.Add( pair.Key, go );
		}

		foreach( KeyValuePair<EUIParts_FolderParts, string> pair in BaseMapFolderGOs )
		{
			GameObject go = GameObject.Find( pair.Value );
			if ( go.CheckNull() ) continue;
			m_BasemapFolderParts.Add( pair.Key, go );
		}

		m_GO_ObjectInfo	= GameObject.Find( GO_OBJECTINFO );
		m_GO_ObjectInfo.CheckNull();

		m_GO_MapSelect	= GameObject.Find( GO_MAPSELECT );
		m_GO_MapSelect.CheckNull();

		m_GO_Cost	= GameObject.Find( GO_COST );
		m_GO_Cost.CheckNull();

		m_GO_FundagePanel	= GameObject.Find( GO_FUNDAGEPANEL );
		m_GO_FundagePanel.CheckNull();

		m_GO_BasemapConfirm = GameObject.Find( GO_BASEMAP_CONFIRM );
		m_GO_BasemapConfirm.CheckNull();

		m_GO_RootCanvas	= GameObject.Find( GO_ROOTCANVAS );
		m_GO_RootCanvas.CheckNull();
	}

	/// <summary>
	/// Setting CurrentFolder to Category first makes HideObjectCreateFolder take its hiding branch,
	/// which closes the bottom column and restores the bottom buttons before the first frame.
	/// </summary>
	void SetupObjectCreate()
	{
		SetupScrollView_Category();
		SetupScrollView_Object();
		SetupScrollView_Basemap();
		SetupScrollViewArrow();

		// 初期状態
		CurrentFolder	= EUIParts_Folder.Category;
		HideObjectCreateFolder();
	}

	/// <summary>
	/// Creates one button per distinct field object type in the order the database yields placeable
	/// definitions, with drag forwarding and release handlers; both a short release and a
	/// long-press release select the category.
	/// </summary>
	void SetupScrollView_Category()
	{
		GameObject folder;
		if ( !m_CategoryFolderParts.TryGetValue( EUIParts_FolderParts.Body, out folder ) )
		{
			return;
		}
		if ( folder.CheckNull() )
		{
			return;
		}
	
		ScrollRect		scrollRect		= folder.CheckValidFunction( scrollView => scrollView.GetComponent<ScrollRect>() );
		if ( scrollRect.CheckNull() ) return;

		// スクロールビューのボタンを置くゲームオブジェクト
		GameObject		parent			= folder.FindInChildren( SCROLLCONTENT_NAME, true );
		if ( parent.CheckNull() ) return;

		GameObject		prefab			= CResourceManager.Instance.Load( PREFAB_BTN_CATEGORY ) as GameObject;
		if ( prefab.CheckNull() ) return;

		CCreateButtonBaseParams	ButtonBaseParams	= new CCreateButtonBaseParams(
			prefab, 
			parent, 
			string.Empty,
			BTN_CATEGORY_TXTCOMP_NAME,
			string.Empty ); 
		

		CCreateButtonCallbackParams ButtonCBParams	= new CCreateButtonCallbackParams();
		ButtonCBParams.OnBeginDrag = OnBeginDrag_ScrollViewBtn;
		ButtonCBParams.OnDrag = OnDrag_ScrollViewBtn;
		ButtonCBParams.OnEndDrag = OnEndDrag_ScrollViewBtn;
		ButtonCBParams.OnRelease = OnRelease_ScrollViewCategoryBtn;
		ButtonCBParams.OnLongpressRelease = OnRelease_ScrollViewCategoryBtn;


		// カテゴリー全部の配置可能オブジェクトデータを収集
		List<IFieldObjectDef> placeableFieldObjDefs = new List<IFieldObjectDef>();
		// Collects every placeable definition first so the type loop below can skip duplicates.
		CResourceManager.Instance.DB.ForEachPlacableFieldObjectDef(( IFieldObjectDef def ) => 
		{
			placeableFieldObjDefs.Add( def );
			return true;
		});

		// ボタンを生成
		List<EFieldObjectType> ButtonTypes	= new List<EFieldObjectType>();
		foreach( IFieldObjectDef def in placeableFieldObjDefs )
		{
			EFieldObjectType type			= def.FieldObjType;
			// Types already seen are skipped: definitions of types A, A, B give two buttons, A and
			// B, each holding the first definition of its type.
			if ( ButtonTypes.Contains( type ) ) continue;
			ButtonTypes.Add( type );

			string AssetName				= CResourceManager.Instance.DB.GetFieldObjectTypeName( type );

			// 初期カテゴリー割当
			if ( m_CurrentCategory == EFieldObjectType.Unknown ) m_CurrentCategory = type;

			// The button object is named after the type enum value.
			ButtonBaseParams.Name					= type.ToString();
			// The "(-)" suffix is temporary; UpdateCategoryButtonText writes the name and a number
			// into separate fields.
			ButtonBaseParams.Text					= AssetName + "(-)";

			CScrollViewBtnCBData_Category	ButtonCBData	= new CScrollViewBtnCBData_Category();
			ButtonCBData.m_ScrollRect		= scrollRect;
			ButtonCBData.m_FieldObDef		= def;
			ButtonCBParams.CallbackData		= ButtonCBData;

			GameObject go = InstantiateScrollViewButton( ButtonBaseParams, ButtonCBParams );
			// Only buttons that were created are cached.
			go.CheckValidAction( b =>
			{
				m_BtnGOList_CategoryTab.Add( b );
			} );
		}

		// 横位置初期化（スクロールビュー）
		scrollRect.horizontalNormalizedPosition	= 0.0f;
	}
	
	void SetupScrollView_Object()
	{
		RebuildScrollView_Object();
	}

	/// <summary>
	/// Replaces all object buttons with one per placeable definition of m_CurrentCategory. It
	/// returns without touching the list when no controller exists or no category is set.
	/// </summary>
	void RebuildScrollView_Object()
	{
		if ( CMapEditorInfo.CurrentEditor.Controller.CheckNull() ) { return; }

		if ( m_CurrentCategory == EFieldObjectType.Unknown) { return; }

		GameObject folder;
		if ( !m_ObjectFolderParts.TryGetValue( EUIParts_FolderParts.Body, out folder ) )
		{
			return;
		}
		if ( folder.CheckNull() )
		{
			return;
		}

		ScrollRect		scrollRect		= folder.CheckValidFunction( scrollView => scrollView.GetComponent<ScrollRect>() );
		if ( scrollRect.CheckNull() ) return;

		// スクロールビューのボタンを置くゲームオブジェクト
		GameObject		parent			= folder.FindInChildren( SCROLLCONTENT_NAME, true );
		if ( parent.CheckNull() ) return;

		GameObject		prefab			= m_Prefab_ObjectBtn;
		if ( prefab.CheckNull() ) return;

		// スクロールビューにくっついているオブジェクトボタンを全て削除
		foreach ( Transform tr in parent.transform )
		{
			GameObject.Destroy( tr.gameObject );
		}

		CCreateButtonBaseParams	ButtonBaseParams	= new CCreateButtonBaseParams(
			prefab, 
			parent, 
			string.Empty,
			BTN_OBJECT_TXTCOMP_NAME,
			string.Empty ); 
		

		CCreateButtonCallbackParams ButtonCBParams	= new CCreateButtonCallbackParams();
		ButtonCBParams.OnBeginDrag = OnBeginDrag_ScrollViewBtn;
		ButtonCBParams.OnDrag = OnDrag_ScrollViewBtn;
		ButtonCBParams.OnEndDrag = OnEndDrag_ScrollViewBtn;
		ButtonCBParams.OnRelease = OnRelease_ScrollViewObjectBtn;
		ButtonCBParams.OnLongPress = OnLongPress_ScrollViewObjectBtn;



		// 現在カテゴリーフィルターにかけて配置可能オブジェクトデータを収集
		List<IFieldObjectDef> currentSelectFieldObjDefs = new List<IFieldObjectDef>();
		CResourceManager.Instance.DB.ForEachPlacableFieldObjectDef(( IFieldObjectDef def ) => 
		{
			if ( def.FieldObjType == m_CurrentCategory )
			{
				currentSelectFieldObjDefs.Add( def );
			}
			return true;
		});

		// With no definitions for the category the old buttons are already queued for destruction,
		// so the list ends empty and its scroll position is kept.
		if ( currentSelectFieldObjDefs.Count == 0 ) return;
		// ボタンを生成
		foreach( IFieldObjectDef def in currentSelectFieldObjDefs )
		{
			// ビルドするオブジェクトの未配置オブジェクトデータ取得
			List<IUserFieldObjectData>	UserDatas = CSaveDataManager.Instance.UserData.GetFieldObjectListNotPlaced( def.Id, true );

			string AssetName				= def.Name;

			// Every object button is named after the category type, so all siblings in the list
			// share one name.
			ButtonBaseParams.Name			= def.FieldObjType.ToString();
			ButtonBaseParams.Text			= AssetName;

			CScrollViewBtnCBData_Object	ButtonCBData		= new CScrollViewBtnCBData_Object();
			ButtonCBData.m_ScrollRect		= scrollRect;
			ButtonCBData.m_UserFieldObjData	= null;
			ButtonCBData.m_FieldObDef		= def;
			ButtonCBParams.CallbackData		= ButtonCBData;

			GameObject go					= InstantiateScrollViewButton( ButtonBaseParams, ButtonCBParams );
		}

		// 横位置初期化（スクロールビュー）
		scrollRect.horizontalNormalizedPosition	= 0.0f;
	}

	/// <summary>
	/// Tints the button's own Image, its name Text and its category icon Image with the same
	/// colour; missing parts are skipped.
	/// </summary>
	void ChangeObjectCreateUIButtonColor( GameObject i_GameObj, Color i_Color )
	{
		i_GameObj.GetComponent<UnityEngine.UI.Image>()							.CheckValidAction( img => { img.color = i_Color;	} );
		i_GameObj.FindInChildrenAndGetComponent<UnityEngine.UI.Text>( BTN_OBJECT_TXTCOMP_NAME, true )	.CheckValidAction( txt => { txt.color = i_Color;	} );
		i_GameObj.FindInChildrenAndGetComponent<UnityEngine.UI.Image>( BTN_OBJECT_IMGCOMP_NAME, true )	.CheckValidAction( img => { img.color = i_Color;	} );
	}

	/// <summary>
	/// Refreshes the category labels, then rebuilds the object list for the current category.
	/// </summary>
	public void UpdateObjectCreateUI()
	{
		UpdateCategoryButtonText();
		RebuildScrollView_Object();
	}
	/// <summary>
	/// Builds one button per base map definition; both short and long-press release send the map id
	/// to the controller.
	/// </summary>
	void SetupScrollView_Basemap()
	{
		GameObject folder;
		if ( !m_BasemapFolderParts.TryGetValue( EUIParts_FolderParts.Body, out folder ) )
		{
			return;
		}
		if ( folder.CheckNull() )
		{
			return;
		}

		ScrollRect		scrollRect		= folder.CheckValidFunction( scrollView => scrollView.GetComponent<ScrollRect>() );
		if ( scrollRect.CheckNull() ) return;

		// スクロールビューのボタンを置くゲームオブジェクト
		GameObject		parent			= folder.FindInChildren( SCROLLCONTENT_NAME, true );
		if ( parent.CheckNull() ) return;

		GameObject		prefab			= CResourceManager.Instance.Load( PREFAB_BTN_BASEMAP ) as GameObject;
		if ( prefab.CheckNull() ) return;

		CCreateButtonBaseParams	ButtonBaseParams	= new CCreateButtonBaseParams(
			prefab, 
			parent, 
			string.Empty,
			BTN_BASEMAP_TXTCOMP_NAME,
			string.Empty ); 
		

		CCreateButtonCallbackParams ButtonCBParams	= new CCreateButtonCallbackParams();
		ButtonCBParams.OnBeginDrag = OnBeginDrag_ScrollViewBtn;
		ButtonCBParams.OnDrag = OnDrag_ScrollViewBtn;
		ButtonCBParams.OnEndDrag = OnEndDrag_ScrollViewBtn;
		ButtonCBParams.OnRelease = OnRelease_ScrollViewBasemapBtn;
		ButtonCBParams.OnLongpressRelease = OnRelease_ScrollViewBasemapBtn;
		
		List<int> basemapIdList = new List<int>();
		CResourceManager.Instance.DB.ForEachBaseMapDef( ( IBaseMapDef def ) =>
		{
			basemapIdList.Add( def.Id );
			return true;
		});

		// ボタンを生成
		foreach( int BaseMapId in basemapIdList )
		{
			// Id 3 becomes "03", so the object is named BaseMap03; ids of three digits or more
			// print in full.
			string AssetName				= string.Format( "{0:00}", BaseMapId );

			ButtonBaseParams.Name			= "BaseMap" + AssetName;
			ButtonBaseParams.Text			= AssetName;

			CScrollViewBtnCBData_Basemap	ButtonCBData		= new CScrollViewBtnCBData_Basemap();
			ButtonCBData.m_ScrollRect		= scrollRect;
			ButtonCBData.m_BaseMapId		= BaseMapId;
			ButtonCBParams.CallbackData		= ButtonCBData;

			InstantiateScrollViewButton( ButtonBaseParams, ButtonCBParams );
		}

		scrollRect.horizontalNormalizedPosition	= 0.0f;
	}
	/// <summary>
	/// Rewrites each cached category button's name field from its definition's type and its number
	/// field with Count; buttons without a trigger or category data are skipped.
	/// </summary>
	void UpdateCategoryButtonText()
	{
		if ( m_BtnGOList_CategoryTab.CheckNull() ) return;

		foreach ( GameObject buttonGO in m_BtnGOList_CategoryTab )
		{
			CUIEventTrigger trigger	= buttonGO.GetComponent<CUIEventTrigger>();
			if ( trigger.CheckNull() ) continue;

			CScrollViewBtnCBData_Category	cbData = trigger.m_CallbackData as CScrollViewBtnCBData_Category;
			if ( cbData.CheckNull() ) continue;

			CResourceManager	ResourceManager		= CResourceManager.Instance;
			string				ButtonText			= ResourceManager.DB.GetFieldObjectTypeName( cbData.m_FieldObDef.FieldObjType );
			int					Count				= 100;
			SetButtonText( buttonGO, BTN_CATEGORY_TXTCOMP_NAME, ButtonText );
			SetButtonText( buttonGO, BTN_CATEGORY_NUMCOMP_NAME, Count.ToString() );
		}
	}

	void SetButtonText( GameObject i_ButtonGO, string i_TextCompName, string i_Text )
	{
		// Does nothing when the child or its Text component is missing.
		i_ButtonGO.FindInChildren( i_TextCompName, true ).CheckValidAction( txt =>
		{
			txt.GetComponent<UnityEngine.UI.Text>().CheckValidAction( txtComp => 
			{
				txtComp.text = i_Text;
			});
		});
	}

	// ボタンのインスタンス作成の基本部分
	GameObject InstantiateScrollViewButton_Base( CCreateButtonBaseParams i_Params )
	{
		// Creates the button, names it and places it under the scroll view's Content object.
		GameObject go	= GameObject.Instantiate( i_Params.Prefab ) as GameObject;
		if ( go.CheckNull() ) return null;
			
		go.name		= i_Params.Name;

		RectTransform rectTransform		= go.GetComponent<RectTransform>();
		if ( rectTransform.CheckNull() ) return null;

		// SetParent keeps the world transform by default, so the local scale is reset to 1 to undo
		// any scaling from the parent.
		rectTransform.SetParent( i_Params.Parent.transform );
		rectTransform.localScale	= new Vector3( 1f, 1f, 1f );		// 初期化

		SetButtonText( go, i_Params.TextCompName, i_Params.Text );
		return go;
	}
	
	/// <summary>
	/// The base button is created before CallbackData is checked.
	/// </summary>
	GameObject InstantiateScrollViewButton( CCreateButtonBaseParams i_BaseParams, CCreateButtonCallbackParams i_CallbackParams )
	{
		// 基本部分のボタンを生成
		GameObject	go				= InstantiateScrollViewButton_Base( i_BaseParams );

		if ( i_CallbackParams.CallbackData.CheckNull() )
		{
			return null;
		}

		// EventTrigger - EventDataのアタッチ
		go.AddComponent<CUIEventTrigger>().CheckValidAction( trigger => 
		{
			// Each handler is added only when it is set, so unused events get no listener.
			i_CallbackParams.OnBeginDrag.ValidAction( d => trigger.OnBeginDragEvent.AddListener( d ) );
			i_CallbackParams.OnDrag.ValidAction( d => trigger.OnDragEvent.AddListener( d ) );
			i_CallbackParams.OnEndDrag.ValidAction( d => trigger.OnEndDragEvent.AddListener( d ) );
			i_CallbackParams.OnLongPress.ValidAction( d => trigger.OnLongPress.AddListener( d ) );
			i_CallbackParams.OnLongpressRelease.ValidAction( d => trigger.OnLongPressRelease.AddListener( d ) );
			i_CallbackParams.OnRelease.ValidAction( d => trigger.OnRelease.AddListener( d ) );

			trigger.m_CallbackData = i_CallbackParams.CallbackData;
		});

		return go;
	}

	// Arrowオブジェクトにはボタン部品はなく無理矢理なEventをつけるw
	void SetupScrollViewArrow() 
	{
		// Both arrow buttons act on the category list's ScrollRect only, and are found under
		// Category_Folder_alpha inside the bottom column.
		GameObject folder;
		if ( !m_CategoryFolderParts.TryGetValue( EUIParts_FolderParts.Body, out folder ) )
		{
			return;
		}
		if ( folder.CheckNull() )
		{
			return;
		}
		
		ScrollRect		scrollRect		= folder.CheckValidFunction( scrollView => scrollView.GetComponent<ScrollRect>() );
		if ( scrollRect.CheckNull() ) return;

		if ( m_GO_ObjectCreate.CheckNull() ) return;

		foreach ( string arrowName in ArrowNames )
		{
			m_GO_ObjectCreate.FindInChildren( "Category_Folder_alpha", true )
				.FindInChildren( arrowName, true ).CheckValidAction( arrow =>
				{
					arrow.AddComponent<CUIEventTrigger>().CheckValidAction( trigger =>
					{
						CScrollViewBtnCBData_Arrow	cbData					= new CScrollViewBtnCBData_Arrow();
						cbData.m_ScrollRect									= scrollRect;
						if ( arrowName.Substring( arrowName.Length - 5 ) == "Right" )
						{
							cbData.m_Dir							= EHorizontalDir.Right;
						}
						trigger.m_CallbackData								= cbData;
						
						// OnPress and OnLongPress both call OnClick_ScrollViewArrow, so a tap
						// moves the list once, and holding for 0.2 s reaches the long-press
						// handler with repeat enabled on the trigger.
						trigger.m_LongPressTime								= 0.2f;
						trigger.m_Repeat									= true;
						trigger.OnPress.AddListener( OnClick_ScrollViewArrow );
						trigger.OnLongPress.AddListener( OnClick_ScrollViewArrow );
					});
				});
		}
	}

	/// <summary>
	/// Moves the stored list by SCROLL_ARROW_DELTA in the arrow's direction.
	/// </summary>
	private void OnClick_ScrollViewArrow( CUIEventTrigger i_Trigger, PointerEventData i_EventData )
	{
		CScrollViewBtnCBData_Arrow	cbData	= i_Trigger.m_CallbackData as CScrollViewBtnCBData_Arrow;
		if ( cbData.CheckNull() ) return;
		
		MoveScrollViewHorizontal( cbData.m_ScrollRect, cbData.m_Dir, SCROLL_ARROW_DELTA );
	}

	// スクロールビュー移動ボタンの移動度
	private	const float SCROLL_ARROW_DELTA	= 0.25f;

	/// <summary>
	/// Adds the amount to the normalized horizontal position, negated for Left, and clamps to 0..1:
	/// 0.9 + 0.25 gives 1.0, and Left from 0.1 gives 0.0.
	/// </summary>
	void MoveScrollViewHorizontal( ScrollRect i_ScrollRect, EHorizontalDir i_Dir, float i_MoveAmount )
	{
		if ( i_ScrollRect.CheckNull() ) return;

		switch( i_Dir )
		{
		case EHorizontalDir.Left:	i_MoveAmount *= -1.0f;	break;
		case EHorizontalDir.Right:	break;
		}

		i_ScrollRect.horizontalNormalizedPosition	= Mathf.Clamp01( i_ScrollRect.horizontalNormalizedPosition + i_MoveAmount );
	}
	
	// 動的テキストパーツを生成、ハッシュに持つ
	void SetupDynamicTextParts()
	{
		// Walks every ETextParts value; values missing from the table or whose object is inactive
		// or absent get no entry. Add would throw on a repeat key, so this runs only once, from
		// Awake.
		foreach( ETextParts eParts in Enum.GetValues( typeof(CUIMapEditorHud.ETextParts) ) )
		{
			string PartsName;
			if ( !TextPartsNameTable.TryGetValue( eParts, out PartsName ) )
			{
				continue;
			}

			GameObject.Find( PartsName ).CheckValidAction( txtGO =>  m_TextComponents.Add( eParts, txtGO.GetComponent<UnityEngine.UI.Text>() ) );
		}
	}

	void SetupBG()
	{
		// The background canvas is found as the child cvs_bg of the object Root_cvs_bg.
		GameObject bgRootGO	= GameObject.Find( "Root_" + CANVAS_BG );
		bgRootGO.CheckValidAction( 
			bg_root =>
			{
				bg_root.FindInChildren( CANVAS_BG, true ).CheckValidAction( 
					bg =>
					{
						bg.SetActive( true );
						bg.GetComponent<Canvas>().CheckValidAction( 
					   		cvs => 
					    	{ 
								// Binds the canvas to the main camera and places it 500 units in
								// front, behind nearer scene content.
								cvs.worldCamera = Camera.main;
								cvs.planeDistance 	= 500f;
							} 
						);
					}
				);
			}
		);
	}
	/// <summary>
	/// Caches the object control and starts it hidden.
	/// </summary>
	void SetupObjectControl()
	{
		GameObject.Find( BTN_OBJECT_CONTROL ).CheckValidAction( control => 
		{
			m_GO_ObjectControl = control;
			m_GO_ObjectControl.SetActive( false );
		});
	}
	/// <summary>
	/// Offsets the followed world point by the settings offset times i_Bias and projects it to
	/// screen space; an offset of (0, 2, 0) with bias 0.5 places the control at the screen point
	/// one unit above the object.
	/// </summary>
	public void UpdateObjectControlPos( Vector3 i_FollowObjPos, float i_Bias )
	{
		if ( m_GO_ObjectControl.CheckNull() ) return;
		m_GO_ObjectControl.transform.position = Camera.main.WorldToScreenPoint( i_FollowObjPos + m_ObjectCtrlOffset * i_Bias );
	}
	/// <summary>
	/// Does nothing when the object control was not found.
	/// </summary>
	public void ShowObjectControl( bool i_bShow )
	{
		m_GO_ObjectControl.CheckValidAction( o => o.SetActive( i_bShow ) );
	}

	/// <summary>
	/// i_Pos is a world position on the canvas; the controller is told the panel is open.
	/// </summary>
	public void ShowObjectInfoUI( Vector3 i_Pos )
	{
		if ( m_GO_ObjectInfo.CheckNull() ) return;

		m_GO_ObjectInfo.transform.position	= i_Pos;
		m_GO_ObjectInfo.SetActive( true );

		CMapEditorController	MapController	= CMapEditorInfo.CurrentEditor.Controller;
		MapController.CheckValidAction( 
			ctrl => ctrl.OnShowObjectInfoUI( true ) );
	}

	/// <summary>
	/// Does nothing, including no controller call, when the panel was not found.
	/// </summary>
	public void HideObjectInfoUI()
	{
		if ( m_GO_ObjectInfo.CheckNull() ) return;
		
		m_GO_ObjectInfo.SetActive( false );
		
		CMapEditorController	MapController	= CMapEditorInfo.CurrentEditor.Controller;
		MapController.CheckValidAction( 
			ctrl => ctrl.OnShowObjectInfoUI( false ) );
	}

	// これからはこの関数を通してFolderを切り替えする
	public void ChangeObjectCreateFolder( EUIParts_Folder i_Folder )
	{
		// Returns at once when the folder is already current. Otherwise it activates the bottom
		// column, then shows only the chosen folder's title and body; the back button is visible
		// only in the Object folder.
		if ( m_GO_ObjectCreate.CheckNull() ) return;

		if ( CurrentFolder == i_Folder ) return; // 同じフォルダだったら中断

		CurrentFolder			= i_Folder;

		m_GO_ObjectCreate.CheckValidAction( ( go ) =>	go.SetActive( true ) );				// フォルダー切り替え時、一度表示しないと機能しない。
		switch( i_Folder )
		{
		case EUIParts_Folder.Category:
			foreach( KeyValuePair<EUIParts_FolderParts, GameObject> pair in m_CategoryFolderParts )	{ GameObject v = pair.Value; v.CheckValidAction( ( go ) =>	go.SetActive( true ) );		};
			foreach( KeyValuePair<EUIParts_FolderParts, GameObject> pair in m_ObjectFolderParts )	{ GameObject v = pair.Value; v.CheckValidAction( ( go ) =>	go.SetActive( false ) );	};
			foreach( KeyValuePair<EUIParts_FolderParts, GameObject> pair in m_BasemapFolderParts )	{ GameObject v = pair.Value; v.CheckValidAction( ( go ) =>	go.SetActive( false ) );	};

			GetButtonGO( EUIParts_Btn.ObjectSelect_Back			).CheckValidAction( ( go ) =>	go.SetActive( false ) );

			break;
		case EUIParts_Folder.Object:
			foreach( KeyValuePair<EUIParts_FolderParts, GameObject> pair in m_CategoryFolderParts )	{ GameObject v = pair.Value; v.CheckValidAction( ( go ) =>	go.SetActive( false ) );	};
			foreach( KeyValuePair<EUIParts_FolderParts, GameObject> pair in m_ObjectFolderParts )	{ GameObject v = pair.Value; v.CheckValidAction( ( go ) =>	go.SetActive( true ) );		};
			foreach( KeyValuePair<EUIParts_FolderParts, GameObject> pair in m_BasemapFolderParts )	{ GameObject v = pair.Value; v.CheckValidAction( ( go ) =>	go.SetActive( false ) );	};

			GetButtonGO( EUIParts_Btn.ObjectSelect_Back			).CheckValidAction( ( go ) =>	go.SetActive( true ) );

			break;
		case EUIParts_Folder.Basemap:
			foreach( KeyValuePair<EUIParts_FolderParts, GameObject> pair in m_CategoryFolderParts )	{ GameObject v = pair.Value; v.CheckValidAction( ( go ) =>	go.SetActive( false ) );	};
			foreach( KeyValuePair<EUIParts_FolderParts, GameObject> pair in m_ObjectFolderParts )	{ GameObject v = pair.Value; v.CheckValidAction( ( go ) =>	go.SetActive( false ) );	};
			foreach( KeyValuePair<EUIParts_FolderParts, GameObject> pair in m_BasemapFolderParts )	{ GameObject v = pair.Value; v.CheckValidAction( ( go ) =>	go.SetActive( true ) );		};
			
			GetButtonGO( EUIParts_Btn.ObjectSelect_Back			).CheckValidAction( ( go ) =>	go.SetActive( false ) );

			break;
		}
	}
	/// <summary>
	/// Passing Hide does nothing; use HideObjectCreateFolder to close the column.
	/// </summary>
	public void ShowObjectCreateFolder( EUIParts_Folder i_Folder )
	{
		if ( m_GO_ObjectCreate.CheckNull() ) return;

		if ( i_Folder == EUIParts_Folder.Hide ) return;	// 下段直接操作でこの関数が呼ばれたら何もしない

		// 隠れた状態からフォルダに切りかえた場合だけ、下段のボタンを非表示
		if ( CurrentFolder == EUIParts_Folder.Hide )
		{
			// The folder-opening and capture buttons are hidden only when coming from the closed
			// state, because switching between open folders leaves them as they are.
			GetButtonGO( EUIParts_Btn.ObjectSelect		).CheckValidAction( ( go ) =>	go.SetActive( false ) );
			GetButtonGO( EUIParts_Btn.BasemapUse		).CheckValidAction( ( go ) =>	go.SetActive( false ) );
			GetButtonGO( EUIParts_Btn.Capture			).CheckValidAction( ( go ) =>	go.SetActive( false ) );
		}
		
		ChangeObjectCreateFolder( i_Folder );
	}

	/// <summary>
	/// CurrentFolder is always Hide afterwards, even when the column was already closed and nothing
	/// else changed.
	/// </summary>
	public void HideObjectCreateFolder()
	{
		if ( m_GO_ObjectCreate.CheckNull() ) return;

		// 表示状態だったらフォルダーを非表示に
		if ( CurrentFolder != EUIParts_Folder.Hide )
		{
			m_GO_ObjectCreate.CheckValidAction( ( go ) =>	go.SetActive( false ) );
			// Restores the closed-state bottom row: folder-select and capture shown, base map use
			// and base map set hidden.
			GetButtonGO( EUIParts_Btn.ObjectSelect		).CheckValidAction( ( go ) =>	go.SetActive( true ) );
			GetButtonGO( EUIParts_Btn.BasemapUse		).CheckValidAction( ( go ) =>	go.SetActive( false ) );
			GetButtonGO( EUIParts_Btn.Capture			).CheckValidAction( ( go ) =>	go.SetActive( true ) );
			GetButtonGO( EUIParts_Btn.BasemapSet		).CheckValidAction( ( go ) =>	go.SetActive( false ) );
		}

		CurrentFolder = EUIParts_Folder.Hide;
	}

	/// <summary>
	/// Toggles whether the object and base map folder buttons react to input.
	/// </summary>
	public void InteractableFolderBtn( bool interactable )
	{
		GetButton( EUIParts_Btn.ObjectSelect ).CheckValidAction( btn => btn.interactable = interactable );
		GetButton( EUIParts_Btn.BasemapUse ).CheckValidAction( btn => btn.interactable = interactable );
	}

	//--------
	// Buttons
	//--------

	// ボタン配置のジェネレイター　
	// それぞれのイベント処理を外から渡す作りとする
	void SetupUI_Button( GameObject i_UIRoot, string i_ButtonName, Action<UnityEngine.UI.Button> i_Delegate  )
	{
		// Each call adds another onClick listener, so calling twice for one button runs the
		// delegate twice per click; the clicked Button is passed to the delegate.
		i_UIRoot.FindInChildren( i_ButtonName, true ).ValidAction(
			( go ) =>
			{
				go.GetComponent<UnityEngine.UI.Button>().ValidAction(
					( button ) =>
				    {
						button.onClick.AddListener( 
						 	()=>
					    	{
								i_Delegate.ValidAction(
									( o ) => 
						       		{
										o( button );
									}
								);
							}
						);	
					}
				);
			}
		);
	}

	// 指定パーツのCUIEventTriggerを返す
	public CUIEventTrigger GetEventTrigger( string i_GameObjName )
	{
		// Looks up the named object below the root canvas and returns its CUIEventTrigger.
		return GameObject.Find( GO_ROOTCANVAS ).ValidFunction(
			root => root.FindInChildren( i_GameObjName, true ).ValidFunction(
					button => button.GetComponent<CUIEventTrigger>() ) );
	}

	// 指定パーツにCUIEventTriggerを追加して返す
	public CUIEventTrigger SetEventTrigger( string i_GameObjName )
	{
		// Adds a new CUIEventTrigger each time it is called, even when the object already has one.
		return GameObject.Find( GO_ROOTCANVAS ).ValidFunction(
			root => root.FindInChildren( i_GameObjName, true ).ValidFunction(
					button =>button.AddComponent<CUIEventTrigger>() ) );
	}
	
	// スクロールビューボタン用
	void OnBeginDrag_ScrollViewBtn( CUIEventTrigger i_Trigger, PointerEventData i_EventData )
	{
		// Forwarding begin, drag and end to the ScrollRect lets a drag that starts on a button
		// scroll the list behind it.
		CScrollViewBtnCBData_Base	cbData		= i_Trigger.m_CallbackData as CScrollViewBtnCBData_Base;
		if ( cbData.CheckNull() ) return;

		cbData.m_ScrollRect.CheckValidAction( scroll => { scroll.OnBeginDrag( i_EventData ); } );
	}
	void OnDrag_ScrollViewBtn( CUIEventTrigger i_Trigger, PointerEventData i_EventData )
	{
		// Only the move step checks CallScrollViewEvent.
		if ( !CallScrollViewEvent ) return;		// アロー処理によるスクロールビュー側のイベント呼び出して良い状態ではない

		CScrollViewBtnCBData_Base	cbData		= i_Trigger.m_CallbackData as CScrollViewBtnCBData_Base;
		if ( cbData.CheckNull() ) return;

		cbData.m_ScrollRect.CheckValidAction( scroll => { scroll.OnDrag( i_EventData ); } );
	}
	void OnEndDrag_ScrollViewBtn( CUIEventTrigger i_Trigger, PointerEventData i_EventData )
	{
		CScrollViewBtnCBData_Base	cbData		= i_Trigger.m_CallbackData as CScrollViewBtnCBData_Base;
		if ( cbData.CheckNull() ) return;

		cbData.m_ScrollRect.CheckValidAction( scroll => { scroll.OnEndDrag( i_EventData ); } );
	}

	/// <summary>
	/// Fills the info panel from the button's definition, then places it beside the pressed button
	/// using the screen-size fraction in OBJINFO_2DOFFSET_SCRPCT_BTN.
	/// </summary>
	void OnLongPress_ScrollViewObjectBtn( CUIEventTrigger i_Trigger, PointerEventData i_EventData )
	{
		CScrollViewBtnCBData_Object	cbData		= i_Trigger.m_CallbackData as CScrollViewBtnCBData_Object;
		if ( cbData.CheckNull() ) return;

		SetObjectDataUI( cbData.m_FieldObDef );

		if ( i_EventData.pointerPress.CheckNull() ) return;
		Vector2	ScreenSize				= new Vector2( Screen.width, Screen.height );
		Vector3 OffsetToCenterInReality = new Vector3( 
			ScreenSize.x * OBJINFO_2DOFFSET_SCRPCT_BTN.x,
			ScreenSize.y * OBJINFO_2DOFFSET_SCRPCT_BTN.y,
			0f );
		ShowObjectInfoUI( i_EventData.pointerPress.transform.position + OffsetToCenterInReality );
	}
	
	/// <summary>
	/// A null user entry or an id of 0 returns null without a database lookup.
	/// </summary>
	IFieldObjectDef GetFieldObjDef( IUserFieldObjectData i_UserFieldObjData )
	{
		if ( i_UserFieldObjData.CheckNull() ) return null;
		int id = i_UserFieldObjData.FieldObjectId;
		if ( id == 0 ) return null;
		return CResourceManager.Instance.DB.GetFieldObjectDef( id );
	}

	/// <summary>
	/// Shows level 0 stats, displayed as level 1; durability is truncated to int, so 99.9 shows as
	/// 099.
	/// </summary>
	public void SetObjectDataUI( IFieldObjectDef i_UserFieldObjData )
	{
		if ( i_UserFieldObjData.CheckNull() ) return;

		IFieldObjectDef	objectDef	= i_UserFieldObjData;
		if ( objectDef.CheckNull() ) return;

		string Name					= objectDef.Name;
		int	   Level				= 0;
		int	   NeedCost				= objectDef.PlacementCost;
		
		IFieldObjectPerfParams perfParams	= objectDef.GetPerfParams( Level );
		int	   MaxHealth			= (int)perfParams.MaxHealth;

		string Stat					= string.Empty;

		IWeaponStrengthParams strengthParams	= null;
		// Only attack-type objects look up a weapon, through the level-0 SubObjectId, weapon level
		// 0 and the Normal state; if any step yields null, the no-damage format is used.
		if( CUIItemList_ShopFieldObj.IsTargetFieldObjectType( 
			CUIItemList_ShopFieldObj.ETab.AttackType, objectDef.FieldObjType ) )
		{
			IFieldObjectPerfParams fieldObjPerfParams	= objectDef.GetPerfParams( Level );
			IWeaponDef weaponDef						= CResourceManager.Instance.DB.GetWeaponDef( fieldObjPerfParams.SubObjectId );
			IWeaponPerfParams weaponPerfParams			= weaponDef == null ? null : weaponDef.GetPerfParams( 0 );
			strengthParams								= weaponPerfParams == null ? null : weaponPerfParams.GetStrengthParams( EWeaponState.Normal );
		}

		if ( strengthParams.IsNull() )
		{
			Stat					= string.Format( OBJINFO_STAT, 
			                                        Level + 1, 
			                                        MaxHealth, 
			                                        NeedCost );
		}
		else
		{
			Stat					= string.Format( OBJINFO_STAT_ATTACK, 
			                                        Level + 1, 
			                                        MaxHealth, 
			                                        NeedCost, 
			                                        strengthParams.MaxDamage );
		}
	
		SetText( ETextParts.ObjectName, Name );
		SetText( ETextParts.ObjectStat, Stat );
	}

	/// <summary>
	/// Reports the release position and definition to whoever set OnRelease_ObjectBtn; nothing
	/// happens when it is unset.
	/// </summary>
	private void OnRelease_ScrollViewObjectBtn( CUIEventTrigger i_Trigger, PointerEventData i_EventData )
	{
		CScrollViewBtnCBData_Object	cbData		= i_Trigger.m_CallbackData as CScrollViewBtnCBData_Object;
		if ( cbData.CheckNull() ) return;

		OnRelease_ObjectBtn.ValidAction( d => d( i_EventData.position, cbData.m_FieldObDef ) );
	}

	// カテゴリーボタンリリース
	private void OnRelease_ScrollViewCategoryBtn( CUIEventTrigger i_Trigger, PointerEventData i_EventData )
	{
		// The object list is rebuilt for the new category before the folder switches to it, and
		// the title is set last.
		CScrollViewBtnCBData_Category	cbData		= i_Trigger.m_CallbackData as CScrollViewBtnCBData_Category;
		if ( cbData.CheckNull() ) return;

		m_CurrentCategory = cbData.m_FieldObDef.FieldObjType;
		RebuildScrollView_Object();
		ShowObjectCreateFolder( EUIParts_Folder.Object );

		GameObject tittle;
		if ( !m_ObjectFolderParts.TryGetValue( EUIParts_FolderParts.Title, out tittle) ) return;
		tittle.GetComponent<Text>().CheckValidAction( txt =>
		                                             {
														txt.text	= CResourceManager.Instance.DB.GetFieldObjectTypeName( m_CurrentCategory );
													});
	}
	// ベースマップボタンリリース
	private void OnRelease_ScrollViewBasemapBtn( CUIEventTrigger i_Trigger, PointerEventData i_EventData )
	{
		// Passes the map id to the current editor controller, if there is one.
		CScrollViewBtnCBData_Basemap	cbData		= i_Trigger.m_CallbackData as CScrollViewBtnCBData_Basemap;
		if ( cbData.CheckNull() ) return;


		CMapEditorInfo.CurrentEditor.Controller.CheckValidAction( ctrl => 
		{
			ctrl.OnRelease_ScrollViewBasemapBtn( cbData.m_BaseMapId );
		} );
	}

	// ----------
	// Set text
	// ----------
	public void SetText( ETextParts i_eTextParts, string i_Text )
	{
		// Keys with no cached Text are ignored.
		Text	txt;
		if ( m_TextComponents.TryGetValue( i_eTextParts, out txt ) )
		{
			txt.text	= i_Text;
		}
	}

	public void UpadateMapSelectBtn( bool i_bON )
	{
	}

	// ベースマップ確認ダイアログの表示
	public void ShowBasemapConfirm( bool i_bShow )
	{
		// Shows or hides the base map confirm panel, if it was found.
		m_GO_BasemapConfirm.CheckValidAction( go => go.SetActive( i_bShow ) );
	}

	/// -----------------------------
	/// ベースマップ作成モードの表示切り替え
	/// -----------------------------

	// Controllerから状態に応じて呼ばれる。オブジェクト作成フォルダの表示を切り替え
	public void EnterBasemapMode()
	{
		// Hides the confirm dialog, opens the base map folder and leaves only the base map set
		// button and folder on screen.
		ShowBasemapConfirm( false );
		ShowObjectCreateFolder( EUIParts_Folder.Basemap );

		//　BaseMap決定ボタン表示、他ボタン非表示
		GetButtonGO( EUIParts_Btn.BasemapSet			).CheckValidAction( go => go.SetActive( true ) );
		m_GO_MapSelect.CheckValidAction( go => go.SetActive( false ) );
		m_GO_Cost.CheckValidAction( go => go.SetActive( false ) );
		m_GO_FundagePanel.CheckValidAction( go => go.SetActive( false ) );
	}

	// Controllerから状態に応じて呼ばれる。オブジェクト作成フォルダの表示を切り替える
	public void LeaveBasemapMode()
	{

		// ベースマップ作成以外のボタン表示
		m_GO_MapSelect.CheckValidAction( go => go.SetActive( true ) );
		// Turns the map select, cost and fundage panels back on; HideObjectCreateFolder then
		// closes the folder and also hides the base map set button.
		m_GO_Cost.CheckValidAction( go => go.SetActive( true ) );
		m_GO_FundagePanel.CheckValidAction( go => go.SetActive( true ) );
		HideObjectCreateFolder();
	}

	// Monobehaviouers
	private void OnDestroy()
	{
		// Clearing the instance lets a later HUD pass the check in Awake.
		s_Current	= null;
	}
}
