/*
 * Runs a touch-driven map editor. It loads a saved or base map into a CUserMapInfo, moves the
 * editor camera with drag, pinch and three-finger pitch, and lets the user pick up, move, rotate,
 * place, return or delete field objects on a grid while spending and refunding an energy budget.
 * Touches reach ProcessPressTouch, ProcessHoldTouch and ProcessReleaseTouch through
 * CInputInterpreter, and UI event triggers add their own callbacks; the single m_CurrentMode value
 * decides how each event is read. While an object is held it sits in m_GrabingObject and is erased
 * from the grid ledger, until the Set button registers it again or a cancel or invalid drop
 * restores or destroys it. Awake builds the resources, Start sets up the camera, energy and HUD
 * and takes the map info, and the map coroutines gate Update through m_bFinishMapLoad.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

//=============================================================================
// CMapEditorController
// マップエディタ管理クラス
//=============================================================================
public class CMapEditorController : CMonoBehaviour
{
    //-----------------------------------------------------------
    // ■パラメータ定義■
    //-----------------------------------------------------------
    private const string PREFAB_INDICATOR = "Prefabs/3DUI/AreaIndicator";       // Indicatorの指定子
    private const string PREFAB_OBJMOVE = "Prefabs/3DUI/ME_ObjMoveArrow";       // 移動矢印の指定子
    private const string INDICATOR_GROUP_NAME = "AreaIndicator";                // Indicatorの名前
    private const string OBJMOVE_GROUP_NAME = "ObjMoveArrow";                   // 移動矢印の名前
    /// <summary>
    /// Three fingers is the count the press and hold handlers check for camera pitch, although
    /// those handlers compare against the literal 3 rather than this constant.
    /// </summary>
    private const int CAM_PITCH_FINGER_NUM = 3;

    //-----------------------------------------------------------
    // ■定数定義■
    //-----------------------------------------------------------

    public static readonly int CamModeId_Edit = CCameraController.NameToId("Edit");
    /// <summary>
    /// Lifts area-indicator tiles 0.01 above the object's base. SetAreaIndicatorYPosToGround
    /// subtracts the object's own height from this offset, so the tiles stay at world y 0.01 while
    /// the object is raised into the air.
    /// </summary>
    private static readonly Vector3 AREA_INDICATOR_OFFSET = new Vector3(0.0f, 0.01f, 0.0f);
    /// <summary>
    /// Local offset of every arrow and guide under m_GOObjMoveUIRoot. UpdateObjMoveUI moves that
    /// root to the grid base height, so this puts the arrows 0.02 above the ground, slightly above
    /// the 0.01 area tiles.
    /// </summary>
    private static readonly Vector3 OBJMOVE_OFFSET = new Vector3(0.0f, 0.02f, 0.0f);
    /// <summary>
    /// Tips the arrow prefab 90 degrees about X so it lies flat. Each direction's yaw is multiplied
    /// on the left of this rotation, so the tilt is applied first and the turn about world Y
    /// second.
    /// </summary>
    private static readonly Quaternion OBJMOVE_DEFAULT_ROT = Quaternion.Euler(new Vector3(90.0f, 0.0f, 0.0f));
    /// <summary>
    /// Fractions of screen size, not pixels. On a 1920x1080 screen the object info panel is placed
    /// 0 px sideways and 0.26 × 1080 = 280.8 px above the object's projected centre.
    /// </summary>
    private static readonly Vector2 OBJINFO_2DOFFSET_SCREENPCT_OBJ = new Vector2(0.0f, 0.26f);

    /// <summary>
    /// Indexed by EMaterialType value, so the order here must match that enum (Area, Green, Red).
    /// Awake prefixes MATERIAL_PATH to each name when it loads the materials.
    /// </summary>
    private static readonly string[] MaterialNames = new string[] {
        "MT_Indicator_Area",
        "MT_Indicator_Green",
        "MT_Indicator_Red",
    };

    //-----------------------------------------------------------
    // ■非 SerializeField■
    //-----------------------------------------------------------
    // ○コンポーネント系ポインタ
    private CCameraController m_CameraCtrl;
    /// <summary>
    /// Created in SetupCamera. It stays null if the main camera has no CCameraController, and then
    /// CamDistanceRatio returns 0.
    /// </summary>
    private CCameraMode_MapEditor m_CameraMode_MapEditor;
    /// <summary>
    /// Filled from the settings asset by GetSOParams in Awake, then handed to ChangeCameraMode in
    /// Start. IsCameraDistanceOnLimit also reads its min and max distance.
    /// </summary>
    private CCameraMode_MapEditor.CActivateParams m_CameraParam = new CCameraMode_MapEditor.CActivateParams();
    /// <summary>
    /// Set only by SetupUI. Most HUD calls go through CheckValidAction so that they do nothing
    /// while it is null.
    /// </summary>
    private CUIMapEditorHud m_Hud;
    /// <summary>
    /// Ticked by Update only after a map has loaded. Its press, hold and release events, wired in
    /// Awake, feed the three Process*Touch handlers.
    /// </summary>
    private CInputInterpreter m_InputInterpreter = new CInputInterpreter();
    /// <summary>
    /// Taken from CMapEditorInfo.CurrentEditor at the end of Start. The map coroutines spin until
    /// it is non-null.
    /// </summary>
    private CUserMapInfo m_MapInfo;
    /// <summary>
    /// Renderer of the single footprint indicator that ChangeIndicatorState recolours green or red.
    /// SetIndicatorVisible assumes SetupIndicator assigned it.
    /// </summary>
    private MeshRenderer m_Indicator;

    // ○情報系ポインタ
    private float m_MouseWheelFactor = 20.0f;

    //-----------------------------------------------------------
    // ■プロパティ■
    //-----------------------------------------------------------
    // ○カメラ操作パラメータ
    private float m_MapRotateSnapAngle = -45.0f;   // マップ視点Pitch回転でスナップする角度
    /// <summary>
    /// Scales drag pixels into world units per axis in GetMapMoveDelta. For example, a 100 px
    /// horizontal drag becomes 2.5 units before stepping.
    /// </summary>
    private Vector2 m_CamMoveFactor = new Vector2(0.025f, 0.025f);
    /// <summary>
    /// The pinch distance change is multiplied by this and negated. Fingers spreading 50 px give a
    /// camera distance delta of -5.
    /// </summary>
    private float m_CamZoomFactor = 0.1f;
    private float m_CamPitchFactor = 0.2f;
    private float m_CamRotFactor = 1.0f;
    /// <summary>
    /// Step sizes used with GetSteppedFloat. Each camera delta is truncated to a whole multiple of
    /// its step, so any delta smaller than the step is dropped.
    /// </summary>
    private float m_CamMoveStep = 0.1f;
    private float m_CamZoomStep = 0.5f;
    private float m_CamPitchStep = 0.5f;
    private float m_CamRotStep = 0.5f;

    /// <summary>
    /// World height of a held object when the camera is at maximum distance. GrabObjectHeight
    /// scales it down as the camera zooms in.
    /// </summary>
    private float m_GrabObjHeight = 5.0f;
    /// <summary>
    /// Screen-pixel offset added to the touch point before a held object is positioned. With the
    /// default (0, 125) the object goes to the point 125 px above the finger.
    /// </summary>
    private Vector2 m_TouchOffset = new Vector2(0.0f, 125.0f);
    /// <summary>
    /// Camera-space depth used by ScreenToFixedWorldPos when a touch does not hit the grid. It is
    /// also scaled by CamDistanceRatio.
    /// </summary>
    private float m_FixedZPos2Dto3D = 15.0f;

    /// <summary>
    /// Pinch state from the previous frame. A distance of 0 means no pinch is in progress, and the
    /// Grab_Touch hold handler uses that to choose BeginPinch over UpdatePinch.
    /// </summary>
    private Vector2 m_LastPinchVector = Vector2.zero;
    private float m_LastPinchDistance;
    /// <summary>
    /// Average Y of three fingers from the previous frame. A value of 0 means pitch has not begun,
    /// which is how the hold handlers choose BeginCamPitch over UpdateCamPitch.
    /// </summary>
    private float m_Last3FingerAveragePosY;

    // ○状態系
    private ECurrentMode m_CurrentMode;

    private CUserMapInfo.SFieldObjectInfo m_GrabingObject = CUserMapInfo.SFieldObjectInfo.Invalid;     // 選択中オブジェクトの基本要素
    private bool m_bGrabObjectDragging = false;      // タッチしたフィールドオブジェクトのドラッグ中フラグ

    /// <summary>
    /// Team and rotation saved when a grab starts. RestoreGrabObjectPos re-registers a cancelled
    /// object with these values, not with whatever it was changed to while held.
    /// </summary>
    private int m_Bak_BeforeGrabTeamId;             // 把握前のチーム番号
    private EFieldRotation m_Bak_BeforeGrabRotation; // 把握前回転量

    /// <summary>
    /// Set when a grab starts or the held object snaps onto the grid, and cleared over UI panels or
    /// in Default mode. UpdatetIndicator hides the footprint while it is false.
    /// </summary>
    private bool m_ShouldDrawIndicator = false;     // 把握中に表示するインジケータの描画有無
    /// <summary>
    /// Grid steps the arrows have moved the held object away from the camera look-at cell.
    /// UpdateObjectCenterting adds it back, so that scrolling keeps the object at the same relative
    /// spot.
    /// </summary>
    private SIVectorXZ m_GrabObjectOffset = SIVectorXZ.Zero;         // 把握中のオフセットインデックス量

    /// <summary>
    /// Observable energy value. Start sets it to the maximum before subscribing
    /// OnValueChangeEnergy, and from then on every change rewrites the HUD text.
    /// </summary>
    private CObservableObject<int> m_Energy = new CObservableObject<int>();

    public int Energy
    {
        get { return m_Energy.Value; }
    }
    /// <summary>
    /// Flipped by the MEE debug command.
    /// </summary>
    private bool m_bDbgUseEnergy = true;

    // ○マップ読込系
    private bool m_bFinishMapLoad = false;
    /// <summary>
    /// Exposes whether the latest map build has finished. It is false throughout every map
    /// coroutine.
    /// </summary>
    public bool FinishMapLoad
    {
        get { return m_bFinishMapLoad; }
    }

    // ○編集情報系
    private int m_CurrentSaveSlot = -1;         // 現在編集中のマップスロット番号
    /// <summary>
    /// Base map chosen while in base-map mode. A value of 0 means none is chosen, and both
    /// ApplyBasemapCoroutine and OnRelease_ScrollViewBasemapBtn refuse it.
    /// </summary>
    private int m_CurrentBasemapID = 0;

    // ○リソース系
    private const string MATERIAL_PATH = "Materials/MapEditor/";
    /// <summary>
    /// One slot per EMaterialType, filled in Awake. A slot stays null if its load fails.
    /// </summary>
    private Material[] m_Materials = new Material[CEnumExtension.GetLength<EMaterialType>()];

    /// <summary>
    /// Parent of all arrows and guides, so moving this root moves every one of them. It is active
    /// only while in Grab_Touch mode.
    /// </summary>
    private GameObject m_GOObjMoveUIRoot;
    /// <summary>
    /// Indexed by EGridAxisDir value, one arrow per grid direction. Each arrow carries a trigger
    /// that nudges the held object one cell.
    /// </summary>
    private CObjMOveArrow[] m_ObjMoveArrows = new CObjMOveArrow[4];
    /// <summary>
    /// Built with the same prefab as the arrows but given no trigger. UpdateObjMoveGuide stretches
    /// each guide along its direction.
    /// </summary>
    private CObjMOveArrow[] m_ObjMoveGuides = new CObjMOveArrow[4];

    //-----------------------------------------------------------
    // ■メソッド■
    //-----------------------------------------------------------
    //----------------------------------------
    // ○演算補助系
    //----------------------------------------
    private bool IsMovingAnyTouchInfo(CInputManager.ITouchInfo[] i_TouchInfo, int i_TouchNum)
    {
        // Reports whether any of the first i_TouchNum touches is moving, and returns false when
        // fewer touches exist. With two fingers down, asking for 3 gives false, which lets the
        // hold handlers try three-finger pitch first, then pinch, then one finger.
        if (i_TouchInfo.Length < i_TouchNum)
        {
            return false;
        }

        for (int i = 0; i < i_TouchNum; ++i)
        {
            if (i_TouchInfo[i].IsMoving == true)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Both grab modes count. Only Grab_Touch is ever entered by the code here.
    /// </summary>
    private bool IsGrabMode
    {
        get { return m_CurrentMode == ECurrentMode.Grab_LongPress || m_CurrentMode == ECurrentMode.Grab_Touch; }
    }

    /// <summary>
    /// Example: height 5, camera distance 20 of max 40 gives 5 × 0.5 = 2.5. The held object sinks
    /// as the user zooms in.
    /// </summary>
    private float GrabObjectHeight
    {
        get { return m_GrabObjHeight * CamDistanceRatio; }
    }

    // 拡大率１の時に_grabObjHeightになる
    private float CamDistanceRatio
    {
        get
        {
            // Returns 0 until SetupCamera has created the camera mode. Until then the grab height
            // and the fixed 2D-to-3D depth both collapse to 0.
            if (CObjectExtension.CheckNull<CCameraMode_MapEditor>(m_CameraMode_MapEditor) == true)
            {
                return 0.0f;
            }
            return m_CameraMode_MapEditor.Distance / m_CameraMode_MapEditor.ActiveParams.maxDistance;
        }
    }

    /// <summary>
    /// Only Radar and SupplyBox objects get area-effect tiles. Null input, and every other type,
    /// returns false, so callers can pass any object.
    /// </summary>
    public static bool IsShowAreaIndicatorFieldObject(CFieldObject i_FieldObj)
    {
        if (i_FieldObj == null)
        {
            return false;
        }

        switch (i_FieldObj.ObjectType)
        {
            case EFieldObjectType.Radar:
            case EFieldObjectType.SupplyBox: return true;
        }

        return false;
    }

    //----------------------------------------
    // ○エナジー処理系
    //----------------------------------------
    public bool CanUseEnergy(int i_UseEnergy)
    {
        // Example: energy 10 and cost 12 returns false, while cost 10 returns true and would leave
        // 0. A negative cost always passes.
        int energy = m_Energy.Value;

        if ((energy - i_UseEnergy) < 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Deducts only when the cost is affordable. Setting the observable value fires
    /// OnValueChangeEnergy, which refreshes the HUD.
    /// </summary>
    public bool UseEnergy(int i_UseEnergy)
    {
        if (CanUseEnergy(i_UseEnergy) == false)
        {
            return false;
        }

        m_Energy.Value -= i_UseEnergy;

        return true;
    }

    /// <summary>
    /// Clamps at MaxEnergy. When it clamps it still sets energy to the maximum but returns false;
    /// for example 95 + 10 with a maximum of 100 gives 100 and false.
    /// </summary>
    public bool AddEnergy(int i_Energy)
    {
        int energy = m_Energy.Value;
        int max = CMonoSingleton<CSaveDataManager>.Instance.MaxEnergy;

        if ((energy + i_Energy) > max)
        {
            m_Energy.Value = max;
            return false;
        }

        m_Energy.Value += i_Energy;

        return true;
    }

    /// <summary>
    /// Called by ClearMapdata, so every map load, preview or apply starts with full energy.
    /// </summary>
    public void ResetEnergy()
    {
        m_Energy.Value = CMonoSingleton<CSaveDataManager>.Instance.MaxEnergy;
    }

    /// <summary>
    /// Observable listener. It writes the new value into the HUD's current-energy text if a HUD
    /// exists.
    /// </summary>
    private void OnValueChangeEnergy(int i_CurrentEnergy)
    {
        CObjectExtension.CheckValidAction<CUIMapEditorHud>(m_Hud,         (hud) => { hud.SetText(CUIMapEditorHud.ETextParts.CurrentEnergy,         i_CurrentEnergy.ToString()); });
    }

    //----------------------------------------
    // ○ObjMove系処理(rot90固定)
    //----------------------------------------
    private void SetupObjMoveUI()
    {
        // Reuses a scene object with the group name if one already exists, and creates it
        // otherwise. It then builds arrows and guides under it and hides the root until a grab
        // enters Grab_Touch.
        m_GOObjMoveUIRoot = GameObject.Find(OBJMOVE_GROUP_NAME);
        if (CObjectExtension.IsNull<GameObject>(m_GOObjMoveUIRoot) == true)
        {
            m_GOObjMoveUIRoot = new GameObject(OBJMOVE_GROUP_NAME);
        }

        if (CObjectExtension.CheckNull<GameObject>(m_GOObjMoveUIRoot) == true)
        {
            return;
        }

        SetupObjMoveArrow();
        SetupObjMoveGuide();

        m_GOObjMoveUIRoot.SetActive(false);
    }

    /// <summary>
    /// Builds four arrows, one per EGridAxisDir value. Each arrow's trigger carries its unit step
    /// as callback data, so release and long-press both call OnReleaseObjMoveArrow with the right
    /// direction.
    /// </summary>
    private void SetupObjMoveArrow()
    {
        if (CObjectExtension.CheckNull<GameObject>(m_GOObjMoveUIRoot) == true)
        {
            return;
        }

        GameObject prefab = CMonoSingleton<CResourceManager>.Instance.Load<GameObject>(PREFAB_OBJMOVE);
        if (prefab == null)
        {
            return;
        }

        // Reused across loop passes. Each case sets both components before use, so no value
        // carries over between directions.
        SIVectorXZ moveXZ = SIVectorXZ.Zero;
        for (int dir = 0; dir < 4; ++dir)
        {
            m_ObjMoveArrows[dir] = new CObjMOveArrow();
            if (CObjectExtension.CheckNull<CObjMOveArrow>(m_ObjMoveArrows[dir]) == true)
            {
                continue;
            }

            m_ObjMoveArrows[dir].GO = UnityEngine.Object.Instantiate(prefab);
            if (CObjectExtension.CheckNull<GameObject>(m_ObjMoveArrows[dir].GO) == true)
            {
                continue;
            }

            Quaternion rot = Quaternion.identity;
            switch (dir)
            {
                // +Z keeps the prefab's facing. The other directions are yawed 180 for -Z, 90 for
                // +X and 270 for -X.
                case (int)EGridAxisDir.PZ:
                    {
                        moveXZ.x = 0; moveXZ.z = 1;
                        break;
                    }
                case (int)EGridAxisDir.MZ:
                    {
                        moveXZ.x = 0; moveXZ.z = -1;
                        rot = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
                        break;
                    }
                case (int)EGridAxisDir.PX:
                    {
                        moveXZ.x = 1; moveXZ.z = 0;
                        rot = Quaternion.Euler(new Vector3(0.0f, 90.0f, 0.0f));
                        break;
                    }
                case (int)EGridAxisDir.MX:
                    {
                        moveXZ.x = -1; moveXZ.z = 0;
                        rot = Quaternion.Euler(new Vector3(0.0f, 270.0f, 0.0f));
                        break;
                    }
            }
            m_ObjMoveArrows[dir].GO.transform.rotation = rot * OBJMOVE_DEFAULT_ROT;
            m_ObjMoveArrows[dir].GO.transform.parent = m_GOObjMoveUIRoot.transform;
            // Appends the direction's enum name to the clone name, so the four arrows can be told
            // apart in the hierarchy.
            m_ObjMoveArrows[dir].GO.name += "_" + (EGridAxisDir)dir;

            // The prefab is expected to carry a CUIEventTrigger; listeners are added without a
            // null check.
            CUIEventTrigger trigger = m_ObjMoveArrows[dir].GO.GetComponent<CUIEventTrigger>();
            trigger.OnRelease.AddListener(OnReleaseObjMoveArrow);
            trigger.OnLongPress.AddListener(OnReleaseObjMoveArrow);

            CMoveObjArrowCBData data = new CMoveObjArrowCBData();
            data.MoveXZ = moveXZ;
            trigger.m_CallbackData = data;

            MeshRenderer renderer = m_ObjMoveArrows[dir].GO.GetComponent<MeshRenderer>();
            if (CObjectExtension.CheckValid<MeshRenderer>(renderer) == true)
            {
                // Unity's Renderer.material gives this instance its own material. The later
                // mainTextureScale writes therefore affect only this arrow.
                Material mat = renderer.material;
                if (CObjectExtension.CheckValid<Material>(mat) == true)
                {
                    m_ObjMoveArrows[dir].Mat = mat;
                }
            }
        }
    }

    /// <summary>
    /// Builds four guide markers with the same prefab, rotations and names as the arrows but
    /// without triggers. UpdateObjMoveGuide later sizes each one by the distance from the object to
    /// the field edge.
    /// </summary>
    private void SetupObjMoveGuide()
    {
        if (CObjectExtension.CheckNull<GameObject>(m_GOObjMoveUIRoot) == true)
        {
            return;
        }

        GameObject prefab = CMonoSingleton<CResourceManager>.Instance.Load<GameObject>(PREFAB_OBJMOVE);
        if (prefab == null)
        {
            return;
        }

        SIVectorXZ moveXZ = SIVectorXZ.Zero;
        for (int dir = 0; dir < 4; ++dir)
        {
            m_ObjMoveGuides[dir] = new CObjMOveArrow();
            if (CObjectExtension.CheckNull<CObjMOveArrow>(m_ObjMoveGuides[dir]) == true)
            {
                continue;
            }

            m_ObjMoveGuides[dir].GO = UnityEngine.Object.Instantiate(prefab);
            if (CObjectExtension.CheckNull<GameObject>(m_ObjMoveGuides[dir].GO) == true)
            {
                continue;
            }

            Quaternion rot = Quaternion.identity;
            switch (dir)
            {
                case (int)EGridAxisDir.PZ:
                    {
                        moveXZ.x = 0; moveXZ.z = 1;
                        break;
                    }
                case (int)EGridAxisDir.MZ:
                    {
                        moveXZ.x = 0; moveXZ.z = -1;
                        rot = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
                        break;
                    }
                case (int)EGridAxisDir.PX:
                    {
                        moveXZ.x = 1; moveXZ.z = 0;
                        rot = Quaternion.Euler(new Vector3(0.0f, 90.0f, 0.0f));
                        break;
                    }
                case (int)EGridAxisDir.MX:
                    {
                        moveXZ.x = -1; moveXZ.z = 0;
                        rot = Quaternion.Euler(new Vector3(0.0f, 270.0f, 0.0f));
                        break;
                    }
            }
            m_ObjMoveGuides[dir].GO.transform.rotation = rot * OBJMOVE_DEFAULT_ROT;
            m_ObjMoveGuides[dir].GO.transform.parent = m_GOObjMoveUIRoot.transform;
            m_ObjMoveGuides[dir].GO.name += "_" + (EGridAxisDir)dir;

            MeshRenderer renderer = m_ObjMoveGuides[dir].GO.GetComponent<MeshRenderer>();
            if (CObjectExtension.CheckValid<MeshRenderer>(renderer) == true)
            {
                Material mat = renderer.material;
                if (CObjectExtension.CheckValid<Material>(mat) == true)
                {
                    m_ObjMoveGuides[dir].Mat = mat;
                }
            }
        }
    }

    /// <summary>
    /// Moves the held object one grid cell in the pressed arrow's direction. For example, with
    /// GridSize.x 2 the +X arrow adds 2 to x. If the new point falls outside the grid the object
    /// stays put, but the slide sound has already played.
    /// </summary>
    private void OnReleaseObjMoveArrow(CUIEventTrigger i_Trigger, PointerEventData i_Data)
    {
        if (CObjectExtension.CheckNull<CUserMapInfo>(m_MapInfo) == true ||
             CObjectExtension.CheckNull<CFieldGrid>(m_MapInfo.FieldGrid) == true)
        {
            return;
        }

        CMoveObjArrowCBData data = i_Trigger.m_CallbackData as CMoveObjArrowCBData;
        if (CObjectExtension.CheckNull<CMoveObjArrowCBData>(data) == true)
        {
            return;
        }

        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Slide);

        Vector3 moveWS = m_GrabingObject.FieldObject.transform.position;
        moveWS.x += data.MoveXZ.x * m_MapInfo.FieldGrid.GridSize.x;
        moveWS.z += data.MoveXZ.z * m_MapInfo.FieldGrid.GridSize.z;

        SIVectorXZ gridXZ;
        // The target is checked against the grid before the object is moved, so an arrow press
        // never takes the object off the field.
        if (m_MapInfo.FieldGrid.PositionToGridLocation(moveWS, CFieldGrid.ECoordSpace.World, out gridXZ) == false)
        {
            return;
        }

        m_GrabingObject.FieldObject.transform.position = moveWS;

        // The arrows, guides and footprint indicator are re-anchored to the new position.
        UpdateObjMoveUI(m_GrabingObject.FieldObject);
        UpdatetIndicator();

        m_GrabObjectOffset += data.MoveXZ;  // m_GrabObjectOffsetはオブジェクトの位置に矢印で移動できない場合入ることはないので矢印別ごとにマイナスもプラスもできる必要がない
    }



    //----------------------------------------
    // ○Indicator系処理
    //----------------------------------------
    private void SetupIndicator()
    {
        // Instantiates the single footprint indicator, keeps its renderer, and makes pressing it
        // start a drag. SetIndicatorVisible at the end needs m_Indicator to have been found here.
        CObjectExtension.CheckValidAction<GameObject>(CMonoSingleton<CResourceManager>.Instance.Load<GameObject>(PREFAB_INDICATOR), (prefab) =>
        {
            CObjectExtension.CheckValidAction<GameObject>(UnityEngine.Object.Instantiate(prefab), (go) =>
            {
                CObjectExtension.CheckValidAction<MeshRenderer>(go.GetComponent<MeshRenderer>(),    (r) => { m_Indicator = r; });

                CObjectExtension.CheckValidAction<CUIEventTrigger>(go.GetComponent<CUIEventTrigger>(), (trigger) => { trigger.OnPress.AddListener(OnPressIndicator); });
            });
        });
        SetIndicatorVisible(false);
    }

    /// <summary>
    /// Pressing the indicator counts as touching the held object. In Grab_Touch the hold handler
    /// then flips the drag direction so the object follows the finger.
    /// </summary>
    private void OnPressIndicator(CUIEventTrigger i_Trigger, PointerEventData i_Data)
    {
        m_bGrabObjectDragging = true;
    }


    //----------------------------------------
    // ○その他
    //----------------------------------------
    private void CheckHQExists()
    {
    }

    /// <summary>
    /// Gives every loaded object except the Headquarters a tap trigger. The Headquarters therefore
    /// cannot be picked up or inspected by touch.
    /// </summary>
    private void SetupTouchInterfaceToFieldObj()
    {
        if (CObjectExtension.CheckNull<CUserMapInfo>(m_MapInfo) == true)
        {
            return;
        }

        foreach (CUserMapInfo.SFieldObjectInfo info in m_MapInfo.FieldObjInfos)
        {
            if (info.FieldObject.ObjectType != EFieldObjectType.Headquarters)
            {
                AddEventTrigger(info.FieldObject);
            }
        }
    }

    /// <summary>
    /// Raycasts past field objects and refuses points over UI, then spawns the object at the hit
    /// cell's centre. Setting GridXZ to Invalid marks it as created from the palette and not yet
    /// placed, which is what IsCreateFromUI tests.
    /// </summary>
    private GameObject InstantiateFieldObjectOnUI(Vector2 i_ScreenPos, int i_FieldObjID)
    {
        Vector3 pos;
        SIVectorXZ gridXZ;
        if (ScreenToGridPos(i_ScreenPos, out gridXZ, out pos, false, false) == false)
        {
            return null;
        }

        CFieldObject fieldObj = CFieldObject.InstantiateFieldObject(false, i_FieldObjID, 0, pos, Quaternion.identity);
        fieldObj.GridXZ = SIVectorXZ.Invalid;
        return fieldObj.gameObject;
    }

    /// <summary>
    /// Looks up the definition, checks energy, and spends the placement cost only in the callback
    /// for the spawned object. That callback then adds the tap trigger and area tiles, records the
    /// object as held and starts the grab. It returns true once the definition and energy checks
    /// pass.
    /// </summary>
    public bool CreateFieldObjectFromUI(Vector2 i_ScreenPos, IFieldObjectDef i_UserFieldObjData)
    {
        int fieldObjID = i_UserFieldObjData.Id;
        IFieldObjectDef objDef = CMonoSingleton<CResourceManager>.Instance.DB.GetFieldObjectDef(fieldObjID);
        if (objDef == null)
        {
            return false;
        }

        if (CanUseEnergy(objDef.PlacementCost) == false)
        {
            return false;
        }

        CObjectExtension.ValidAction<GameObject>(InstantiateFieldObjectOnUI(i_ScreenPos, fieldObjID), (go) =>
        {
            UseEnergy(objDef.PlacementCost);

            CObjectExtension.CheckValidAction<CFieldObject>(go.GetComponent<CFieldObject>(), (fo) =>
            {
                AddEventTrigger(fo);
                AddAreaIndicator(fo, true);

                // GridXZ is still Invalid here, so the saved grid location is Invalid. The Set
                // button later uses this record's FieldObjectID.
                m_GrabingObject = new CUserMapInfo.SFieldObjectInfo(fieldObjID, fo.GridXZ, fo.TeamId, fo.Rotation, fo);

                // ●把握開始前の情報を保存しておく
                m_Bak_BeforeGrabTeamId = fo.TeamId;
                m_Bak_BeforeGrabRotation = fo.Rotation;

                BeginGrabObject(fo, i_ScreenPos);
            });
        });

        return true;
    }

    /// <summary>
    /// Finds the object's child group named AreaIndicator and places it at the object's position
    /// plus i_Offset. It does nothing for types without area tiles.
    /// </summary>
    public void SetAreaIndicatorPos(CFieldObject i_FieldObj, Vector3 i_Offset)
    {
        if (IsShowAreaIndicatorFieldObject(i_FieldObj) == false)
        {
            return;
        }

        CObjectExtension.ValidAction<GameObject>(CGameObjectExtension.FindInChildren(i_FieldObj.gameObject, INDICATOR_GROUP_NAME, true), (indicator) =>
        {
            indicator.transform.position = i_FieldObj.transform.position + i_Offset;
        });
    }

    /// <summary>
    /// Example: an object raised to y 2.5 gets offset (0, 0.01 - 2.5, 0), so its tiles land at
    /// world y 0.01 under the floating object.
    /// </summary>
    private void SetAreaIndicatorYPosToGround(CFieldObject i_FieldObj)
    {
        Vector3 offset = AREA_INDICATOR_OFFSET;
        offset -= new Vector3(0.0f, i_FieldObj.transform.position.y, 0.0f);
        SetAreaIndicatorPos(i_FieldObj, offset);
    }

    /// <summary>
    /// Computes the object's area-effect range and builds one tile for each affected cell inside
    /// the inclusive min/max rectangle. The tiles are grouped under a child of the object so they
    /// follow it as it moves. A palette-created object is analysed at temporary cell (0,0) and then
    /// set back to Invalid.
    /// </summary>
    public void AddAreaIndicator(CFieldObject i_FieldObj, bool i_bCreateFromUI)
    {
        if (IsShowAreaIndicatorFieldObject(i_FieldObj) == false)
        {
            return;
        }

        // UIから生成したものは仮の位置で範囲を解析する
        if (i_bCreateFromUI == true)
        {
            i_FieldObj.GridXZ = SIVectorXZ.Zero;
        }

        i_FieldObj.AnalyzeLocationRange();
        i_FieldObj.AnalyzeAreaEffectRange();

        GameObject prefab = CMonoSingleton<CResourceManager>.Instance.Load<GameObject>(PREFAB_INDICATOR);
        if (prefab == null)
        {
            return;
        }

        GameObject group = new GameObject(INDICATOR_GROUP_NAME);
        if (group == null)
        {
            return;
        }

        group.transform.position = i_FieldObj.transform.position + AREA_INDICATOR_OFFSET;
        group.transform.parent = i_FieldObj.transform;

        SIVectorXZ rangeMin = i_FieldObj.AreaEffectRangeMin;
        SIVectorXZ rangeMax = i_FieldObj.AreaEffectRangeMax;

        // The range is a rectangle, but IsAffectedLocation can skip cells, so the effect area need
        // not be rectangular.
        for (int z = rangeMin.z; z <= rangeMax.z; ++z)
        {
            for (int x = rangeMin.x; x <= rangeMax.x; ++x)
            {
                SIVectorXZ checkXZ = new SIVectorXZ(x, z);
                if (i_FieldObj.IsAffectedLocation(checkXZ) == false)
                {
                    continue;
                }

                CObjectExtension.CheckValidAction<GameObject>(UnityEngine.Object.Instantiate(prefab), (indicator) =>
                {
                    // Example: object cell (0,0), affected cell (2,-1), cell size 1 gives a tile
                    // at the group position plus (2, 0, -1).
                    SIVectorXZ offsetXZ = checkXZ - i_FieldObj.GridXZ;
                    indicator.transform.parent = group.transform;
                    indicator.transform.position = group.transform.position + new Vector3(offsetXZ.x * i_FieldObj.FieldGrid.GridSize.x, 0.0f, offsetXZ.z * i_FieldObj.FieldGrid.GridSize.z);

                    // sharedMaterial makes every area tile use the one Area material instead of
                    // creating copies.
                    CObjectExtension.CheckValidAction<MeshRenderer>(indicator.GetComponent<MeshRenderer>(), (r) => { r.sharedMaterial = m_Materials[(int)EMaterialType.Area]; });
                });
            }
        }

        // Restoring Invalid keeps IsCreateFromUI true, so a cancelled new object is destroyed
        // rather than restored.
        if (i_bCreateFromUI == true)
        {
            i_FieldObj.GridXZ = SIVectorXZ.Invalid;
        }
    }

    /// <summary>
    /// Attaches a trigger, or reuses an existing one, whose callback data names the object. Long
    /// press then shows the info panel, release starts a tap-grab, and press sets the drag flag.
    /// </summary>
    private void AddEventTrigger(CFieldObject i_FieldObj)
    {
        if (CObjectExtension.CheckNull<CFieldObject>(i_FieldObj) == true)
        {
            return;
        }

        GameObject go = i_FieldObj.gameObject;
        CObjectExtension.CheckValidAction<CUIEventTrigger>(go.GetOrAddComponent<CUIEventTrigger>(), (trigger) =>
        {
            CFieldObjCBData data = new CFieldObjCBData();
            data.FieldObj = i_FieldObj;
            trigger.m_CallbackData = data;

            trigger.OnLongPress.AddListener(OnLongPressFieldObject);
            trigger.OnRelease.AddListener(OnReleaseFieldObject);
            trigger.OnPress.AddListener(OnPressFieldObject);
        });
    }





    //-----------------------------------------------------------
    // ○MonoBehaviour系
    //-----------------------------------------------------------
    protected override void Awake()
    {
        // Awake runs the setup in this order: input listeners, indicator, move UI, screen release
        // trigger, materials, settings, debug commands. GetSOParams has to run here, before Start
        // passes m_CameraParam to the camera.
        base.Awake();

        // ○変数初期化
        m_InputInterpreter.m_EvtOnPressTouch.AddListener(ProcessPressTouch);
        m_InputInterpreter.m_EvtOnHoldTouch.AddListener(ProcessHoldTouch);
        m_InputInterpreter.m_EvtOnReleaseTouch.AddListener(ProcessReleaseTouch);



        // ○インジケータ
        SetupIndicator();

        // ○オブジェクトの把握移動UI
        SetupObjMoveUI();

        // ○UIでリリースに対応する
        gameObject.AddComponent<CForceRaycaster>();
        // The trigger on the controller's own object hides the object info panel on any release.
        CObjectExtension.CheckValidAction<CUIEventTrigger>(gameObject.AddComponent<CUIEventTrigger>(), (trigger) =>
        {
            trigger.OnRelease.AddListener(OnReleaseScreen);
        });

        // ○素材を取得
        foreach (EMaterialType eType in Enum.GetValues(typeof(EMaterialType)))
        {
            // Each material is stored at its enum index. A failed load leaves that slot null.
            CObjectExtension.CheckValidAction<Material>(CMonoSingleton<CResourceManager>.Instance.Load(MATERIAL_PATH + MaterialNames[(int)eType]) as Material, (m) => { m_Materials[(int)eType] = m; });
        }

        // ○SOから設定値を取得
        GetSOParams();

        // ○デバッグコマンド
        SetupDebugCommand();
    }

    /// <summary>
    /// Start sets up the camera first so CamDistanceRatio works, then energy, the save slot and the
    /// HUD. The map info is taken last, and any queued ChangeMapCoroutine is waiting for it.
    /// </summary>
    private void Start()
    {
        // ○カメラ設定
        SetupCamera();

        // ●エナジーセット
        m_Energy.Value = CMonoSingleton<CSaveDataManager>.Instance.MaxEnergy;
        // Subscribing after the initial set means that first assignment triggers no HUD write.
        // SetupUI writes the starting text itself.
        m_Energy.AddListner(OnValueChangeEnergy);

        // ○マップセーブ番号決定
        m_CurrentSaveSlot = CMonoSingleton<CSaveDataManager>.Instance.UserData.PlayUserMapId;

        CObjectExtension.CheckValidAction<CUIMapEditorHud>(CUIMapEditorHud.Current, (hud) => { SetupUI(hud); 
        });


        // Taking the map info releases any ChangeMapCoroutine waiting in its null loop.
        m_MapInfo = CMapEditorInfo.CurrentEditor.MapInfo;
    }



    //-----------------------------------------------------------
    // ○カメラ操作系
    //-----------------------------------------------------------
    private void SetupCamera()
    {
        // Without a camera controller on the main camera, the editor camera mode is never created
        // and camera handlers skip their work.
        m_CameraCtrl = Camera.main.GetComponent<CCameraController>();
        if ( CObjectExtension.CheckNull<CCameraController>( m_CameraCtrl ) == true )
        {
            return;
        }

        m_CameraMode_MapEditor = new CCameraMode_MapEditor();

        // The mode has to be registered before ChangeCameraMode can switch to it by id.
        m_CameraCtrl.AddCameraMode(CamModeId_Edit, m_CameraMode_MapEditor, null);
        m_CameraCtrl.ChangeCameraMode(CamModeId_Edit, m_CameraParam, false);
    }

    //-----------------------------------------------------------
    // ○パラメータ取得系
    //-----------------------------------------------------------
    private void GetSOParams()
    {
        // Copies tuning values from the settings asset. If the asset is missing, the field
        // initializers stay in effect. The MEReload debug command calls this again at runtime.
        CSO_MapEditorSettings settings = CMonoSingleton<CResourceManager>.Instance.SO_MapEditorSettings;
        if (CObjectExtension.CheckNull<CSO_MapEditorSettings>(settings) == true)
        {
            return;
        }

        // ○操作パラメータ
        m_MapRotateSnapAngle = settings.MapRotateSnapAngle;

        m_CamMoveFactor = settings.CamMoveFactor;
        m_CamZoomFactor = settings.CamZoomFactor;
        m_CamPitchFactor = settings.CamPitchFactor;
        m_CamRotFactor = settings.CamRotFactor;

        m_CamMoveStep = settings.CamMoveStep;
        m_CamZoomStep = settings.CamZoomStep;
        m_CamPitchStep = settings.CamPitchStep;
        m_CamRotStep = settings.CamRotStep;

        m_GrabObjHeight = settings.MapObjectGrabHeight;
        m_TouchOffset = settings.MapObjectTouchOffset;
        m_FixedZPos2Dto3D = settings.FixedZPos2Dto3D;


        // ○カメラ操作パラメータ
        // （カメラモード側をイニシャライズ）
        m_CameraParam.defaultYaw = settings.CamDefaultYaw;
        m_CameraParam.defaultPitch = settings.CamDefaultPitch;
        m_CameraParam.defaultFov = settings.CamDefaultFov;
        m_CameraParam.defaultDistance = settings.CamDefaultDistance;
        m_CameraParam.minDistance = settings.CamMinDistance;
        m_CameraParam.maxDistance = settings.CamMaxDistance;
        m_CameraParam.minPitch = settings.CamMinPitch;
        m_CameraParam.maxPitch = settings.CamMaxPitch;

        m_CameraParam.moveInterpTime = settings.CamMoveInterpTime;
        m_CameraParam.rotInterpTime = settings.CamRotInterpTime;

        m_MouseWheelFactor = settings.MouseWheelFactor;
    }



    //-----------------------------------------------------------
    // ○ステージ生成系
    //-----------------------------------------------------------
    public void InitializeMap()
    {
        // 固定オブジェクトを配置
        InstantiateFixedFieldObjects();

        // 現在ステージの生成
        // 現在ステージとは、入出力で設置物を保持する場を現在ステージという
        StartCoroutine(ChangeMapCoroutine(CMonoSingleton<CSaveDataManager>.Instance.UserData.PlayUserMapId));
    }

    private void InstantiateFixedFieldObjects()
    {
    }


    //-----------------------------------------------------------
    // ○Update系
    //-----------------------------------------------------------
    private void Update()
    {
        //-------------------------------------------------------
        // 処理
        //-------------------------------------------------------
        if (m_bFinishMapLoad == false)
        {
            // Input and the HUD object-control tracking stay off while any map coroutine is
            // building.
            return;
        }

        // Ticking the interpreter raises the press, hold and release events that drive the
        // Process*Touch handlers during this frame.
        m_InputInterpreter.Update();

        if ( IsGrabMode == true )
        {
            // Keeps the HUD object-control panel pinned to the held object's centre every frame,
            // scaled by the zoom ratio.
            CObjectExtension.CheckValidAction<CUIMapEditorHud>(m_Hud, (hud) => { hud.UpdateObjectControlPos(m_GrabingObject.FieldObject.GetCenterPosition(true), CamDistanceRatio); });
        }

        //-------------------------------------------------------
        // デバッグ処理
        //-------------------------------------------------------
        // ○オブジェクト把握中の命令キー
        if (IsGrabMode == true && m_GrabingObject.FieldObject != null)
        {
            // R toggles the held object between None and Clockwise180 rotation, and T toggles its
            // team. R wins if both keys are pressed in the same frame.
            if (Input.GetKeyDown(KeyCode.R) == true)
            {
                NextObjRotation(ref m_GrabingObject);
            }
            else
            if (Input.GetKeyDown(KeyCode.T) == true)
            {
                NextObjTeamId(ref m_GrabingObject);
            }
        }
    }


    //-----------------------------------------------------------
    // ○InitAwake時処理
    //-----------------------------------------------------------
    //-----------------------------------------
    // ○ＵＩ初期化系
    //-----------------------------------------
    private void SetupUI(CUIMapEditorHud i_Hud)
    {
        // Stores the HUD, binds each button to its handler, hides the base-map confirm dialog,
        // writes the energy texts and refreshes the map-select button. Start calls it only when
        // CUIMapEditorHud.Current exists.
        if (CObjectExtension.CheckNull<CUIMapEditorHud>(i_Hud) == true)
        {
            return;
        }
        m_Hud = i_Hud;

        // ●アプリケーションバー
        m_Hud.AddButtonCallback(CUIMapEditorHud.EUIParts_Btn.Home, OnClickBtnHome);

        // ●フッター
        // カメラ
        m_Hud.AddButtonCallback(CUIMapEditorHud.EUIParts_Btn.MapRoll,        OnClickBtnRot);
        m_Hud.AddButtonCallback(CUIMapEditorHud.EUIParts_Btn.MapPitch, OnClickBtnPitch);
        // オブジェクトの把握操作(設置確定、キャンセル、破棄、回転、カテゴリ表示)
        m_Hud.AddButtonCallback(CUIMapEditorHud.EUIParts_Btn.ObjectSet, OnClickBtnObjectControl_Set);
        m_Hud.AddButtonCallback(CUIMapEditorHud.EUIParts_Btn.ObjectReturn, OnClickBtnObjectControl_Return);
        m_Hud.AddButtonCallback(CUIMapEditorHud.EUIParts_Btn.ObjectDelete, OnClickBtnObjectControl_Delete);
        m_Hud.AddButtonCallback(CUIMapEditorHud.EUIParts_Btn.ObjectRotate, OnClickBtnObjectControl_Rotate);
        // 設置物一覧
        m_Hud.AddButtonCallback(CUIMapEditorHud.EUIParts_Btn.ObjectSelect, OnClickBtnObjectSelect);
        m_Hud.AddButtonCallback(CUIMapEditorHud.EUIParts_Btn.ObjectSelect_Back, OnClickBtnObjectSelect_Back);
        // ベースマップ設定
        m_Hud.AddButtonCallback(CUIMapEditorHud.EUIParts_Btn.BasemapUse, OnClickBtnBasemapUse);
        m_Hud.AddButtonCallback(CUIMapEditorHud.EUIParts_Btn.BasemapSet, OnClickBtnBasemapSet);
        m_Hud.AddButtonCallback(CUIMapEditorHud.EUIParts_Btn.BottomColumn_Close, OnClickBtnBottomColumn_Close);


        // ●マッププレビュー
        m_Hud.AddButtonCallback(CUIMapEditorHud.EUIParts_Btn.NextMap, OnClickBtnNextMap, CUIMapEditorHud.GO_MAPSELECT);
        m_Hud.AddButtonCallback(CUIMapEditorHud.EUIParts_Btn.PrevMap, OnClickBtnPrevMap, CUIMapEditorHud.GO_MAPSELECT);
        m_Hud.AddButtonCallback(CUIMapEditorHud.EUIParts_Btn.MapSet_ON, OnClickBtnMapSetON, CUIMapEditorHud.GO_MAPSELECT);
        m_Hud.AddButtonCallback(CUIMapEditorHud.EUIParts_Btn.MapSet_OFF, OnClickBtnMapSetOFF, CUIMapEditorHud.GO_MAPSELECT);


        // ●ベースマップ確認
        m_Hud.AddButtonCallback(CUIMapEditorHud.EUIParts_Btn.BasemapConfirm_Yes, OnClickBtnMapConfirm_Yes, CUIMapEditorHud.GO_BASEMAP_CONFIRM);
        m_Hud.AddButtonCallback(CUIMapEditorHud.EUIParts_Btn.BasemapConfirm_No, OnClickBtnMapConfirm_No, CUIMapEditorHud.GO_BASEMAP_CONFIRM);

        // ●スクリーンショット
        m_Hud.AddButtonCallback(CUIMapEditorHud.EUIParts_Btn.Capture, OnClickBtnCapture);

        // 初期状態設定
        m_Hud.ShowBasemapConfirm(false);


        // Palette release callback, used to create a new object.
        m_Hud.OnRelease_ObjectBtn = OnReleaseObjectBtn;

        // ●エナジー系
        var max = CMonoSingleton<CSaveDataManager>.Instance.MaxEnergy.ToString();
        // Both the max and current energy texts start at the maximum, matching the value Start
        // assigns.
        m_Hud.SetText(CUIMapEditorHud.ETextParts.MaxEnergy, max);
        m_Hud.SetText(CUIMapEditorHud.ETextParts.CurrentEnergy, max);

        // ●ボタン表示情報更新
        UpdateMapSelectBtnUI();
    }

    /// <summary>
    /// Saves the current slot and moves the camera to a fixed pose. It then hides the whole HUD
    /// canvas and starts a coroutine that takes the screenshot at the end of the frame.
    /// </summary>
    private void OnClickBtnCapture(Button i_Button)
    {
        if (CObjectExtension.CheckNull<CUIMapEditorHud>(m_Hud) == true)
        {
            return;
        }

        CObjectExtension.CheckValidAction<CUserMapInfo>(m_MapInfo, (mapInfo) => { mapInfo.SaveMapData(m_CurrentSaveSlot); });

        //ボタンは写さない
        CObjectExtension.CheckValidAction<CCameraMode_MapEditor>(m_CameraMode_MapEditor, (camera) => { camera.Set(new Vector3(38.0f, 32.0f, -69.0f), Quaternion.Euler(40.0f, 315.0f, 0.0f)); });

        // The canvas is hidden so the HUD is not in the capture. CaptureCoroutine turns it back
        // on.
        m_Hud.m_GO_RootCanvas.SetActive(false);

        StartCoroutine(CaptureCoroutine());
    }

    /// <summary>
    /// Waiting for the end of the frame lets the frame render with the new camera pose and hidden
    /// canvas before the shot is taken.
    /// </summary>
    private IEnumerator CaptureCoroutine()
    {
        //EndOfFrame以降に処理する
        yield return new WaitForEndOfFrame();

        // Slot numbers are zero-based, so slot 0 issues the command "Shot Map1".
        CMonoSingleton<CDebugManager>.Instance.ExecDebugCommand("Shot Map" + (m_CurrentSaveSlot + 1));


        //戻す
        CObjectExtension.CheckValidAction<CCameraMode_MapEditor>(m_CameraMode_MapEditor, (camera) => { camera.Restore(); });
        // Restore is called on the camera mode after the shot, and the HUD is shown again.
        m_Hud.m_GO_RootCanvas.SetActive(true);
    }

    //-----------------------------------------
    // ○イベント系
    //-----------------------------------------
    //----- アプリケーションバー ------------------
    private void OnClickBtnHome(Button i_Button)
    {
        // Saves the slot being edited before raising the exit flag, which
        // CMapEditorInfo.CurrentEditor's owner reads.
        CObjectExtension.CheckValidAction<CUserMapInfo>(m_MapInfo, (mapInfo) => { mapInfo.SaveMapData(m_CurrentSaveSlot); });

        CMapEditorInfo.CurrentEditor.ExitMapEditor = true;
    }

    //----- フッター ------------------
    // --- カメラ ---
    private void SetUserFieldObjDataOnMap(IUserFieldObjectData i_UserFieldObjData, bool i_bOnMap)
    {
        // Writes a copy of the given object data to the user save data with its onMap flag
        // replaced.
        if (CObjectExtension.CheckNull<IUserFieldObjectData>(i_UserFieldObjData) == true)
        {
            return;
        }

        CUserFieldObjectData data = new CUserFieldObjectData(i_UserFieldObjData);
        data.onMap = i_bOnMap;
        CMonoSingleton<CSaveDataManager>.Instance.UserData.SetFieldObjectData(data);
    }

    // ◎オブジェクトの把握操作
    private void OnClickBtnObjectControl_Set(Button i_Button)
    {
        // Registers the held object at the cell under its world position, using the object's
        // current team and rotation. If the position is off the grid or registration fails, the
        // object stays held. On success it drops to ground height, its tiles follow, and the grab
        // is released without destroying it.
        if (m_GrabingObject.HasValidFieldObject() == false ||
            CObjectExtension.CheckNull<CUserMapInfo>(m_MapInfo) == true ||
            CObjectExtension.CheckNull<CFieldGrid>(m_MapInfo.FieldGrid) == true)
        {
            return;
        }

        // フィールドオブジェクト情報を台帳(グリッド)に登録
        CUserMapInfo userMapInfo = m_MapInfo;
        CFieldObject obj = m_GrabingObject.FieldObject;
        CFieldGrid grid = userMapInfo.FieldGrid;

        SIVectorXZ gridXZ;
        Vector3 objPos = obj.transform.position;

        if (grid.PositionToGridLocation(objPos, CFieldGrid.ECoordSpace.World, out gridXZ) == true)
        {
            int teamId = obj.TeamId;
            EFieldRotation rotate = obj.Rotation;
            // The field object ID comes from the record made when the grab began, not from the
            // object itself.
            if (userMapInfo.SetFieldObjectInfo(obj, gridXZ, teamId, rotate, m_GrabingObject.SaveData.FieldObjectID, true) == false)
            {
                return;
            }

            // The object is lowered first, so the area tiles can then use the plain small offset
            // above the object's base.
            SetObjPosYToGrid(obj);
            if (IsShowAreaIndicatorFieldObject(obj))
            {
                SetAreaIndicatorPos(obj, AREA_INDICATOR_OFFSET);
            }

        }
        else
        {
            // 無効な位置にオブジェクトがあった場合は把握状態のまま
            return;
        }

        FinalizeGrabObject(false);
    }

    private void OnClickBtnObjectControl_Return(Button i_Button)
    {
        // Cancel the grab: a palette-created object is destroyed, and its cost is refunded through
        // DestroyObject.
        if (m_GrabingObject.HasValidFieldObject() == false)
        {
            return;
        }

        // UIから生成したものの場合は破棄
        if (IsCreateFromUI(m_GrabingObject.FieldObject) == true)
        {
            FinalizeGrabObject(true);
        }
        else
        {
            // An object that was already placed goes back to its recorded cell with its pre-grab
            // team and rotation, and the camera recentres on it.
            RestoreGrabObjectPos();
            MoveCameraToGrabObject();

            FinalizeGrabObject(false);
        }

        // FinalizeGrabObject has already switched to Default; this call repeats the Default entry,
        // which hides the footprint indicator.
        ChangeMode(ECurrentMode.Default);
    }

    private void OnClickBtnObjectControl_Delete(Button i_Button)
    {
        // Destroys the held object. DestroyObject refunds its placement cost.
        FinalizeGrabObject(true);
    }

    private void OnClickBtnObjectControl_Rotate(Button i_Button)
    {
        // fieldObjectの向く方向を変える
        int teamId = (int)m_GrabingObject.FieldObject.Rotation;

        // Steps the rotation value by one and wraps it with mod 4, so 3 becomes 0. Unlike
        // SetObjRotation, it does not shift the position or write SaveData.Rotate; the Set button
        // reads the rotation back from the object.
        teamId += 1;
        teamId %= 4;

        EFieldRotation rote = (EFieldRotation)teamId;
        m_GrabingObject.FieldObject.SetRotation(rote);

        // The arrows and footprint are recomputed because the non-placeable area can change shape
        // with the rotation.
        UpdateObjMoveUI(m_GrabingObject.FieldObject);
        UpdatetIndicator();
    }


    // ◎オブジェクトセレクト
    private void OnClickBtnObjectSelect(Button i_Button)
    {
        // Opens the object palette at the category list, but only in Default mode, so it cannot
        // open during a grab or a camera gesture.
        if (CObjectExtension.CheckNull<CUIMapEditorHud>(m_Hud) == true)
        {
            return;
        }

        if (m_CurrentMode != ECurrentMode.Default)
        {
            return;
        }

        m_Hud.ShowObjectCreateFolder(CUIMapEditorHud.EUIParts_Folder.Category);
    }

    /// <summary>
    /// Returns the palette to the category list without any mode check.
    /// </summary>
    private void OnClickBtnObjectSelect_Back(Button i_Button)
    {
        if (CObjectExtension.CheckNull<CUIMapEditorHud>(m_Hud) == true)
        {
            return;
        }

        m_Hud.ShowObjectCreateFolder(CUIMapEditorHud.EUIParts_Folder.Category);
    }

    /// <summary>
    /// Opens the base-map confirm dialog, and only from Default mode.
    /// </summary>
    private void OnClickBtnBasemapUse(Button i_Button)
    {
        if (CObjectExtension.CheckNull<CUIMapEditorHud>(m_Hud) == true)
        {
            return;
        }

        if (m_CurrentMode != ECurrentMode.Default)
        {
            return;
        }

        m_Hud.ShowBasemapConfirm(true);
    }

    /// <summary>
    /// Applies the chosen base map to the current slot. See ApplyBasemapCoroutine.
    /// </summary>
    private void OnClickBtnBasemapSet(Button i_Button)
    {
        if (CObjectExtension.CheckNull<CUIMapEditorHud>(m_Hud) == true)
        {
            return;
        }

        StartCoroutine(ApplyBasemapCoroutine());
    }

    private void OnClickBtnBottomColumn_Close(Button i_Button)
    {
        if (CObjectExtension.CheckNull<CUIMapEditorHud>(m_Hud) == true)
        {
            return;
        }

        // The open folder is read before LeaveBasemapMode changes it. If base-map mode was active,
        // the previewed map is replaced by reloading the slot.
        bool basemapOpend = m_Hud.CurrentFolder == CUIMapEditorHud.EUIParts_Folder.Basemap;

        m_Hud.LeaveBasemapMode();

        if (basemapOpend) StartCoroutine(ChangeMapCoroutine(m_CurrentSaveSlot));
    }


    private void OnClickBtnRot(Button i_Button)
    {
        // Snaps camera yaw one step of m_MapRotateSnapAngle. Clicks are ignored while the previous
        // turn is still interpolating, that is, while DesiredYaw differs from Yaw.
        CCameraMode_MapEditor camera = m_CameraMode_MapEditor;
        if (CObjectExtension.CheckNull<CCameraMode_MapEditor>(camera) == true)
        {
            return;
        }

        if (camera.DesiredYaw != camera.Yaw)
        {
            return;
        }

        int yaw = 0;
        if (m_MapRotateSnapAngle > 0.0f)
        {
            // With a positive snap of 45: yaw 30 gives 30 + 45 = 75, then 75 - 30 = 45. Yaw -30
            // gives -30 % 45 = -30, then -30 - (-30) = 0.
            if ((camera.Yaw > 0.0f) ||
                ((int)camera.Yaw % m_MapRotateSnapAngle) == 0.0f)
            {
                yaw = (int)(camera.Yaw + m_MapRotateSnapAngle);
            }
            else
            {
                yaw = (int)camera.Yaw;

            }
        }
        else
        {
            // With the default snap of -45: yaw 0 gives 0 - 45 = -45, which is kept. Yaw 30 gives
            // 30 % -45 = 30 ≠ 0, so yaw stays 30 and then 30 - 30 = 0.
            if ((camera.Yaw > 0.0f) &&
                ((int)camera.Yaw % m_MapRotateSnapAngle) != 0.0f)
            {
                yaw = (int)camera.Yaw;
            }
            else
            {
                yaw = (int)(camera.Yaw + m_MapRotateSnapAngle);
            }
        }

        // C# % keeps the sign of the dividend, so subtracting the remainder truncates toward zero
        // to a whole multiple of the snap angle.
        yaw -= (yaw % (int)m_MapRotateSnapAngle);

        camera.DesiredYaw = yaw;
    }

    private void OnClickBtnPitch(Button i_Button)
    {
        // Toggles the camera pitch between 40 and 90 degrees, using 60 as the dividing line. It is
        // ignored while a pitch change is still interpolating.
        CCameraMode_MapEditor camera = m_CameraMode_MapEditor;
        if (CObjectExtension.CheckNull<CCameraMode_MapEditor>(camera) == true)
        {
            return;
        }

        if (camera.DesiredPitch != camera.Pitch)
        {
            return;
        }

        if (camera.Pitch > 60.0f)
        {
            camera.DesiredPitch = 40.0f;
        }
        else
        {
            camera.DesiredPitch = 90.0f;
        }
    }

    //----- マッププレビュー ------------------
    private void OnClickBtnNextMap(Button i_Button)
    {
        // Saves the current slot, moves to the next one and wraps to slot 0 once
        // IsValidMapSaveSlot rejects it. It then closes the palette, refreshes the play-map button
        // and loads the new slot.
        if (m_CurrentMode != ECurrentMode.Default || m_bFinishMapLoad == false)
        {
            return;
        }

        CObjectExtension.CheckValidAction<CUserMapInfo>(m_MapInfo, (mapInfo) => { mapInfo.SaveMapData(m_CurrentSaveSlot); });

        m_CurrentSaveSlot += 1;
        if (CMonoSingleton<CSaveDataManager>.Instance.IsValidMapSaveSlot(m_CurrentSaveSlot) == false)
        {
            m_CurrentSaveSlot = 0;
        }

        CObjectExtension.CheckValidAction<CUIMapEditorHud>(m_Hud, (hud) => { hud.HideObjectCreateFolder(); UpdateMapSelectBtnUI(); });

        StartCoroutine(ChangeMapCoroutine(m_CurrentSaveSlot));
    }

    /// <summary>
    /// The same as the next-map handler but stepping backwards. Going below a valid slot falls back
    /// to slot 75.
    /// </summary>
    private void OnClickBtnPrevMap(Button i_Button)
    {
        if (m_CurrentMode != ECurrentMode.Default || m_bFinishMapLoad == false)
        {
            return;
        }

        CObjectExtension.CheckValidAction<CUserMapInfo>(m_MapInfo, (mapInfo) => { mapInfo.SaveMapData(m_CurrentSaveSlot); });

        m_CurrentSaveSlot -= 1;
        if (CMonoSingleton<CSaveDataManager>.Instance.IsValidMapSaveSlot(m_CurrentSaveSlot) == false)
        {
            m_CurrentSaveSlot = 75;
        }

        CObjectExtension.CheckValidAction<CUIMapEditorHud>(m_Hud, (hud) => { hud.HideObjectCreateFolder(); UpdateMapSelectBtnUI(); });

        StartCoroutine(ChangeMapCoroutine(m_CurrentSaveSlot));
    }

    /// <summary>
    /// The map-select button reflects whether the slot being edited is the one chosen for play.
    /// </summary>
    private void UpdateMapSelectBtnUI()
    {
        CObjectExtension.CheckValidAction<CUIMapEditorHud>(m_Hud, (hud) =>
        {
            hud.UpadateMapSelectBtn(CMonoSingleton<CSaveDataManager>.Instance.UserData.PlayUserMapId == m_CurrentSaveSlot);
        });
    }

    private void OnClickBtnMapSetON(Button i_Button)
    {
    }

    /// <summary>
    /// Marks the slot being edited as the play map, then refreshes the button state.
    /// </summary>
    private void OnClickBtnMapSetOFF(Button i_Button)
    {
        CMonoSingleton<CSaveDataManager>.Instance.UserData.PlayUserMapId = m_CurrentSaveSlot;
        UpdateMapSelectBtnUI();
    }

    //----- ベースマップ確認 ------------------
    private void OnClickBtnMapConfirm_Yes(Button i_Button)
    {
        // Saves the slot and enters base-map mode, starting from the slot's own base map. If the
        // slot has none, the first definition's id is used; if there are no definitions either,
        // the mode is left again.
        if (CObjectExtension.CheckNull<CUIMapEditorHud>(m_Hud) == true)
        {
            return;
        }

        IUserMapData mapData = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetMapData(m_CurrentSaveSlot);
        if (CObjectExtension.CheckNull<IUserMapData>(mapData) == true)
        {
            return;
        }

        CObjectExtension.CheckValidAction<CUserMapInfo>(m_MapInfo, (mapInfo) => { mapInfo.SaveMapData(m_CurrentSaveSlot); });

        m_Hud.EnterBasemapMode();

        m_CurrentBasemapID = mapData.BaseMapId;
        if (m_CurrentBasemapID == 0)
        {
            // 先頭のベースマップを使う
            CMonoSingleton<CResourceManager>.Instance.DB.ForEachBaseMapDef((def) =>
            {
                // The callback returns false on the first definition, the same way
                // ChangeMapCoroutine's callback does when it finds its match.
                m_CurrentBasemapID = def.Id;
                return false;
            });

            if (m_CurrentBasemapID == 0)
            {
                m_Hud.LeaveBasemapMode();
                return;
            }
        }

        // Only a preview: ChangeBasemapCoroutine builds the base map without touch triggers and
        // without changing the save data.
        StartCoroutine(ChangeBasemapCoroutine(m_CurrentBasemapID));
    }

    private void OnClickBtnMapConfirm_No(Button i_Button)
    {
        // Closes the confirm dialog without any save or mode change.
        CObjectExtension.CheckValidAction<CUIMapEditorHud>(m_Hud, (hud) => { hud.ShowBasemapConfirm(false); });
    }






    //-----------------------------------------
    // ○タップ検出系
    //-----------------------------------------
    private void SetIndicatorVisible(bool i_bVisible)
    {
        // Toggles the active state of the whole indicator GameObject, not just its renderer.
        m_Indicator.gameObject.SetActive(i_bVisible);
    }

    // ◎モード管理
    private void ChangeMode(ECurrentMode i_Mode)
    {
        // LeaveMode always runs before EnterMode, even when the mode does not change, so
        // re-entering Grab_Touch rebuilds the arrows and re-disables the folder buttons.
        LeaveMode(m_CurrentMode);

        EnterMode(i_Mode);
    }

    /// <summary>
    /// Only Grab_Touch and Default have entry actions. m_CurrentMode changes after the switch, so
    /// code inside still sees the previous mode.
    /// </summary>
    private void EnterMode(ECurrentMode i_Mode)
    {
        switch (i_Mode)
        {
            case ECurrentMode.Grab_Touch:
                        {
                            CUIMapEditorHud.Current.ShowObjectControl(true);

                            // The arrows are placed around the held object before the root is
                            // shown, so they do not flash at the old spot.
                            ShowObjMoveArrow(m_GrabingObject.FieldObject);

                            m_Hud.InteractableFolderBtn(false);
                            break;
                        }
            case ECurrentMode.Default:
                        {
                            m_ShouldDrawIndicator = false;
                            SetIndicatorVisible(false);
                            break;
                        }
        }

        m_CurrentMode = i_Mode;
    }

    /// <summary>
    /// Undoes Grab_Touch's entry: hides the object controls and arrows and re-enables the folder
    /// buttons.
    /// </summary>
    private void LeaveMode(ECurrentMode i_Mode)
    {
        switch (i_Mode)
        {
            case ECurrentMode.Grab_Touch:
                        {
                            CUIMapEditorHud.Current.ShowObjectControl(false);

                            HideObjMoveArrowPos();

                            m_Hud.InteractableFolderBtn(true);
                            break;
                        }
        }
    }

    // ◎インジケーター
    private void ChangeIndicatorState(EIndicatorState i_State)
    {
        // Swaps the footprint's shared material between the Green and Red entries.
        switch (i_State)
        {
            case EIndicatorState.Placeable:
                        // ●配置できる
                        CObjectExtension.CheckValidAction<MeshRenderer>(m_Indicator, (r) => { r.sharedMaterial = m_Materials[(int)EMaterialType.Green]; });
                        break;
            case EIndicatorState.NonPlaceable:
                        // ●配置できない
                        CObjectExtension.CheckValidAction<MeshRenderer>(m_Indicator, (r) => { r.sharedMaterial = m_Materials[(int)EMaterialType.Red]; });
                        break;
        }

    }

    //---------------------------------------------------
    // ○位置合わせ
    private Vector3 GetAdjustedCenterPosition(CFieldObject i_FieldObj)
    {
        // Returns the object's centre, plus half a cell on each axis where the object's own grid
        // has an even cell count. For a 2x3 object with cell size 1 this adds 0.5 to x and nothing
        // to z. It returns zero when there is no map info.
        Vector3 centerPos = Vector3.zero;

        if (m_MapInfo == null)
        {
            return centerPos;
        }

        centerPos = i_FieldObj.GetCenterPosition(false);

        CFieldGrid fieldGrid = m_MapInfo.FieldGrid;
        if (i_FieldObj.FieldGrid.GridXCount % 2 == 0)
        {
            centerPos.x += (fieldGrid == null ? 1.0f : fieldGrid.GridSize.x) * 0.5f;
        }
        if (i_FieldObj.FieldGrid.GridZCount % 2 == 0)
        {
            centerPos.z += (fieldGrid == null ? 1.0f : fieldGrid.GridSize.z) * 0.5f;
        }

        return centerPos;
    }

    // ◎インジケーターの位置更新
    private void UpdatetIndicator()
    {
        // Shows the footprint only while a valid object is held in a grab mode and
        // m_ShouldDrawIndicator is set. It places the footprint under the object's centre, sizes
        // it to the non-placeable area, and colours it by whether the map accepts the object at
        // its current cell.
        if (m_GrabingObject.FieldObject == null || m_MapInfo == null)
        {
            return;
        }

        CFieldGrid grid = m_GrabingObject.FieldObject.FieldGrid;
        CFieldGrid mapGrid = m_MapInfo.FieldGrid;

        if (m_ShouldDrawIndicator == false ||
            IsGrabMode == false ||
            m_GrabingObject.HasValidFieldObject() == false ||
            grid == null ||
            mapGrid == null)
        {
            SetIndicatorVisible(false);
            return;
        }

        SetIndicatorVisible(true);

        Vector3 pos = m_GrabingObject.FieldObject.GetCenterPosition(false);
        // The footprint stays at world y 0.1 however high the held object floats.
        pos.y = 0.1f;//offset

        m_Indicator.transform.position = pos;

        SIVectorXZ gridXZ;

        SIVectorXZ size = m_GrabingObject.FieldObject.GetNonPlaceableAreaSize();
        // Example: a non-placeable area of 2x3 gives local scale (2, 3, 1).
        m_Indicator.transform.localScale = new Vector3(((Int32)size.x), ((Int32)size.z), 1.0f);

        // Green requires both a valid cell and CanPlaceFieldObject at that cell. Anything else is
        // red.
        if (mapGrid.PositionToGridLocation(m_GrabingObject.FieldObject.transform.position, CFieldGrid.ECoordSpace.World, out gridXZ) == true &&
            m_MapInfo.CanPlaceFieldObject(m_GrabingObject.FieldObject, gridXZ) == true)
        {
            // 配置できる状態
            ChangeIndicatorState(EIndicatorState.Placeable);
        }
        else
        {
            // 配置できない状態
            ChangeIndicatorState(EIndicatorState.NonPlaceable);
        }
    }

    //---------------------------------------------------
    // ○インジケーター
    private Vector3 ScreenToFixedWorldPos(Vector2 i_ScreenPos)
    {
        // Used when a drag is not over the grid. Example: depth 15 and distance ratio 0.5 gives a
        // point 7.5 units in front of the camera. It returns zero when there is no main camera.
        if (Camera.main == null)
        {
            return Vector3.zero;
        }

        return Camera.main.ScreenToWorldPoint(new Vector3(i_ScreenPos.x, i_ScreenPos.y, m_FixedZPos2Dto3D *CamDistanceRatio));
    }

    /// <summary>
    /// Raycasts from a screen point and returns the grid cell hit, plus the cell's world centre in
    /// o_GridCenterPos. It fails over UI unless i_bAllowUI is set, when nothing is hit, or when the
    /// hit is off the grid.
    /// </summary>
    private bool ScreenToGridPos(Vector2 i_ScreenPos, out SIVectorXZ o_GridXZ, out Vector3 o_GridCenterPos, bool i_bAllowUI = false, bool i_bAllowFieldObj = true)
    {
        o_GridXZ = SIVectorXZ.Invalid;
        o_GridCenterPos = Vector3.zero;

        if (m_MapInfo == null)
        {
            return false;
        }

        if (i_bAllowUI == false && CUIManager.CheckOverUIObjectByZeroDistance(i_ScreenPos) == true)
        {
            return false;
        }

        Ray ray = RectTransformUtility.ScreenPointToRay(Camera.main, i_ScreenPos);
        RaycastHit hit;
        // -1 sets every layer bit.
        int layerMask = (-1);

        if (i_bAllowFieldObj == false)
        {
            // XOR clears the field-object layer bits from the all-ones mask, so the ray passes
            // through objects to the floor or wall behind them.
            layerMask ^= GameDef.LayerMask_FieldObject;
        }

        if (Physics.Raycast(ray, out hit, float.PositiveInfinity, layerMask) == false)
        {
            return false;
        }

        

        if (hit.collider.gameObject.GetComponentInParent<CFieldObject>() != null)
        {
            o_GridCenterPos = hit.collider.gameObject.transform.position;
        }
        else
        {
            // 壁、床
            o_GridCenterPos = hit.point;
        }
        

        CFieldGrid grid = m_MapInfo.FieldGrid;
        if (grid == null)
        {
            return false;
        }

        // The cell comes from the ray's hit point, even when the hit belongs to a field object.
        if (grid.PositionToGridLocation(hit.point, CFieldGrid.ECoordSpace.World, out o_GridXZ) == false)
        {
            return false;
        }

        grid.GetGridLocationCenter(o_GridXZ, CFieldGrid.ECoordSpace.World, out o_GridCenterPos);

        return true;
    }

    //----------------------------------------
    // ○ピンチ操作系
    //----------------------------------------
    private void BeginPinch(CInputInterpreter.CParam i_Param, bool i_bUseAllInfos = false)
    {
        // Records the vector and distance between the first two touches as the pinch baseline.
        // i_bUseAllInfos reads AllTouchInfos instead of TouchInfos, and either list needs at least
        // two entries.
        if (i_bUseAllInfos == false && i_Param.TouchInfos.Length < 2)
        {
            return;
        }

        if (i_bUseAllInfos == true && i_Param.AllTouchInfos.Length < 2)
        {
            return;
        }

        if (i_bUseAllInfos == true)
        {
            m_LastPinchVector = i_Param.AllTouchInfos[1].Pos - i_Param.AllTouchInfos[0].Pos;
            m_LastPinchDistance = m_LastPinchVector.magnitude;
        }
        else
        {
            m_LastPinchVector = i_Param.TouchInfos[1].Pos - i_Param.TouchInfos[0].Pos;
            m_LastPinchDistance = m_LastPinchVector.magnitude;
        }
    }

    /// <summary>
    /// Returns true at or beyond either distance limit. Scrolling inside a pinch, and one-finger
    /// grab scrolling with several touches down, only run strictly between the limits.
    /// </summary>
    private bool IsCameraDistanceOnLimit()
    {
        if (m_CameraMode_MapEditor.Distance > m_CameraParam.minDistance &&
            m_CameraMode_MapEditor.Distance < m_CameraParam.maxDistance)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Turns the change since the last frame into a zoom delta and a rotation delta, each stepped.
    /// It then stores the new baseline and, when the camera is not at a distance limit, scrolls by
    /// whichever of the two touches is moving.
    /// </summary>
    private void UpdatePinch(CInputInterpreter.CParam i_Param)
    {
        if (i_Param.TouchInfos.Length < 2)
        {
            return;
        }

        // 現在の距離
        Vector2 diffVector = i_Param.TouchInfos[1].Pos - i_Param.TouchInfos[0].Pos;
        float dist = diffVector.magnitude;

        //-------------
        // カメラズーム
        float zoomDelta = (dist - m_LastPinchDistance) * m_CamZoomFactor * -1.0f;
        // Example: distance 200 to 220 with factor 0.1 gives 20 × 0.1 × -1 = -2, which stays -2
        // with step 0.5. Spreading the fingers brings the camera closer.
        AddCameraDistanceDelta(GetSteppedFloat(zoomDelta, m_CamZoomStep));

        //-------------
        // カメラRot
        float rotDelta = m_LastPinchVector.GetSignedAngle(diffVector) * m_CamRotFactor;
        // Example: a 0.7 degree turn with step 0.5 gives (int)1.4 = 1, so 0.5. The delta is
        // assigned, not added, on each update.
        m_CameraMode_MapEditor.PinchRotateDelta = GetSteppedFloat(rotDelta, m_CamRotStep);

        //----------------
        // 距離更新
        m_LastPinchVector = diffVector;
        // The baseline is updated every frame, so each delta covers a single frame's change.
        m_LastPinchDistance = dist;

        //-------------
        // マップスクロール
        if (IsCameraDistanceOnLimit() == false)
        {
            Vector2 posDelta = Vector2.zero;
            // Touch 0 takes precedence. If neither touch moved, the scroll delta is zero.
            if (i_Param.TouchInfos[0].IsMoving == true)
            {
                posDelta = i_Param.TouchInfos[0].PosDelta;
            }
            else if (i_Param.TouchInfos[1].IsMoving == true)
            {
                posDelta = i_Param.TouchInfos[1].PosDelta;
            }

            UpdateMapScroll(posDelta);
        }
    }

    /// <summary>
    /// Adds to the camera's pinch distance delta. During a Touch grab it then re-lifts the held
    /// object, because the grab height depends on the camera distance ratio.
    /// </summary>
    private void AddCameraDistanceDelta(float i_Delta)
    {
        if (m_CameraMode_MapEditor != null)
        {
            m_CameraMode_MapEditor.PinchDistanceDelta += i_Delta;
        }

        if ( m_CurrentMode == ECurrentMode.Grab_Touch &&
             m_GrabingObject.HasValidFieldObject() == true )
        {
            SetObjPosYToGrab( m_GrabingObject.FieldObject );
        }
    }

    /// <summary>
    /// Resetting to zero marks the pinch as not started, so the next two-finger hold in a grab mode
    /// calls BeginPinch again.
    /// </summary>
    private void EndPinch()
    {
        m_LastPinchVector = Vector2.zero;
        m_LastPinchDistance = 0.0f;
    }

    //----------------------------------------
    // ○カメラPitch制御
    //----------------------------------------
    private void BeginCamPitch(CInputInterpreter.CParam i_Param)
    {
        // Stores the average Y of the first three touches as the pitch baseline.
        if (i_Param.TouchInfos.Length < 3)
        {
            return;
        }

        //-------------
        // 平均位置を記録
        m_Last3FingerAveragePosY = 0;
        for (int idx = 0; idx < 3; ++idx)
        {
            m_Last3FingerAveragePosY += i_Param.TouchInfos[idx].Pos.y;
        }
        m_Last3FingerAveragePosY /= 3.0f;
    }

    /// <summary>
    /// Example: the three fingers average y 300 last frame and 330 now, so posDelta is -30. With
    /// factor 0.2 that is -6, which stays -6 with step 0.5. Pushing upward lowers the pitch value.
    /// </summary>
    private void UpdateCamPitch(CInputInterpreter.CParam i_Param)
    {
        if (i_Param.TouchInfos.Length < 3)
        {
            return;
        }

        float averagePosY = 0.0f;
        for (int idx = 0; idx < 3; ++idx)
        {
            averagePosY += i_Param.TouchInfos[idx].Pos.y;
        }
        averagePosY /= 3.0f;

        float posDelta = m_Last3FingerAveragePosY - averagePosY;
        float pitchDelta = posDelta * m_CamPitchFactor;

        m_CameraMode_MapEditor.PitchDelta = GetSteppedFloat(pitchDelta, m_CamPitchStep);

        m_Last3FingerAveragePosY = averagePosY;
    }

    private void EndCamPitch()
    {
        // Zero marks pitch as not started. Note that a baseline exactly at screen y 0 would also
        // read as not started.
        m_Last3FingerAveragePosY = 0.0f;
    }

    //----------------------------------------
    // ○操作イベント系
    //----------------------------------------
    //-------------
    // オブジェクト新規配置
    private void OnReleaseObjectBtn(Vector2 i_Position, IFieldObjectDef i_UserFieldObjData)
    {
        // Ignored while an object is held. The release point is replaced by the screen centre, so
        // a new object always spawns under the middle of the screen.
        if (IsGrabMode == true)
        {
            return;
        }

        // Integer division: a width of 1921 gives x 960.
        i_Position = new Vector2( Screen.width / 2, Screen.height / 2 );
        CreateFieldObjectFromUI(i_Position, i_UserFieldObjData);

        CObjectExtension.CheckValidAction<CUIMapEditorHud>(m_Hud, (hud) => { hud.HideObjectCreateFolder(); });
    }

    //-------------
    // 長押し
    private void OnLongPressFieldObject(CUIEventTrigger i_Trigger, PointerEventData i_Data)
    {
        // Shows the info panel for the object at the long-pressed cell. It is skipped during a
        // grab or while the panel is already shown. The switch to ShowObjInfo goes through the
        // public OnShowObjectInfoUI, not through this handler.
        if (CObjectExtension.CheckNull<CUserMapInfo>(m_MapInfo) == true || 
            CObjectExtension.CheckNull<CUIMapEditorHud>(m_Hud) == true)
        {
            return;
        }

        if (IsGrabMode == true ||
            m_CurrentMode == ECurrentMode.ShowObjInfo)
        {
            return;
        }

        SIVectorXZ gridXZ;
        Vector3 tmp;
        if (ScreenToGridPos(i_Data.position, out gridXZ, out tmp, false, true) == false)
        {
            return;
        }

        CUserMapInfo.SFieldObjectInfo info;
        if (m_MapInfo.GetFieldObjectInfo(gridXZ, out info) == false)
        {
            return;
        }

        if (CObjectExtension.IsNull<IFieldObjectDef>(info.FieldObject.FieldObjectDef) == true)
        {
            return;
        }

        Vector2 screenSize = new Vector2(Screen.width, Screen.height);
        // Example: on a 1080 px tall screen the panel is placed 280.8 px above the object's
        // projected centre.
        Vector3 offset = new Vector3( screenSize.x * OBJINFO_2DOFFSET_SCREENPCT_OBJ.x, screenSize.y * OBJINFO_2DOFFSET_SCREENPCT_OBJ.y, 0);

        m_Hud.SetObjectDataUI(info.FieldObject.FieldObjectDef);
        m_Hud.ShowObjectInfoUI(Camera.main.WorldToScreenPoint(info.FieldObject.GetCenterPosition(true)) + offset);
    }

    private void OnReleaseFieldObject(CUIEventTrigger i_Trigger, PointerEventData i_Data)
    {
        // ●真上に置いていると、ドラッグ中フラグがビンゴになるのでここでクリアする
        m_bGrabObjectDragging = false;

        // A tap on an object picks it up only from Default or MapScroll. In other modes the
        // release just clears the drag flag.
        if (m_CurrentMode == ECurrentMode.Default ||
            m_CurrentMode == ECurrentMode.MapScroll)
        {
            // ●グラブ状態へ
            BeginTapObject(i_Data.position);
        }
    }

    private void OnPressFieldObject(CUIEventTrigger i_Trigger, PointerEventData i_Data)
    {
        // グラブ状態以外は無視
        if (IsGrabMode == false)
        {
            // Sets the drag flag only when the pressed object is the held one, compared by
            // reference, so pressing some other object during a grab does nothing.
            return;
        }

        CFieldObjCBData data = i_Trigger.m_CallbackData as CFieldObjCBData;
        if (CObjectExtension.CheckNull<CFieldObjCBData>(data) == true)
        {
            return;
        }

        // グラブ中のフィールドオブジェクトがタップされたら、ドラッグ中フラグONにする
        if (ReferenceEquals(m_GrabingObject.FieldObject, data.FieldObj) == true)
        {
            m_bGrabObjectDragging = true;
        }
    }

    /// <summary>
    /// Points the camera at the held object's x and z at its cell's base height. It does nothing if
    /// the object is off the grid.
    /// </summary>
    private void MoveCameraToGrabObject()
    {
        if (m_GrabingObject.HasValidFieldObject() == false ||
            CObjectExtension.CheckNull<CUserMapInfo>(m_MapInfo) == true ||
            CObjectExtension.CheckNull<CFieldGrid>(m_MapInfo.FieldGrid) == true ||
            CObjectExtension.CheckNull<CCameraMode_MapEditor>(m_CameraMode_MapEditor) == true)
        {
            return;
        }

        Vector3 pos = m_GrabingObject.FieldObject.transform.position;

        SIVectorXZ gridXZ;

        if (m_MapInfo.FieldGrid.PositionToGridLocation(pos, CFieldGrid.ECoordSpace.World, out gridXZ) == false)
        {
            return;
        }

        pos.y = m_MapInfo.FieldGrid.GetGridBaseHeight(gridXZ);
        m_CameraMode_MapEditor.TargetLookAtPos = pos;
    }

    //-------------
    // TAP
    private bool BeginTapObject(Vector2 i_ScreenPos)
    {
        // Finds the object at the tapped cell, saves its team and rotation, removes it from the
        // grid ledger and switches into a Touch grab. It returns false, and changes no mode, when
        // nothing is under the tap.
        if (m_MapInfo == null)
        {
            return false;
        }

        SIVectorXZ gridXZ;
        Vector3 tmp;
        if (ScreenToGridPos(i_ScreenPos, out gridXZ, out tmp, false, true) == false)
        {
            return false;
        }

        // GetFieldObjectInfo writes straight into m_GrabingObject.
        if (m_MapInfo.GetFieldObjectInfo(gridXZ, out m_GrabingObject) == false)
        {
            return false;
        }

        // ●把握開始前の情報を保存しておく
        m_Bak_BeforeGrabTeamId = m_GrabingObject.FieldObject.TeamId;
        m_Bak_BeforeGrabRotation = m_GrabingObject.FieldObject.Rotation;

        RemoveFromGrid(m_GrabingObject.FieldObject);

        TapGrabObject();

        return true;
    }

    /// <summary>
    /// タップして選択した後の処理
    /// </summary>
    private void TapGrabObject()
    {
        // Lifts the held object to grab height, centres the camera on it, highlights it and enters
        // Grab_Touch. It then shows the footprint and clears the arrow offset, because the new
        // grab starts at the look-at cell.
        if (m_GrabingObject.HasValidFieldObject() == false)
        {
            return;
        }

        SetObjPosYToGrab(m_GrabingObject.FieldObject);

        MoveCameraToGrabObject();

        m_GrabingObject.FieldObject.ChangeColorMode(CFieldObject.EColorMode.AimTarget);

        // The mode changes after lifting, so EnterMode places the arrows around the object's
        // lifted position.
        ChangeMode(ECurrentMode.Grab_Touch);

        m_ShouldDrawIndicator = true;
        UpdatetIndicator();

        m_GrabObjectOffset = SIVectorXZ.Zero;
    }

    /// <summary>
    /// Like BeginTapObject, but hands over to BeginGrabObject with the screen position instead of
    /// the Touch-grab setup.
    /// </summary>
    private bool TryBeginGrabObject(Vector2 i_ScreenPos)
    {
        if (m_MapInfo == null)
        {
            return false;
        }

        SIVectorXZ gridXZ;
        Vector3 tmp;
        if (ScreenToGridPos(i_ScreenPos, out gridXZ, out tmp, false, true) == false)
        {
            return false;
        }

        if (m_MapInfo.GetFieldObjectInfo(gridXZ, out m_GrabingObject) == false)
        {
            return false;
        }

        // ●把握開始前の情報を保存しておく
        m_Bak_BeforeGrabTeamId = m_GrabingObject.FieldObject.TeamId;
        m_Bak_BeforeGrabRotation = m_GrabingObject.FieldObject.Rotation;


        BeginGrabObject(m_GrabingObject.FieldObject, i_ScreenPos);

        return true;
    }

    /// <summary>
    /// 把握中の高さに持ち上げる
    /// </summary>
    private void SetObjPosYToGrab(CFieldObject i_FieldObj)
    {
        // Y becomes GrabObjectHeight for the current zoom; x and z are unchanged.
        Vector3 pos = i_FieldObj.transform.position;

        pos.y = GrabObjectHeight;

        i_FieldObj.transform.position = pos;

        // Area tiles are pushed back down so they stay on the ground under the floating object.
        if (IsShowAreaIndicatorFieldObject(i_FieldObj) == true)
        {
            SetAreaIndicatorYPosToGround(i_FieldObj);
        }
    }

    /// <summary>
    /// Drops the object to the grid's base height at its own x and z. It does nothing when the map
    /// or grid is missing.
    /// </summary>
    private void SetObjPosYToGrid(CFieldObject i_FieldObj)
    {
        if (CObjectExtension.CheckNull<CUserMapInfo>(m_MapInfo) == true ||
            CObjectExtension.CheckNull<CFieldGrid>(m_MapInfo.FieldGrid) == true)
        {
            return;
        }

        // 高さ合わせ
        Vector3 pos = i_FieldObj.transform.position;

        pos.y = m_MapInfo.FieldGrid.GetGridBaseHeight( pos );

        i_FieldObj.transform.position = pos;
    }

    /// <summary>
    /// Writes the team both into the saved record, through the ref parameter, and onto the live
    /// object with local-only sync.
    /// </summary>
    private void SetObjTeamId( ref CUserMapInfo.SFieldObjectInfo i_FieldObjInfo, Int32 i_TeamId )
    {
        i_FieldObjInfo.SaveData.TeamId = i_TeamId;
        i_FieldObjInfo.FieldObject.SetTeamId( ENetTargets.Local, i_TeamId );
    }

    private void NextObjTeamId(ref CUserMapInfo.SFieldObjectInfo i_FieldObjInfo)
    {
        // Blue becomes red, and any other team becomes blue.
        int teamId = i_FieldObjInfo.FieldObject.TeamId == GameDef.BLUE_TEAM_ID ? GameDef.RED_TEAM_ID : GameDef.BLUE_TEAM_ID;
        SetObjTeamId( ref i_FieldObjInfo, teamId );
    }

    /// <summary>
    /// Switches between None and Clockwise180 and shifts the object's local position by its cell
    /// count minus one on each axis. Example: a 3x2 object with cell size 1 moves +2 on x and +1 on
    /// z going to 180, and back again on return. Other current rotations are turned without any
    /// shift.
    /// </summary>
    private void SetObjRotation( ref CUserMapInfo.SFieldObjectInfo i_FieldObjInfo, EFieldRotation i_Rotation )
    {
        if ( CObjectExtension.CheckNull<CUserMapInfo>( m_MapInfo ) == true ||
             CObjectExtension.CheckNull<CFieldGrid>( m_MapInfo.FieldGrid ) == true )
        {
            return;
        }

        CFieldObject obj = i_FieldObjInfo.FieldObject;

        Vector3 centerPos = obj.transform.localPosition;

        if ( obj.Rotation == EFieldRotation.None )
        {
            switch ( i_Rotation )
            {
                case EFieldRotation.None:
                    break;

                case EFieldRotation.Clockwise180:
                    centerPos.x += (obj.FieldGrid.GridXCount - 1) * m_MapInfo.FieldGrid.GridSize.x;
                    centerPos.z += (obj.FieldGrid.GridZCount - 1) * m_MapInfo.FieldGrid.GridSize.z;
                    break;
            }
        }
        else if ( obj.Rotation == EFieldRotation.Clockwise180 )
        {
            switch ( i_Rotation )
            {
                case EFieldRotation.None:
                    centerPos.x -= (obj.FieldGrid.GridXCount - 1) * m_MapInfo.FieldGrid.GridSize.x;
                    centerPos.z -= (obj.FieldGrid.GridZCount - 1) * m_MapInfo.FieldGrid.GridSize.z;
                    break;

                case EFieldRotation.Clockwise180:
                    break;
            }

        }

        obj.transform.localPosition = centerPos;
        obj.SetRotation( i_Rotation );

        // Stores the rotation in the saved record as well, so the record and the object agree.
        i_FieldObjInfo.SaveData.Rotate = i_Rotation;

        UpdateObjMoveUI(obj);
        UpdatetIndicator();


    }

    private void NextObjRotation(ref CUserMapInfo.SFieldObjectInfo i_FieldObjInfo)
    {
        // Any rotation other than None, including values from the Rotate button, becomes None.
        EFieldRotation rot = (i_FieldObjInfo.FieldObject.Rotation == EFieldRotation.None) ? EFieldRotation.Clockwise180 : EFieldRotation.None;
        SetObjRotation(ref i_FieldObjInfo, rot);
    }

    /// <summary>
    /// 把握中の座標をセットする
    /// </summary>
    private bool SetGrabPos_LongPress(CFieldObject i_FieldObj, Vector2 i_ScreenPos)
    {
        // Places a held object at a screen point. Over the grid it snaps to the cell centre at
        // grab height and returns true; otherwise it floats at a fixed depth and returns false.
        if (i_FieldObj == null)
        {
            return false;
        }

        bool gridSnaping = false;
        Vector3 pos;

        SIVectorXZ gridXZ;

        if (ScreenToGridPos(i_ScreenPos, out gridXZ, out pos, false, false) == false)
        {

            pos = ScreenToFixedWorldPos(i_ScreenPos);
        }
        else
        {
            pos.y = GrabObjectHeight;
            gridSnaping = true;
        }

        i_FieldObj.transform.position = pos;

        // Shifts the object so that its adjusted centre, not its pivot, lands on the target point.
        // An object whose adjusted centre sits 1 unit in +x of its pivot ends up 1 unit in -x of
        // the target.
        i_FieldObj.transform.position += (pos - GetAdjustedCenterPosition(i_FieldObj));

        // Snapped objects keep their area tiles on the ground. Floating ones carry the tiles just
        // beneath themselves.
        if (IsShowAreaIndicatorFieldObject(i_FieldObj))
        {
            if (gridSnaping)
            {
                SetAreaIndicatorYPosToGround(i_FieldObj);
            }
            else
            {
                SetAreaIndicatorPos(i_FieldObj, AREA_INDICATOR_OFFSET);
            }
        }

        return gridSnaping;
    }

    private bool IsCreateFromUI(CFieldObject i_FieldObj)
    {
        if (CObjectExtension.CheckNull<CFieldObject>(i_FieldObj) == true)
        {
            return false;
        }

        // An Invalid grid location marks an object made from the palette and never placed. A null
        // object returns false.
        return i_FieldObj.GridXZ.IsInvalid;
    }

    /// <summary>
    /// Lifts the object, grounds its tiles, highlights it, removes a placed object from the ledger
    /// and enters Grab_Touch. Palette objects skip the removal because they were never registered.
    /// </summary>
    private void BeginGrabObject(CFieldObject i_FieldObj, Vector2 i_ScreenPos)
    {
        m_ShouldDrawIndicator = true;

        // 常に基準の高さにする
        Vector3 pos = i_FieldObj.transform.position;
        pos.y = GrabObjectHeight;

        i_FieldObj.transform.position = pos;
        if (IsShowAreaIndicatorFieldObject(i_FieldObj))
        {
            SetAreaIndicatorYPosToGround(i_FieldObj);
        }

        i_FieldObj.ChangeColorMode(CFieldObject.EColorMode.AimTarget);

        if (IsCreateFromUI(i_FieldObj) == false)
        {
            RemoveFromGrid(i_FieldObj);
        }

        ChangeMode(ECurrentMode.Grab_Touch);
        UpdatetIndicator();
    }

    /// <summary>
    /// Erases the object from the grid ledger so its cells read free while it is held. Placing or
    /// restoring it registers it again.
    /// </summary>
    private void RemoveFromGrid(CFieldObject i_FieldObj)
    {
        if (CObjectExtension.CheckNull<CUserMapInfo>(m_MapInfo) == true)
        {
            return;
        }

        // フィールドオブジェクト情報を台帳(グリッド)から破棄
        m_MapInfo.EraseFieldObjectInfo(i_FieldObj);
    }

    private void UpdateGrabObject(Vector2 i_ScreenPos)
    {
        if (m_GrabingObject.HasValidFieldObject() == false)
        {
            return;
        }

        // Over a UI panel the object follows the finger at a fixed depth with the footprint off.
        // Elsewhere it snaps through the touch offset, and the footprint shows only when the snap
        // succeeded.
        if (IsOnFolderUI(i_ScreenPos))
        {
            m_ShouldDrawIndicator = false;

            // UI上ではタップしたポジションに移動
            m_GrabingObject.FieldObject.transform.position = ScreenToFixedWorldPos(i_ScreenPos);
        }
        else
        {
            // Called only from the Grab_LongPress hold branch.
            m_ShouldDrawIndicator = SetGrabPos_LongPress(m_GrabingObject.FieldObject, GetTouchOffsetPos(i_ScreenPos));
        }

        UpdatetIndicator();
    }

    private bool IsOnFolderUI(Vector2 i_DropPos)
    {
        List<RaycastResult> uiResults = CUIManager.GetUIObjectsByZeroDistance(i_DropPos);

        foreach (var raycastResult in uiResults)
        {
            // A drop counts as over the folder when any UI element under the point is named
            // "Panel".
            if (raycastResult.gameObject.name == "Panel")
            {
                return true;
            }
        }

        return false;
    }

    private void EndGrabObject(Vector2 i_DropPos)
    {
        // Scroll-view callbacks are turned back on before any early return.
        CObjectExtension.CheckValidAction<CUIMapEditorHud>(CUIMapEditorHud.Current,
             (hud) =>
             {
                 hud.CallScrollViewEvent = true;
             });

        // Ends a drag. A non-Headquarters object dropped on the palette is destroyed and refunded.
        // Otherwise the object is snapped, and a drop off the grid goes to
        // ProcessDropObjectToInvalidArea, while a valid drop keeps the object held in a Touch
        // grab.
        if (m_GrabingObject.HasValidFieldObject() == false ||
            m_MapInfo == null)
        {
            return;
        }

        // UI上タップの場合
        if (m_GrabingObject.FieldObject.ObjectType != EFieldObjectType.Headquarters)
        {
            if ( IsOnFolderUI(i_DropPos) )
            {
                FinalizeGrabObject(true);
                return;
            }
        }

        CUserMapInfo map = m_MapInfo;
        CFieldObject fieldObj = m_GrabingObject.FieldObject;
        CFieldGrid grid = map.FieldGrid;

        // Read before SetGrabPos_LongPress moves the object, so the grid check below uses the
        // position from before the snap.
        Vector3 pos = fieldObj.transform.position;

        SIVectorXZ gridXZ;

        if (SetGrabPos_LongPress(fieldObj, GetTouchOffsetPos(i_DropPos)) == false ||
            grid == null ||
            grid.PositionToGridLocation(pos, CFieldGrid.ECoordSpace.World, out gridXZ) == false)
        {
            // 無効な位置にオブジェクトがあった場合は、把握状態解除前に元の位置に戻す(または破棄する)
            ProcessDropObjectToInvalidArea();
            return;
        }

        TapGrabObject();
    }

    private void ProcessDropObjectToInvalidArea()
    {
        // A palette object is destroyed and refunded. A placed object is put back on its recorded
        // cell with its old team and rotation, then released.
        if (m_GrabingObject.HasValidFieldObject() == false ||
            m_MapInfo == null)
        {
            return;
        }

        CFieldObject fieldObj = m_GrabingObject.FieldObject;

        if (IsCreateFromUI(fieldObj) == true)
        {
            FinalizeGrabObject(true);
        }
        else
        {
            RestoreGrabObjectPos();

            FinalizeGrabObject(false);
        }
    }


    private void RestoreGrabObjectPos()
    {
        // Re-registers a placed object at its recorded GridXZ, using the team and rotation saved
        // when the grab began. Palette-created objects have no recorded cell and are skipped.
        if (m_GrabingObject.HasValidFieldObject() == false ||
            m_MapInfo == null)
        {
            return;
        }

        CFieldObject fieldObj = m_GrabingObject.FieldObject;

        if (fieldObj.GridXZ == SIVectorXZ.Invalid)
        {
            return;
        }

        CUserMapInfo map = m_MapInfo;
        SIVectorXZ gridXZ = fieldObj.GridXZ;

        Vector3 pos;


        int TeamId = m_Bak_BeforeGrabTeamId;
        EFieldRotation rotate = m_Bak_BeforeGrabRotation;


        // If the cell can no longer take the object, it is destroyed and refunded instead. The
        // caller's later FinalizeGrabObject then finds nothing held and only re-enables
        // scroll-view callbacks.
        if (map.SetFieldObjectInfo(fieldObj, gridXZ, TeamId, rotate, m_GrabingObject.SaveData.FieldObjectID, true) == false)
        {
            FinalizeGrabObject(true);
            return;
        }

        // The object goes to the cell centre at base height, and its tiles return to the small
        // offset above it.
        map.FieldGrid.GetGridLocationCenter(gridXZ, CFieldGrid.ECoordSpace.World, out pos);
        pos.y = map.FieldGrid.GetGridBaseHeight(gridXZ);

        fieldObj.transform.position = pos;
        if (IsShowAreaIndicatorFieldObject(fieldObj))
        {
            SetAreaIndicatorPos(fieldObj, AREA_INDICATOR_OFFSET);
        }


    }

    private void FinalizeGrabObject(bool i_bDestroy)
    {
        // Always re-enables scroll-view callbacks. Then, if something is held, it destroys it or
        // clears its highlight, forgets it, returns to Default and refreshes the palette counts.
        CObjectExtension.CheckValidAction<CUIMapEditorHud>(CUIMapEditorHud.Current,
            (hud) =>
            {
                hud.CallScrollViewEvent = true;
            });

        if (m_GrabingObject.HasValidFieldObject() == false)
        {
            return;
        }

        if (i_bDestroy == true)
        {
            DestroyObject(m_GrabingObject.FieldObject);
        }
        else
        {
            m_GrabingObject.FieldObject.ChangeColorMode(CFieldObject.EColorMode.Default);
        }

        // Clearing the held record before ChangeMode means Default's entry runs with nothing held.
        m_GrabingObject = CUserMapInfo.SFieldObjectInfo.Invalid;
        ChangeMode(ECurrentMode.Default);

        CObjectExtension.CheckValidAction<CUIMapEditorHud>(m_Hud, (hud) => { hud.UpdateObjectCreateUI(); });
    }

    private void DestroyObject(CFieldObject i_FieldObj)
    {
        CObjectExtension.CheckValidAction<CFieldObject>(i_FieldObj, (obj) =>
        {
            // Refunds the definition's placement cost through AddEnergy, which clamps at the
            // maximum, before destroying the object's GameObject.
            AddEnergy(CObjectExtension.CheckValidFunction<IFieldObjectDef, int>(obj.FieldObjectDef, def => def.PlacementCost));
            DestroyResource(obj.gameObject);
        });
    }


    private Vector2 GetTouchOffsetPos(Vector2 i_TouchPos)
    {
        // Example: touch (300, 400) with the default offset gives (300, 525).
        return i_TouchPos + m_TouchOffset;
    }

    //-------------
    // RELEASE
    private void OnReleaseScreen(CUIEventTrigger i_Trigger, PointerEventData i_Data)
    {
        // Any release anywhere closes an open info panel. The mode itself is left to
        // OnShowObjectInfoUI.
        if (m_CurrentMode == ECurrentMode.ShowObjInfo)
        {
            CObjectExtension.CheckValidAction<CUIMapEditorHud>(m_Hud, (hud) => { hud.HideObjectInfoUI(); });
        }
    }

    //----------------------------------------
    // ○操作計算系
    //----------------------------------------

    private Vector3 GetMapMoveDelta(Vector2 i_PosDelta)
    {
        // Screen x maps to world x and screen y to world z, with no vertical movement.
        return new Vector3(i_PosDelta.x * m_CamMoveFactor.x,
                                      0.0f,
                                      i_PosDelta.y * m_CamMoveFactor.y);
    }

    /// <summary>
    /// Turns the flat drag vector by the camera's yaw so the drag follows the view. At yaw 90 a
    /// rightward (1,0,0) becomes (0,0,-1).
    /// </summary>
    private Vector3 GetRotateMapMoveDelta(Vector2 i_PosDelta)
    {
        //-------------
        Vector3 posDelta = GetMapMoveDelta(i_PosDelta);

        float yawDeg = Camera.main.transform.rotation.eulerAngles.y;
        Quaternion rot = Quaternion.Euler(new Vector3(0.0f, yawDeg, 0.0f));
        return rot * posDelta;
    }

    private float GetSteppedFloat(float i_Val, float i_Step)
    {
        // Truncates toward zero to a whole multiple of the step. With step 0.5, 1.37 becomes 1.0
        // and -1.37 becomes -1.0, and any value smaller than the step becomes 0.
        return (Int32)(i_Val / i_Step) * i_Step;
    }

    /// <summary>
    /// Negates the yaw-rotated drag, steps each axis and hands the result to the camera as this
    /// frame's move delta. The camera therefore moves opposite to the finger and the map appears to
    /// follow it.
    /// </summary>
    private void UpdateMapScroll(Vector2 i_PosDelta)
    {
        // マップ操作
        Vector3 posDelta = GetRotateMapMoveDelta(i_PosDelta) * -1.0f;

        posDelta.x = GetSteppedFloat(posDelta.x, m_CamMoveStep);
        posDelta.y = GetSteppedFloat(posDelta.y, m_CamMoveStep);
        posDelta.z = GetSteppedFloat(posDelta.z, m_CamMoveStep);

        m_CameraMode_MapEditor.MoveDelta = posDelta;
    }

    /// <summary>
    /// One-finger scrolling while holding an object: it scrolls the camera, then moves the object
    /// to the look-at cell plus the arrow offset, and refreshes the arrows and footprint.
    /// </summary>
    private void UpdateMapScrollObjectCenterting(Vector2 i_PosDelata, SIVectorXZ i_Offset)
    {
        if (m_GrabingObject.HasValidFieldObject() == false ||
            CObjectExtension.CheckNull<CFieldGrid>(m_MapInfo.FieldGrid) == true ||
            CObjectExtension.CheckNull<CCameraMode_MapEditor>(m_CameraMode_MapEditor) == true ||
            IsGrabMode == false)
        {
            return;
        }

        UpdateMapScroll(i_PosDelata);
        UpdateObjectCenterting( i_PosDelata, i_Offset );
        UpdateObjMoveUI(m_GrabingObject.FieldObject);
        UpdatetIndicator();
    }

    /// <summary>
    /// Predicts the next look-at point from the unstepped drag and moves the held object only when
    /// that point crosses into another cell. Example: look-at cell (5,5) moving to (6,5) with
    /// offset (1,0) puts the object on the centre of (7,5) at its current height.
    /// </summary>
    private void UpdateObjectCenterting(Vector2 i_PosDelata, SIVectorXZ i_Offset)
    {
        if (m_GrabingObject.HasValidFieldObject() == false ||
            CObjectExtension.CheckNull<CUserMapInfo>(m_MapInfo) == true ||
            CObjectExtension.CheckNull<CFieldGrid>(m_MapInfo.FieldGrid) == true ||
            CObjectExtension.CheckNull<CCameraMode_MapEditor>(m_CameraMode_MapEditor) == true)
        {
            return;
        }

        // 記録
        CFieldObject obj = m_GrabingObject.FieldObject;


        Vector3 lastCenter = m_CameraMode_MapEditor.LookAtPos;
        // Subtracting matches UpdateMapScroll's negation, so the prediction moves the same way as
        // the camera.
        Vector3 nextCenter = lastCenter - GetRotateMapMoveDelta(i_PosDelata);

        SIVectorXZ lastGridXZ;
        if (m_MapInfo.FieldGrid.PositionToGridLocation(lastCenter, CFieldGrid.ECoordSpace.World, out lastGridXZ) == false)
        {
            return;
        }

        SIVectorXZ nextGridXZ;
        if (m_MapInfo.FieldGrid.PositionToGridLocation(nextCenter, CFieldGrid.ECoordSpace.World, out nextGridXZ) == false)
        {
            return;
        }

        if (nextGridXZ == lastGridXZ)
        {
            return;
        }

        Vector3 pos;
        if (m_MapInfo.FieldGrid.GetGridLocationCenter(nextGridXZ + i_Offset, CFieldGrid.ECoordSpace.World, out pos) == false)
        {
            return;
        }

        pos.y = obj.transform.position.y;

        m_GrabingObject.FieldObject.transform.position = pos;
    }

    //----------------------------------------
    // ○操作制御系
    //----------------------------------------
    // ◎基本
    public void ProcessPressTouch(CInputInterpreter.CParam i_Param)
    {

        // While the info panel is shown, a press only closes it and the gesture is not started.
        if( m_CurrentMode == ECurrentMode.ShowObjInfo)
        {
            CObjectExtension.CheckValidAction<CUIMapEditorHud>(m_Hud, (hud) => { hud.HideObjectInfoUI(); });
            return;
        }

        // UIの上だったらここ以下は反応しない
        for ( int i = 0 ; i < i_Param.TouchInfos.Length ; ++i )
        {
            // If any touch is over UI, the whole press is ignored, so gestures never start on top
            // of buttons.
            if ( CUIManager.CheckOverUIObjectByZeroDistance( i_Param.TouchInfos[i].Pos ) == true )
            {
                return;
            }
        }

        switch ( m_CurrentMode )
        {
            case ECurrentMode.Default:
                                {
                                    // From Default, three or more fingers start pitch, two start a
                                    // pinch, and one starts map scrolling.
                                    if (i_Param.TouchInfos.Length >= 3)
                                    {
                                        BeginCamPitch(i_Param);
                                        ChangeMode(ECurrentMode.CamPitch);
                                    }
                                    else if (i_Param.TouchInfos.Length >= 2)
                                    {
                                        BeginPinch(i_Param, false);
                                        ChangeMode(ECurrentMode.Pinch);
                                    }
                                    else
                                    {
                                        ChangeMode(ECurrentMode.MapScroll);
                                    }
                                    break;
                                }
            case ECurrentMode.MapScroll:
                                {
                                    // Later fingers can escalate MapScroll into pitch or pinch.
                                    // The pinch baseline uses AllTouchInfos because the first
                                    // finger is already down.
                                    if (i_Param.TouchCount >= 3)
                                    {
                                        BeginCamPitch(i_Param);
                                        ChangeMode(ECurrentMode.CamPitch);
                                    }
                                    else if (i_Param.TouchCount >= 2)
                                    {
                                        BeginPinch(i_Param, true);
                                        ChangeMode(ECurrentMode.Pinch);
                                    }
                                    break;
                                }
            case ECurrentMode.Pinch:
                                {
                                    if (i_Param.TouchCount >= 3)
                                    {
                                        BeginCamPitch(i_Param);
                                        ChangeMode(ECurrentMode.CamPitch);
                                    }
                                    break;
                                }
            // Presses start nothing during a Touch grab. The hold handler decides per frame from
            // which touches are moving.
            case ECurrentMode.Grab_Touch:
                                {
                                    break;
                                }
            case ECurrentMode.ShowObjInfo:
                break;
        }
    }

    public void ProcessHoldTouch(CInputInterpreter.CParam i_Param)
    {
        // Each hold frame is routed by mode. In the grab and pitch modes three moving fingers win
        // over two, and two over one, and a zero baseline means the gesture starts this frame.
        switch (m_CurrentMode)
        {
            case ECurrentMode.Default:
                            {
                                break;
                            }
            case ECurrentMode.MapScroll:
                            {
                                // 一本id=0を追跡して移動量を適用する
                                if (IsMovingAnyTouchInfo(i_Param.TouchInfos, 1))
                                {
                                    // Scrolling follows only touch 0's delta.
                                    UpdateMapScroll(i_Param.TouchInfos[0].PosDelta);
                                }
                                break;
                            }
            case ECurrentMode.Grab_LongPress:
                            {
                                if (IsMovingAnyTouchInfo(i_Param.TouchInfos, 3) == true)
                                {
                                    if (m_Last3FingerAveragePosY == 0.0f)
                                    {
                                        BeginCamPitch(i_Param);
                                    }
                                    else
                                    {
                                        UpdateCamPitch(i_Param);
                                    }
                                }
                                else if (IsMovingAnyTouchInfo(i_Param.TouchInfos, 2) == true)
                                {
                                    if (m_LastPinchDistance == 0.0f)
                                    {
                                        // マップスクロールから、ピンチ操作が途中から入った場合用の初期化
                                        BeginPinch(i_Param, true);
                                    }
                                    else
                                    {
                                        UpdatePinch(i_Param);
                                    }
                                }
                                else if (IsMovingAnyTouchInfo(i_Param.TouchInfos, 1) == true)
                                {
                                    UpdateGrabObject(i_Param.TouchInfos[0].Pos);
                                }
                                break;
                            }
            case ECurrentMode.Pinch:
                            {
                                if (IsMovingAnyTouchInfo( i_Param.TouchInfos, 2 ) == true )
                                {
                                    UpdatePinch( i_Param );
                                }
                                break;
                            }
            case ECurrentMode.Grab_Touch:
                            {
                                if (IsMovingAnyTouchInfo(i_Param.TouchInfos, 3) == true)
                                {
                                    if (m_Last3FingerAveragePosY == 0.0f)
                                    {
                                        BeginCamPitch(i_Param);
                                    }
                                    else
                                    {
                                        UpdateCamPitch(i_Param);
                                    }
                                }
                                else if (IsMovingAnyTouchInfo(i_Param.TouchInfos, 2) == true)
                                {
                                    if (m_LastPinchDistance == 0.0f)
                                    {
                                        // マップスクロールから、ピンチ操作が途中から入った場合用の初期化
                                        BeginPinch(i_Param, true);
                                    }
                                    else
                                    {
                                        UpdatePinch(i_Param);
                                    }
                                }
                                else if (IsMovingAnyTouchInfo(i_Param.TouchInfos, 1) == true)
                                {
                                    // One-finger scrolling in a Touch grab is blocked only when
                                    // several touches are down and the camera is at a distance
                                    // limit.
                                    if (i_Param.TouchInfos.Length < 2 || IsCameraDistanceOnLimit() == false)
                                    {
                                        // Dragging the held object flips the delta.
                                        // UpdateMapScroll negates it once more, so the camera
                                        // moves with the finger and the recentred object follows
                                        // the finger.
                                        UpdateMapScrollObjectCenterting(i_Param.TouchInfos[0].PosDelta * (m_bGrabObjectDragging == false ? 1 : -1), m_GrabObjectOffset);
                                    }
                                }
                                break;
                            }
            case ECurrentMode.CamPitch:
                            {
                                if (IsMovingAnyTouchInfo(i_Param.TouchInfos, 3) == true)
                                {
                                    if (m_Last3FingerAveragePosY == 0.0f)
                                    {
                                        BeginCamPitch(i_Param);
                                    }
                                    else
                                    {
                                        UpdateCamPitch(i_Param);
                                    }
                                }
                                break;
                            }
            case ECurrentMode.ShowObjInfo:
                                break;
        }
    }

    public void ProcessReleaseTouch(CInputInterpreter.CParam i_Param)
    {
        // Releases move toward simpler modes as fingers lift. Grab modes stay where they are and
        // only end their pinch or pitch.
        switch (m_CurrentMode)
        {
            case ECurrentMode.Default:
                            {
                                break;
                            }
            case ECurrentMode.MapScroll:
                            {
                                ChangeMode(ECurrentMode.Default);
                                break;
                            }
            case ECurrentMode.Grab_LongPress:
                            {
                                // The drag ends only when at most one touch remains.
                                if (i_Param.TouchCount <= 1)
                                {
                                    EndGrabObject(i_Param.TouchInfos[0].Pos);
                                }

                                if (m_LastPinchDistance > 0.0f && i_Param.ActiveTouchCount <= 1)
                                {
                                    // ●グラブ中もモード遷移をしない。
                                    EndPinch();
                                }

                                if (m_Last3FingerAveragePosY > 0.0f && i_Param.ActiveTouchCount <= 2)
                                {
                                    // ●グラブ中もモード遷移をしない。
                                    EndCamPitch();
                                }
                                break;
                            }
            case ECurrentMode.Pinch:
                            {
                                if (i_Param.ActiveTouchCount <= 1)
                                {
                                    EndPinch();
                                    if (i_Param.ActiveTouchCount >= 1)
                                    {
                                        ChangeMode(ECurrentMode.MapScroll);
                                    }
                                    else
                                    {
                                        ChangeMode(ECurrentMode.Default);
                                    }
                                }
                                break;
                            }
            case ECurrentMode.Grab_Touch:
                            {
                                // A Touch grab ends a pinch at one active touch and pitch at two.
                                // The drag flag clears only when every finger is up.
                                if (m_LastPinchDistance > 0.0f && i_Param.ActiveTouchCount <= 1)
                                {
                                    // ●グラブ中もモード遷移をしない。
                                    EndPinch();
                                }

                                if (m_Last3FingerAveragePosY > 0.0f && i_Param.ActiveTouchCount <= 2)
                                {
                                    // ●グラブ中もモード遷移をしない。
                                    EndCamPitch();
                                }

                                if (i_Param.ActiveTouchCount == 0)
                                {
                                    m_bGrabObjectDragging = false;
                                }
                                break;
                            }
            case ECurrentMode.CamPitch:
                            {
                                // Dropping from pitch: two fingers left switch to a pinch from the
                                // current pair, one finger to scrolling, none to Default.
                                if (i_Param.ActiveTouchCount <= 2)
                                {
                                    EndCamPitch();
                                    if (i_Param.ActiveTouchCount >= 2)
                                    {
                                        BeginPinch(i_Param, false);
                                        ChangeMode(ECurrentMode.Pinch);
                                    }
                                    else if (i_Param.ActiveTouchCount >= 1)
                                    {
                                        ChangeMode(ECurrentMode.MapScroll);
                                    }
                                    else
                                    {
                                        ChangeMode(ECurrentMode.Default);
                                    }
                                }
                                break;
                            }
            case ECurrentMode.ShowObjInfo:
                break;
        }
    }

    /// <summary>
    /// Public hook for the info panel to report itself shown or hidden. Hiding always returns to
    /// Default, whatever mode came before.
    /// </summary>
    public void OnShowObjectInfoUI( bool i_bShow)
    {
        if ( i_bShow == true )
        {
            ChangeMode( ECurrentMode.ShowObjInfo );
        }
        else
        {
            ChangeMode( ECurrentMode.Default );
        }
    }

    /// <summary>
    /// ベースマップを選択した時の処理
    /// </summary>
    /// <param name="i_BasemapID"></param>
    public void OnRelease_ScrollViewBasemapBtn( int i_BasemapID ) 
    { 
        // Previews the picked base map. It is ignored while a map is still loading and for id 0.
        if( m_bFinishMapLoad == false ) return;
        if( i_BasemapID == 0) return;

        m_CurrentBasemapID = i_BasemapID;
        StartCoroutine(ChangeBasemapCoroutine(m_CurrentBasemapID));
    }


    //-----------------------------------------------------------
    // ○マップ操作系
    //-----------------------------------------------------------
    private void ClearMapdata()
    {
        if (CObjectExtension.CheckNull<CUserMapInfo>(m_MapInfo) == true)
        {
            return;
        }
        // Every clear also refills energy, so the object placement costs start over for each load.
        m_MapInfo.ClearMapData();
        ResetEnergy();
    }

    //-----------------------------------------------------------
    // ○ステージ生成系
    //-----------------------------------------------------------
    private IEnumerator ChangeMapCoroutine(int i_SaveSlotNo)
    {
        // The controller's Start takes the map info; the offline room may be joined before it.
        while (m_MapInfo == null)
        {
            // Waits here if a load is requested before Start has taken the map info.
            yield return null;
        }

        // Treats the save slot as an index into the base map definitions: it counts definitions
        // until the count equals the slot. Slot 2 picks the third definition; a slot past the end
        // leaves the id at 0 and the load is aborted.
        int count = 0;
        int baseMapId = 0;
        string mapName = string.Empty;
        CMonoSingleton<CResourceManager>.Instance.DB.ForEachBaseMapDef((def) =>
        {
            if (i_SaveSlotNo == count)
            {
                baseMapId = def.Id;
                mapName = def.Name;
                return false;
            }
            count++;
            return true;
        });

        // An id of 0 means no definition sits at that index, so the current map is left untouched.
        if (baseMapId == 0)
        {
            Debug.LogError("Out of Length !!!!");
            yield break;
        }

        ClearMapdata();
        // Clearing the flag stops Update and the map-switch buttons until the build completes.
        m_bFinishMapLoad = false;

        string baseMapData = CUserMapInfo.ConvertBaseMapData2UserMapInfo(baseMapId);
        m_MapInfo.ReadMapData(CMonoSingleton<CResourceManager>.Instance.DB.GetBaseMapDef(baseMapId), baseMapData);

        CObjectExtension.CheckValidAction<CUIMapEditorHud>(m_Hud, (hud) => { hud.SetText(CUIMapEditorHud.ETextParts.MapID,                    mapName); });
        // Yields until the map info's build coroutine finishes.
        yield return StartCoroutine(m_MapInfo.CreateMapCoroutine(baseMapData));

        CheckHQExists();
        // Touch triggers are attached only after the objects exist.
        SetupTouchInterfaceToFieldObj();

        CObjectExtension.CheckValidAction<CUIMapEditorHud>(m_Hud, (hud) => { hud.UpdateObjectCreateUI(); });
        m_bFinishMapLoad = true;


    }

    // ベースマップ変更
    private IEnumerator ChangeBasemapCoroutine(int i_BasemapID)
    {
        // Builds a base map for preview only. No touch triggers are added, so its objects cannot
        // be tapped, and no save data changes.
        if (i_BasemapID == 0)
        {
            yield break;
        }

        ClearMapdata();
        m_bFinishMapLoad = false;

        string mapData = CUserMapInfo.ReadBasemap(i_BasemapID);

        yield return StartCoroutine(m_MapInfo.CreateMapCoroutine(mapData));

        CheckHQExists();

        m_bFinishMapLoad = true;
    }

    // ベースマップ適用
    private IEnumerator ApplyBasemapCoroutine()
    {
        // Replaces the slot's map with the chosen base map built as belongings. It makes the
        // objects tappable, then empties the slot's saved object list, resets its base-map id to 0
        // and writes the save data.
        if (m_CurrentBasemapID == 0)
        {
            m_Hud.LeaveBasemapMode();
            yield break;
        }

        ClearMapdata();
        m_bFinishMapLoad = false;

        string mapData = CUserMapInfo.ReadBasemapAsBelonging(m_CurrentBasemapID);

        yield return StartCoroutine(m_MapInfo.CreateMapCoroutine(mapData));

        CheckHQExists();

        SetupTouchInterfaceToFieldObj();

        // Edits a copy of the stored map data and writes it back with SetMapData before saving.
        var saveData = new CUserMapData(CMonoSingleton<CSaveDataManager>.Instance.UserData.GetMapData(m_CurrentSaveSlot));

        saveData.objectList.Clear();
        saveData.baseMapId = 0;

        CMonoSingleton<CSaveDataManager>.Instance.UserData.SetMapData(saveData);
        CMonoSingleton<CSaveDataManager>.Instance.SaveUserData();

        m_Hud.LeaveBasemapMode();

        m_bFinishMapLoad = true;
    }


    //---------------------
    //------オブジェクト移動矢印---
    //---------------------
    private void ShowObjMoveArrow(CFieldObject i_FieldObj)
    {
        // Positions the arrows before showing the root, so they appear around the object straight
        // away.
        UpdateObjMoveUI(i_FieldObj);

        m_GOObjMoveUIRoot.SetActive(true);
    }

    private void HideObjMoveArrowPos()
    {
        // Hiding the root hides every arrow and guide together.
        m_GOObjMoveUIRoot.SetActive(false);
    }

    private void UpdateObjMoveUI(CFieldObject i_FieldObj)
    {
        // Moves the shared root under the object's centre at grid base height. The arrows and
        // guides keep their own local offsets from it.
        if (CObjectExtension.CheckNull<CFieldObject>(i_FieldObj) == true ||
             CObjectExtension.CheckNull<CUserMapInfo>(m_MapInfo) == true ||
             CObjectExtension.CheckNull<GameObject>(m_GOObjMoveUIRoot) == true)
        {
            return;
        }

        UpdateObjMoveArrow(i_FieldObj);
        UpdateObjMoveGuide(i_FieldObj);

        Vector3 centerPos = i_FieldObj.GetCenterPosition(false);
        centerPos.y = m_MapInfo.FieldGrid.GetGridBaseHeight(centerPos);

        m_GOObjMoveUIRoot.transform.position = centerPos;
    }

    private void UpdateObjMoveArrow(CFieldObject i_FieldObj)
    {
        // Places each arrow one unit beyond the object's half-footprint. Example: a 2x3 area has
        // half-sizes (1, 1.5), so the +Z arrow sits at z 2.5 and the +X arrow at x 2, each scaled
        // (3, 2, 1).
        if (CObjectExtension.CheckNull<CFieldObject>(i_FieldObj) == true ||
           CObjectExtension.CheckNull<CUserMapInfo>(m_MapInfo) == true)
        {
            return;
        }

        SIVectorXZ gridXZ;
        if (m_MapInfo.FieldGrid.PositionToGridLocation(i_FieldObj.GetCenterPosition(false), CFieldGrid.ECoordSpace.World, out gridXZ) == false)
        {
            // If the object's centre is off the grid, the arrows keep their previous layout.
            return;
        }

        Vector3 offset = Vector3.zero;

        Vector3 size = Vector3.one;
        float interval = 2.0f;

        SIVectorXZ fieldObjSize = i_FieldObj.GetNonPlaceableAreaSize();
        Vector2 fieldObjSize2 = new Vector2(fieldObjSize.x * 0.5f, fieldObjSize.z * 0.5f);
        Vector2 fieldSize2 = Vector2.one;

        for (int edgeDir = 0; edgeDir < 4; ++edgeDir)
        {
            switch (edgeDir)
            {
                case (int)EGridAxisDir.PZ:
                    {
                        fieldSize2 = new Vector2(fieldObjSize2.x + interval * 0.5f, fieldObjSize2.y + interval * 0.5f);
                        offset = new Vector3(0.0f, 0.0f, fieldSize2.y);
                        break;
                    }
                case (int)EGridAxisDir.MZ:
                    {
                        fieldSize2 = new Vector2(fieldObjSize2.x + interval * 0.5f, fieldObjSize2.y + interval * 0.5f);
                        offset = new Vector3(0.0f, 0.0f, -fieldSize2.y);
                        break;
                    }
                case (int)EGridAxisDir.PX:
                    {
                        fieldSize2 = new Vector2(fieldObjSize2.x + interval * 0.5f, fieldObjSize2.y + interval * 0.5f);
                        offset = new Vector3(fieldSize2.x, 0.0f, 0.0f);
                        break;
                    }
                case (int)EGridAxisDir.MX:
                    {
                        fieldSize2 = new Vector2(fieldObjSize2.x + interval * 0.5f, fieldObjSize2.y + interval * 0.5f);
                        offset = new Vector3(-fieldSize2.x, 0.0f, 0.0f);
                        break;
                    }
            }
            size = new Vector3(interval + 1, interval, 1.0f);


            m_ObjMoveArrows[edgeDir].GO.transform.localPosition = OBJMOVE_OFFSET + offset;
            m_ObjMoveArrows[edgeDir].GO.transform.localScale = size;
            m_ObjMoveArrows[edgeDir].Mat.mainTextureScale = new Vector2(1.0f, 1.0f);
        }
    }

    private void UpdateObjMoveGuide(CFieldObject i_FieldObj)
    {
        // Stretches each guide from just past its arrow out to the field edge. Its length is the
        // cells left between the object edge and the field edge minus 2, clamped to at least 1.
        if (CObjectExtension.CheckNull<CFieldObject>(i_FieldObj) == true ||
           CObjectExtension.CheckNull<CUserMapInfo>(m_MapInfo) == true)
        {
            return;
        }

        SIVectorXZ gridXZ;
        if (m_MapInfo.FieldGrid.PositionToGridLocation(i_FieldObj.GetCenterPosition(false), CFieldGrid.ECoordSpace.World, out gridXZ) == false)
        {
            return;
        }

        Vector3 offset = Vector3.zero;

        Vector3 size = Vector3.one;
        float interval = 1.0f;
        float scalemin = 1.0f;
        Vector2 fieldSize = new Vector2(GameDef.USERMAP_GRID_SIZE.x, GameDef.USERMAP_GRID_SIZE.z);
        float interval2 = 2.0f;

        SIVectorXZ fieldObjSize = i_FieldObj.GetNonPlaceableAreaSize();
        Vector2 fieldObjSize2 = new Vector2(fieldObjSize.x * 0.5f, fieldObjSize.z * 0.5f);
        Vector2 fieldSize2 = Vector2.one;

        for (int edgeDir = 0; edgeDir < 4; ++edgeDir)
        {
            switch (edgeDir)
            {
                case (int)EGridAxisDir.PZ:
                    {
                        // Example, in a field 40 cells deep: an object at cell z 10 with
                        // half-depth 1 gives 40 - 11 - 2 = 27, placed at z 1 + 13.5 + 2 = 16.5.
                        interval = Mathf.Clamp(fieldSize.y - (gridXZ.z + fieldObjSize2.y) - interval2, scalemin, fieldSize.y);
                        fieldSize2 = new Vector2(fieldObjSize2.x + interval * 0.5f, fieldObjSize2.y + interval * 0.5f);
                        offset = new Vector3(0.0f, 0.0f, fieldSize2.y + interval2);
                        break;
                    }
                case (int)EGridAxisDir.MZ:
                    {
                        // Same example toward -Z: 10 - 1 - 2 = 7.
                        interval = Mathf.Clamp(gridXZ.z - fieldObjSize2.y - interval2, scalemin, fieldSize.y);
                        fieldSize2 = new Vector2(fieldObjSize2.x + interval * 0.5f, fieldObjSize2.y + interval * 0.5f);
                        offset = new Vector3(0.0f, 0.0f, -fieldSize2.y - interval2);
                        break;
                    }
                case (int)EGridAxisDir.PX:
                    {
                        interval = Mathf.Clamp(fieldSize.x - (gridXZ.x + fieldObjSize2.x) - interval2, scalemin, fieldSize.x);
                        fieldSize2 = new Vector2(fieldObjSize2.x + interval * 0.5f, fieldObjSize2.y + interval * 0.5f);
                        offset = new Vector3(fieldSize2.x + interval2, 0.0f, 0.0f);
                        break;
                    }
                case (int)EGridAxisDir.MX:
                    {
                        interval = Mathf.Clamp(gridXZ.x - fieldObjSize2.x - interval2, scalemin, fieldSize.x);
                        fieldSize2 = new Vector2(fieldObjSize2.x + interval * 0.5f, fieldObjSize2.y + interval * 0.5f);
                        offset = new Vector3(-fieldSize2.x - interval2, 0.0f, 0.0f);
                        break;
                    }
            }
            size = new Vector3(1.0f, interval, 1.0f);

            m_ObjMoveGuides[edgeDir].GO.transform.localPosition = OBJMOVE_OFFSET + offset;
            m_ObjMoveGuides[edgeDir].GO.transform.localScale = size;
            // The texture repeats along the guide's length instead of stretching.
            m_ObjMoveGuides[edgeDir].Mat.mainTextureScale = new Vector2(size.x, size.y);
        }
    }

    private void SetupDebugCommand()
    {
        Dictionary<string, CDebugManager.DebugCommandDelegate> dict = new Dictionary<string, CDebugManager.DebugCommandDelegate>();

        dict.Add("MEC", DebugCommand_ClearUserMapData);
        dict.Add("MED", DebugCommand_ClearAllMapData);
        dict.Add("MEE", DebugCommand_ToggleUseEnergy);
        dict.Add("MEBasemap", DebugCommand_ShowMapDataAsBasemap);
        dict.Add("MESave", DebugCommand_SaveMapDataAsBasemap);
        dict.Add("MEAll", DebugCommand_AddAllFieldObjToBelongings);
        dict.Add("MESlot", DebugCommand_ChangeSlot);
        dict.Add("MEReload", DebugCommand_Reload);
        dict.Add("CH", DebugCommand_InstantiateCharacter);
        dict.Add("CHD", DebugCommand_DestroyCharacter);
        dict.Add("sgkz", DebugCommand_sgkz);

        dict.Add("MERot", DebugCommand_ObjRotation);
        dict.Add("METeam", DebugCommand_ObjTeam);

        // Removing each name before adding it replaces any delegate left by an earlier editor
        // instance.
        foreach (KeyValuePair<string, CDebugManager.DebugCommandDelegate> kv in dict)
        {
            CMonoSingleton<CDebugManager>.Instance.RemoveDebugCommand(kv.Key);
            CMonoSingleton<CDebugManager>.Instance.AddDebugCommand(kv.Key, kv.Value);
        }
    }

    private void DebugCommand_ClearUserMapData(List<string> i_Args)
    {
        // Clears the slot's objects and refills energy, then re-runs the Headquarters check and
        // re-attaches touch triggers.
        CObjectExtension.CheckValidAction<CUserMapInfo>(m_MapInfo, (mapInfo) =>
        {
            ClearMapdata();

            CheckHQExists();
            SetupTouchInterfaceToFieldObj();
        });
    }

    private void DebugCommand_ClearAllMapData(List<string> i_Args)
    {
        // Also removes the fixed objects that the user clear keeps.
        CObjectExtension.CheckValidAction<CUserMapInfo>(m_MapInfo, (mapInfo) =>
        {
            ClearMapdata();
            mapInfo.ClearFixedFieldObjects();
        });
    }

    private void DebugCommand_ToggleUseEnergy(List<string> i_Args)
    {
        m_bDbgUseEnergy = !m_bDbgUseEnergy;
    }

    private void DebugCommand_AddAllFieldObjToBelongings(List<string> i_Args)
    {
        // "MEAll n" adds n copies, default 5, of every object definition to the user's belongings.
        // A missing or unparsable n keeps 5.
        int count = 5;
        if (i_Args.Count >= 2)
        {
            count = i_Args[1].ToInt(count);
        }

        List<IFieldObjectDef> fieldObjDefLists = new List<IFieldObjectDef>();
        // The definitions are collected first, then the save data is written.
        CMonoSingleton<CResourceManager>.Instance.DB.ForEachFieldObjectDef((def) =>
        {
            fieldObjDefLists.Add(def);
            return true;
        });
        foreach (IFieldObjectDef def in fieldObjDefLists)
        {
            for (int i = 0; i < count; i++)
            {
                CUserFieldObjectData d = new CUserFieldObjectData();
                d.fieldObjectId = def.Id;

                CMonoSingleton<CSaveDataManager>.Instance.UserData.SetFieldObjectData(d);
            }
        }

        // 最新情報を反映
        CObjectExtension.CheckValidAction<CUIMapEditorHud>(m_Hud, (hud) => { hud.UpdateObjectCreateUI(); });
    }

    private void DebugCommand_ShowMapDataAsBasemap(List<string> i_Args)
    {
        string msg = CUserMapInfo.ConvertUserMapData2UserMapInfo(m_CurrentSaveSlot, true);
        // Strips every "F/" from the exported text before logging it.
        msg = msg.Replace("F/", string.Empty);

        Debug.Log(msg);
    }

    private void DebugCommand_SaveMapDataAsBasemap(List<string> i_Args)
    {
        // Only logs an error message.
        Debug.LogError("ベースマップの保存は、エディタ上でのみ有効です");
    }

    private void DebugCommand_InstantiateCharacter(List<string> i_Args)
    {
        if (m_MapInfo == null)
        {
            return;
        }

        if (i_Args.Count <= 1)
        {
            return;
        }

        // Arguments: a character type id, an optional count (default 1), and an optional x z pair
        // (default 20, 20).
        int characterID = i_Args[1].ToInt(-1);
        int count = 1;

        if (i_Args.Count >= 3)
        {
            count = i_Args[2].ToInt(1);
        }

        SIVectorXZ pos = new SIVectorXZ(20, 20);
        if (i_Args.Count >= 5)
        {
            pos.x = i_Args[3].ToInt(pos.x);
            pos.z = i_Args[4].ToInt(pos.z);
        }


        ICharacterDef charaDef = null;
        CMonoSingleton<CResourceManager>.Instance.DB.ForEachCharacterDef((def) =>
        {
            if ((int)def.CharaType == characterID)
            {
                charaDef = def;
                return false;
            }
            return true;
        });

        if (charaDef != null)
        {
            Vector3 wpos;
            for (int i = 0; i < count; i++)
            {
                m_MapInfo.FieldGrid.GetGridLocationCenter(pos + new SIVectorXZ(i, 0), CFieldGrid.ECoordSpace.World, out wpos);
                characterID <<= 20;
                CBattleFieldPawn.InstantiateBattleFieldPawn(false, characterID, 0, null, Vector3.zero, Quaternion.identity);
            }
        }
    }

    private void DebugCommand_DestroyCharacter(List<string> i_Args)
    {
        // Destroys every CPlayerPawn in the scene.
        CPlayerPawn[] playerPawns = FindObjectsOfType<CPlayerPawn>();

        foreach (CPlayerPawn pawn in playerPawns)
        {
            Destroy(pawn.gameObject);
        }
    }

    private void DebugCommand_ChangeSlot(List<string> i_Args)
    {
        if (i_Args.Count < 2)
        {
            return;
        }

        // The argument is one-based: "MESlot 3" picks slot 2. A non-number gives -1, which is
        // refused if IsValidMapSaveSlot rejects it.
        int slotNo = i_Args[1].ToInt(0) - 1;

        if (CMonoSingleton<CSaveDataManager>.Instance.IsValidMapSaveSlot(slotNo) == false)
        {
            Debug.LogError("Invalid slotNo: " + slotNo);
            return;
        }

        // Saves the current slot before switching, the same as the next and previous map buttons.
        CObjectExtension.CheckValidAction<CUserMapInfo>(m_MapInfo, (mapInfo) => { mapInfo.SaveMapData(m_CurrentSaveSlot); });

        m_CurrentSaveSlot = slotNo;

        CObjectExtension.CheckValidAction<CUIMapEditorHud>(m_Hud, (hud) => { hud.HideObjectCreateFolder(); UpdateMapSelectBtnUI(); });

        StartCoroutine(ChangeMapCoroutine(m_CurrentSaveSlot));
    }

    private void DebugCommand_Reload(List<string> i_Args)
    {
        // Re-reads tuning values from the settings asset without restarting the editor.
        GetSOParams();
    }

    private void DebugCommand_sgkz(List<string> i_Args)
    {
        if (i_Args.Count < 2)
        {
            return;
        }

        // Replaces the stored room name with the argument, logging the value before and after.
        Debug.Log("Before:" + CMonoSingleton<CSaveDataManager>.Instance.RoomName );
        CMonoSingleton<CSaveDataManager>.Instance.RoomName = i_Args[1];
        Debug.Log("After:" + CMonoSingleton<CSaveDataManager>.Instance.RoomName );
    }

    private void DebugCommand_ObjRotation(List<string> i_Args)
    {
        string dir = i_Args[1];

        // Forms: "MERot 0|180" rotates every object; "MERot z 0|180" gives the far half of the
        // field the opposite rotation; "MERot team 0|180" gives non-blue objects the opposite
        // rotation.
        int argIdx = 1;
        if (string.Compare(dir, "z") == 0 ||
            string.Compare(dir, "team") == 0)
        {
            argIdx = 2;
        }

        if (i_Args.Count <= argIdx)
        {
            Debug.Log("DebugCommand_ObjRotation : デフォルト回転量の指定がありません");
            return;
        }
        string arg = i_Args[argIdx];

        EFieldRotation defaultRotate;
        if (string.Compare(arg, "0") == 0)
        {
            defaultRotate = EFieldRotation.None;
        }
        else if (string.Compare(arg, "180") == 0)
        {
            defaultRotate = EFieldRotation.Clockwise180;
        }
        else
        {
            Debug.Log("DebugCommand_ObjRotation : デフォルト回転量の指定が意図しない値です[" + arg + "]...0か180を指定してください");
            return;
        }


        if (string.Compare(dir, "z") == 0)
        {
            EFieldRotation defaultReverseRotate = defaultRotate == EFieldRotation.None ? EFieldRotation.Clockwise180 : EFieldRotation.None;

            // Example: a field 40 cells deep gives a half of 20, so with "z 0" an object at z 25
            // turns to 180 and one at z 5 stays at None.
            int zHalfArea = m_MapInfo.FieldGrid.AreaSize.z / 2;

            for (int i = 0; i < m_MapInfo.FieldObjInfos.Count; ++i)
            {
                CUserMapInfo.SFieldObjectInfo info = m_MapInfo.FieldObjInfos[i];

                EFieldRotation rotate = (info.FieldObject.GridXZ.z >= zHalfArea) ? defaultReverseRotate : defaultRotate;

                SetObjRotation(ref info, rotate);

                // Each entry is written back into FieldObjInfos after SetObjRotation updates its
                // record.
                m_MapInfo.FieldObjInfos[i] = info;
            }
        }
        else if (string.Compare(dir, "team") == 0)
        {
            EFieldRotation defaultReverseRotate = defaultRotate == EFieldRotation.None ? EFieldRotation.Clockwise180 : EFieldRotation.None;

            for (int i = 0; i < m_MapInfo.FieldObjInfos.Count; ++i)
            {
                CUserMapInfo.SFieldObjectInfo info = m_MapInfo.FieldObjInfos[i];

                EFieldRotation rotate = (info.FieldObject.TeamId != GameDef.BLUE_TEAM_ID) ? defaultReverseRotate : defaultRotate;

                SetObjRotation(ref info, rotate);

                m_MapInfo.FieldObjInfos[i] = info;
            }
        }
        else
        {
            for (int i = 0; i < m_MapInfo.FieldObjInfos.Count; ++i)
            {
                CUserMapInfo.SFieldObjectInfo info = m_MapInfo.FieldObjInfos[i];

                SetObjRotation(ref info, defaultRotate);

                m_MapInfo.FieldObjInfos[i] = info;
            }
        }
    }

    private void DebugCommand_ObjTeam(List<string> i_Args)
    {
        if (CObjectExtension.CheckNull<CUserMapInfo>(m_MapInfo) == true)
        {
            return;
        }

        string dir = i_Args[1];

        int argIdx = 1;
        if (string.Compare(dir, "z") == 0 ||
            string.Compare(dir, "rot") == 0)
        {
            argIdx = 2;
        }

        if (i_Args.Count <= argIdx)
        {
            Debug.Log("DebugCommand_ObjTeam : デフォルトチーム番号の指定がありません");
            return;
        }

        string arg = i_Args[argIdx];
        // Forms: "METeam t" sets every object to team t; "METeam z t" gives the far half of the
        // field the other team; "METeam rot t" gives objects with any rotation other than None the
        // other team. A value that does not parse is rejected.
        int defaultTeam = arg.ToInt(-1);
        if (defaultTeam == -1)
        {
            Debug.Log("DebugCommand_ObjTeam : デフォルトチーム番号の指定が意図しない値です[" + arg + "]...0か1を指定してください");
            return;
        }

        if (string.Compare(dir, "z") == 0)
        {
            int defaultReverseTeam = defaultTeam == GameDef.BLUE_TEAM_ID ? GameDef.RED_TEAM_ID : GameDef.BLUE_TEAM_ID;

            int zHalfArea = m_MapInfo.FieldGrid.AreaSize.z / 2;

            for (int i = 0; i < m_MapInfo.FieldObjInfos.Count; ++i)
            {
                CUserMapInfo.SFieldObjectInfo info = m_MapInfo.FieldObjInfos[i];

               int team = (info.FieldObject.GridXZ.z >= zHalfArea) ? defaultReverseTeam : defaultTeam;

                SetObjTeamId(ref info, team);

                m_MapInfo.FieldObjInfos[i] = info;
            }
        }
        else if (string.Compare(dir, "rot") == 0)
        {
            int defaultReverseTeam = defaultTeam == GameDef.BLUE_TEAM_ID ? GameDef.RED_TEAM_ID : GameDef.BLUE_TEAM_ID;

            for (int i = 0; i < m_MapInfo.FieldObjInfos.Count; ++i)
            {
                CUserMapInfo.SFieldObjectInfo info = m_MapInfo.FieldObjInfos[i];

                int team = (info.FieldObject.Rotation == EFieldRotation.None) ? defaultTeam : defaultReverseTeam;

                SetObjTeamId(ref info, team);

                m_MapInfo.FieldObjInfos[i] = info;
            }
        }
        else
        {
            for (int i = 0; i < m_MapInfo.FieldObjInfos.Count; ++i)
            {
                CUserMapInfo.SFieldObjectInfo info = m_MapInfo.FieldObjInfos[i];

                SetObjTeamId(ref info, defaultTeam);

                m_MapInfo.FieldObjInfos[i] = info;
            }
        }

    }


    //-----------------------------------------------------------
    // ○内包クラス・列挙子宣言
    //-----------------------------------------------------------
    // ◎構造体、クラス
    private class CFieldObjCBData : CUIEventTrigger.ICallbackData
    {
        /// <summary>
        /// Lets one shared handler know which object was touched.
        /// </summary>
        public CFieldObject FieldObj;
    }

    // ◎構造体、クラス
    private class CObjMOveArrow
    {
        /// <summary>
        /// The arrow instance and its own material, whose texture scale is set per arrow.
        /// </summary>
        public GameObject GO;
        public Material Mat;
    }

    private class CMoveObjArrowCBData : CUIEventTrigger.ICallbackData
    {
        /// <summary>
        /// Unit grid step for the arrow, such as (1,0) for +X.
        /// </summary>
        public SIVectorXZ MoveXZ;
    }

    // ◎列挙子
    private enum ECurrentMode
    {
        /// <summary>
        /// Default is first, so the field's default value starts the editor in Default.
        /// </summary>
        Default,          // 通常
        Grab_LongPress,   // 設置物把握状態 (未使用)
        Grab_Touch,   // 壁、床を把握状態
        /// <summary>
        /// Info panel open. Presses only close it, and holds and releases are ignored.
        /// </summary>
        ShowObjInfo,
        MapScroll,        // マップスクロール状態
        Pinch,            // ズーム状態（Pinchのみ）
        CamPitch,         // カメラPitch操作用
    }

    /// <summary>
    /// The two footprint colours picked by UpdatetIndicator.
    /// </summary>
    private enum EIndicatorState
    {
        Placeable,      // 置ける
        NonPlaceable,   // 置けない
    }

    /// <summary>
    /// The values index both m_Materials and MaterialNames, so all three must stay in the same
    /// order.
    /// </summary>
    private enum EMaterialType
    {
        Area,     // 設置予想図
        Green,    // オーケーなやつ
        Red,      // ダメなやつ
    }
}
