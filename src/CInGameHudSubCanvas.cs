/*
 * Keeps a floating status widget over each registered damageable object on the in-game HUD canvas,
 * and converts between screen and canvas positions to place those widgets. SetupUI sets the
 * sub-panels' sibling order and creates the ObjInfos parent. RegisterObjectInfo and
 * UnregisterObjectInfo add or destroy one widget per object in m_ObjInfoDic. UpdateObjectInfo
 * walks that dictionary, places each widget through GetObjectInfoShowPosition, and picks
 * visibility and content with the Check and Set helpers from team, aim target and cloaking.
 * ObjectInfoSortCoroutine periodically reorders the widgets by distance; because this class is not
 * a MonoBehaviour, some MonoBehaviour has to start it with StartCoroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 인게임 2차원 HUD관련 서브 캔버스들 관리자
/// </summary>
[System.Serializable]
public class CInGameHudSubCanvas
{
    /// <summary>
    /// ================================================================================
    /// 멤버 변수
    /// ================================================================================
    /// </summary>
    
    //=====================================================
    //HUD 서브 캔버스들 인스팩트 컨트롤 변수들
    //=====================================================
    //실제 캔버스
    [SerializeField]
    private Canvas m_Canvas;
    //스나이프 표시 기능
    [SerializeField]
    private CUIHudSnipeMarks m_UISnipeMarks;
    //피격 표시 기능
    [SerializeField]
    private CUIHudHitEffects m_UIHitEffects;
    //조준 표시 기능
    [SerializeField]
    private CUIHudReticle m_UIReticle;
    //플레이어 HUD정보 프리팹
    [SerializeField]
    private GameObject m_PlayerInfoPrefab;
    //FieldObject 정보의 표시 프리팹
    [SerializeField]
    private GameObject m_FieldObjInfoPrefab;

    /// <summary>
    /// Parent of every object widget. It is created on the first read of ObjInfoRootRT and reused
    /// after that.
    /// </summary>
    private RectTransform m_ObjInfoRootRT;
    private List<CUIHudObjectInfo> m_ObjInfoList;
    //HUD 표시물(AUIHudObjectInfo의 파생)들의 딕셔너리. 인덱스가 빠른 버전
    private Dictionary<ITakeDamageObject, AUIHudObjectInfo> m_ObjInfoDic;
    //튜토리얼 강제표시 따른 우호 보급상자 HUD 강제 표시 상태
    private bool m_bTutorialForceFriendSupplyBoxInfo;
    /// <summary>
    /// ================================================================================
    /// 프로퍼티들
    /// ================================================================================
    /// </summary>
    public Canvas CanvasRef { get { return m_Canvas; } }
    /// <summary>
    /// Null when no canvas is assigned. Every coordinate helper below checks this and returns false
    /// instead of touching the canvas.
    /// </summary>
    public RectTransform CanvasRectTransform
    {
        get
        {
            if (m_Canvas == null)
                return null;
            else
                return m_Canvas.transform as RectTransform;
        }
    }
    public CUIHudSnipeMarks UISnipeMarks { get { return m_UISnipeMarks; } }
    public CUIHudHitEffects UIHitEffects { get { return m_UIHitEffects; } }
    public CUIHudReticle UIReticle { get { return m_UIReticle; } }
    /// <summary>
    /// Write-only. SetupUI resets it to false, and UpdateObjectInfo lets it matter only for
    /// friendly CSupplyBoxUnit entries.
    /// </summary>
    public bool TutorialForceShowFriendSupplyBoxInfo { set { m_bTutorialForceFriendSupplyBoxInfo = value; } }
    //HUD 레이팅 부모 Transform
    private RectTransform ObjInfoRootRT
    {
        get
        {
            // Builds the ObjInfos child the first time it is needed, so it exists before any
            // widget is parented to it. This needs m_Canvas to be assigned.
            if (m_ObjInfoRootRT == null)
            {
                GameObject ObjInfoRoot = new GameObject("ObjInfos", typeof(RectTransform));
                m_ObjInfoRootRT = ObjInfoRoot.transform as RectTransform;
                // SetParent keeps the world transform by default, so the local position, rotation
                // and scale are reset afterwards to put the root at the canvas origin with unit
                // scale.
                m_ObjInfoRootRT.SetParent(m_Canvas.transform);
                m_ObjInfoRootRT.localPosition = Vector3.zero;
                m_ObjInfoRootRT.localRotation = Quaternion.identity;
                m_ObjInfoRootRT.localScale = Vector3.one;
            }
            return m_ObjInfoRootRT;
        }
    }

    /// <summary>
    /// ================================================================================
    /// 플로우 함수들
    /// ================================================================================
    /// </summary>
    public CInGameHudSubCanvas()
    {
        // Created in the constructor, so registering and unregistering work whether or not SetupUI
        // has run.
        m_ObjInfoDic = new Dictionary<ITakeDamageObject, AUIHudObjectInfo>();
    }
    /// <summary>
    /// 초기화 함수
    /// </summary>
    public void SetupUI()
    {
        // Sibling order is draw order in Unity UI, and later siblings render over earlier ones.
        // With snipe marks present they take index 0 and ObjInfos takes index 1, so object widgets
        // draw above the marks. Without snipe marks, ObjInfos takes index 0.
        int idx = 0;

        // 추가하는 순서가 앞에 다음이 뒤에
        if (m_UISnipeMarks != null)
        {
            m_UISnipeMarks.transform.SetSiblingIndex(idx++);
            m_UISnipeMarks.CanvasRef = m_Canvas;
        }

        // Reading the property creates the ObjInfos root, if it does not exist yet, before it is
        // ordered.
        var objInfo = ObjInfoRootRT;
        objInfo.SetSiblingIndex(idx++);

        if (m_UIHitEffects != null)
        {
            m_UIHitEffects.CanvasRef = m_Canvas;
        }

        m_bTutorialForceFriendSupplyBoxInfo = false;
    }

    /// <summary>
    /// 화면 좌표를 월드 좌표로 변환
    /// </summary>
    /// <param name="i_vScreenPos">입력 화면 좌표</param>
    /// <param name="o_vWorldPos">결과 월드 좌표</param>
    /// <returns>반환값(변환 가능 여부)</returns>
    public bool ScreenPosToWorldPos(Vector2 i_vScreenPos, out Vector3 o_vWorldPos)
    {
        // Projects the screen point onto the canvas plane through the canvas's worldCamera. A
        // false result means no world point was found, and o_vWorldPos should not be used.
        RectTransform rtf = CanvasRectTransform;
        if (rtf == null)
        {
            o_vWorldPos = Vector3.zero;
            return false;
        }
        return RectTransformUtility.ScreenPointToWorldPointInRectangle(rtf, i_vScreenPos, m_Canvas.worldCamera, out o_vWorldPos);
    }

    /// <summary>
    /// 월드 좌표가 캔버스 안에 있는지를 판단
    /// </summary>
    /// <param name="i_vWorldPos">입력 월드 좌표</param>
    /// <returns>반환값(캔버스안에 있는 지 여부)</returns>
    public bool IsInnerCanvasWorldPos(Vector3 i_vWorldPos)
    {
        RectTransform rtf = CanvasRectTransform;
        if (rtf == null)
            return false;

        // Projection uses Camera.main, while the containment test uses the canvas camera. A z of
        // zero or less means the point is at or behind the camera; its mirrored screen position
        // could otherwise land inside the canvas.
        Vector3 vScreenPos = Camera.main.WorldToScreenPoint(i_vWorldPos);
        if (vScreenPos.z <= 0)
            return false;

        return RectTransformUtility.RectangleContainsScreenPoint(rtf, vScreenPos, m_Canvas.worldCamera);
    }
    /// <summary>
    /// 화면 해상도 좌표가 캔버스 안에 있는지를 판단
    /// </summary>
    /// <param name="i_vScreenPos">입력 화면 좌표</param>
    /// <returns>반환값(캔버스안에 있는 지 여부)</returns>
    public bool IsInnerCanvasScreenPos(Vector2 i_vScreenPos)
    {
        // Tests a raw screen point against the canvas rectangle, with no depth check.
        RectTransform rtf = CanvasRectTransform;
        if (rtf == null)
            return false;

        return RectTransformUtility.RectangleContainsScreenPoint(rtf, i_vScreenPos, m_Canvas.worldCamera);
    }

    /// <summary>
    /// 화면 좌표를 월드 좌표로 변환(캔버스 전용 Z 좌표 변환)
    /// </summary>
    /// <param name="i_vScreenPos">입력 화면 좌표</param>
    /// <param name="o_vWorldPos">결과 월드 좌표</param>
    /// <returns>반환값(변환 가능 여부)</returns>
    public bool ScreenPosToCanvasWorldPos(Vector2 i_vScreenPos, out Vector3 o_vWorldPos)
    {
        // Runs the same RectTransformUtility projection as ScreenPosToWorldPos, with the same
        // inputs.
        RectTransform rtf = CanvasRectTransform;
        if (rtf == null)
        {
            o_vWorldPos = Vector3.zero;
            return false;
        }
        return RectTransformUtility.ScreenPointToWorldPointInRectangle(rtf, i_vScreenPos, m_Canvas.worldCamera, out o_vWorldPos);
    }

    /// <summary>
    /// Finds where an object's widget goes, as a world point on the canvas. With i_bForceInScreen
    /// false, points behind the camera fail, and with i_bAreaCheck also set, points outside the
    /// canvas fail too. With i_bForceInScreen true, the point is instead clamped to the screen
    /// margins, so the widget always gets a position.
    /// </summary>
    private bool GetObjectInfoShowPosition(ITakeDamageObject i_DamageObj, bool i_bForceInScreen, bool i_bAreaCheck, out Vector3 o_vGaugePos)
    {
        if (i_DamageObj.IsNull())
        {
            o_vGaugePos = Vector3.zero;
            return false;
        }

        Vector3 vDamagePos;
        // 플레이어 표시 위치는 캐릭터 머릿꼭지 위치
        if (i_DamageObj is CPlayerPawn)
        {
            vDamagePos = ((CPlayerPawn)i_DamageObj).HeadPosition;
            // Lifts the anchor 0.2 world units above the head so the widget sits over the
            // character.
            vDamagePos.y += 0.2f;
        }
        // 필드 오브젝트는 HudObjectInfoPosition 위치
        else if (i_DamageObj is CFieldObject)
        {
            vDamagePos = ((CFieldObject)i_DamageObj).HudObjectInfoPosition;
        }
        else
        {
            vDamagePos = i_DamageObj.AimCenterPosition;
        }

        Vector3 vScreenPos;
        vScreenPos = Camera.main.WorldToScreenPoint(vDamagePos);
        // 강제 화면 안으로 이동
        if (i_bForceInScreen == false)
        {
            if (vScreenPos.z <= 0)
            {
                o_vGaugePos = Vector3.zero;
                return false;
            }
            if (i_bAreaCheck && IsInnerCanvasScreenPos(vScreenPos) == false)
            {
                o_vGaugePos = Vector3.zero;
                return false;
            }
        }
        else
        {
            // The side margins are 40 pixels, the top 100 pixels are kept clear, and the bottom
            // may reach 50 pixels below the screen. On a 1920×1080 camera, x is clamped to
            // 40..1880 and y to -50..980.
            float fXMin = 40.0f;
            float fXMax = Camera.main.pixelWidth - 40.0f;
            float fYMin = -50.0f;
            float fYMax = Camera.main.pixelHeight - 100.0f;

            vScreenPos.x = Mathf.Clamp(vScreenPos.x, fXMin, fXMax);
            vScreenPos.y = Mathf.Clamp(vScreenPos.y, fYMin, fYMax);

            // Z 값 음수면 X값 반전배치
            if (vScreenPos.z <= 0)
            {
                // For an object behind the camera, screen x is mirrored after clamping and y is
                // pinned to the bottom limit. For example, x = 100 becomes 1820 on a 1920-pixel
                // camera, so the widget rests at the bottom edge.
                vScreenPos.x = Camera.main.pixelWidth - vScreenPos.x;
                // Y 값은 고정
                vScreenPos.y = fYMin;
            }
        }

        // Turns the checked or clamped screen point into a canvas world point; that conversion's
        // result is this method's result.
        return ScreenPosToWorldPos(vScreenPos, out o_vGaugePos);
    }

    /// <summary>
    /// 오브젝트 HUD정보 객체 가져오기
    /// </summary>
    /// <param name="i_Obj">로우 데미지 오브젝트</param>
    /// <returns>반환값(i_Obj에 해당하는 HudObjectInfo 정보 객체)</returns>
    public AUIHudObjectInfo GetObjectInfo(ITakeDamageObject i_Obj)
    {
        // Uses the dictionary indexer, so an object that was never registered, or that
        // RegisterObjectInfo filtered out, throws KeyNotFoundException.
        return m_ObjInfoDic[i_Obj];
    }
    /// <summary>
    /// 오브젝트 HUD정보 객체 등록
    /// </summary>
    /// <param name="i_Obj">로우 데미지 오브젝트</param>
    public void RegisterObjectInfo(ITakeDamageObject i_Obj)
    {
        // 스폰 포인터, 하이엄폐물은 HUD 정보출력 제외
        if (i_Obj.IsNull())
            return;
        // Spawn points and high cover never get a widget.
        if (i_Obj is CSpawnPointUnit)
            return;
        if ((i_Obj is CFieldObject) && (((CFieldObject)i_Obj).ObjectType == EFieldObjectType.HighCover))
            return;

        // 이미 등록된 오브젝트면 제외
        if (m_ObjInfoDic.ContainsKey(i_Obj))
            return;

        UnityEngine.GameObject FieldObjectPrefab = null;
        // Picks the prefab by type; any path that leaves it null means no widget. Players always
        // use the player-info prefab.
        if (i_Obj is CPlayerPawn)
            FieldObjectPrefab = m_PlayerInfoPrefab;
        else if (i_Obj is CFieldObject)
        {
            // 체력이 없는 FieldObject는 제외
            if (i_Obj.MaxHealth < 0.0f)
                return;

            // Low cover, high cover and explosion field objects get no widget, and every other
            // field object type reuses the player-info prefab. The check above removes only
            // negative MaxHealth, so a MaxHealth of exactly 0 still gets here.
            switch (((CFieldObject)i_Obj).FieldObjectDef.FieldObjType)
            {
                case EFieldObjectType.LowCover:
                    FieldObjectPrefab = null;
                    break;
                case EFieldObjectType.HighCover:
                    FieldObjectPrefab = null;
                    break;
                case EFieldObjectType.Explosion:
                    FieldObjectPrefab = null;
                    break;
                default:    // 나머지는 기본 플레이어 표기임
                    FieldObjectPrefab = m_PlayerInfoPrefab;
                    break;
            }
        }
        else if (i_Obj is AWeaponProjectile && ((AWeaponProjectile)i_Obj).CanTakeDamage)
        {
            // Projectiles get a widget only when they can take damage. All other types fall
            // through with no prefab.
            FieldObjectPrefab = m_PlayerInfoPrefab;
        }

        if (FieldObjectPrefab == null)
            return;

        // The widget is parented under ObjInfos with its local transform reset, and stays hidden
        // until UpdateObjectInfo shows it. Its GameObject name carries the object's ToString for
        // the hierarchy.
        GameObject objInfog = Object.Instantiate(FieldObjectPrefab);
        AUIHudObjectInfo objDamageInfo = objInfog.GetComponent<AUIHudObjectInfo>();
        objInfog.name = "ObjInfo_" + i_Obj.ToString();
        objDamageInfo.transform.SetParent(ObjInfoRootRT);
        objDamageInfo.transform.localPosition = Vector3.zero;
        objDamageInfo.transform.localRotation = Quaternion.identity;
        objDamageInfo.transform.localScale = Vector3.one;
        objDamageInfo.IsVisible = false;    // 처음에는 그냥 숨겨서 넣어줌

        // Add cannot meet a duplicate key here, because already registered objects returned at the
        // ContainsKey check.
        m_ObjInfoDic.Add(i_Obj, objDamageInfo);
    }
    /// <summary>
    /// 오브젝트 HUD정보 객체 제거
    /// </summary>
    /// <param name="i_Obj">로우 데미지 오브젝트</param>
    public void UnregisterObjectInfo(ITakeDamageObject i_Obj)
    {
        if (i_Obj.IsNull())
            return;

        AUIHudObjectInfo objDamageInfo = null;
        // Does nothing for an unregistered object. The widget is destroyed only if it still
        // exists, but the entry is removed either way.
        if (m_ObjInfoDic.TryGetValue(i_Obj, out objDamageInfo) == false)
            return;

        if (objDamageInfo.IsNull() == false)
            UnityEngine.Object.Destroy(objDamageInfo.gameObject);

        m_ObjInfoDic.Remove(i_Obj);
    }

    /// <summary>
    /// 오브젝트 HUD정보 객체 시각적 정렬
    /// </summary>
    public IEnumerator ObjectInfoSortCoroutine()
    {
        // One list serves the whole coroutine: it is filled each pass and cleared at the end.
        List<KeyValuePair<float, Transform>> rfDistObjInfo = new List<KeyValuePair<float, Transform>>();
        // Never finishes on its own. It ends only when the hosting MonoBehaviour stops it or is
        // disabled or destroyed.
        while (true)
        {
            // 카메라 없으면 다음 프레임까지 대기
            if (UnityEngine.Camera.main == null)
            {
                yield return null;
                continue;
            }

            Vector3 vCameraPos = UnityEngine.Camera.main.transform.position;

            AUIHudObjectInfo objDamageInfo;
            GameObject objGo;
            MonoBehaviour objMb;
            float fDist;
            foreach (var pair in m_ObjInfoDic)
            {
                objDamageInfo = pair.Value;

                objGo = objDamageInfo.gameObject;
                // Hidden widgets, and keys that are not live MonoBehaviours, are left out of the
                // sort and keep their current sibling position.
                if (objGo.activeSelf == false)
                    continue;

                objMb = pair.Key as MonoBehaviour;
                if (objMb.IsNull())
                    continue;

                // Squared distance gives the same order as distance without a square root.
                fDist = Vector3.SqrMagnitude(objMb.transform.position - vCameraPos);
                rfDistObjInfo.Add(new KeyValuePair<float, Transform>(fDist, objDamageInfo.transform));
            }

            // Sorts by descending distance; the comparer returns 1 when A is nearer. The farthest
            // widget gets the lowest sibling index and draws first, so nearer ones draw over it.
            // For example, distances 100, 25 and 4 get indices 0, 1 and 2.
            rfDistObjInfo.Sort((i_A, i_B) => { return (i_A.Key < i_B.Key) ? 1 : ((i_B.Key < i_A.Key) ? -1 : 0); });
            for (int i = 0; i < rfDistObjInfo.Count; ++i)
            {
                rfDistObjInfo[i].Value.SetSiblingIndex(i);
            }
            rfDistObjInfo.Clear();

            // Re-sorts five times a second rather than every frame.
            yield return new WaitForSeconds(0.2f);
        }
    }

    //플레이어 정보 HUD 나타남 조건
    private static bool CheckPlayerInfoShowCondition(ITakeDamageObject i_DamageObj, bool i_bFriend, bool i_bAimTarget, bool i_bClearTarget, bool i_bCloaking, bool i_bTutorialForce)
    {
        //null 이면 거부
        if (i_DamageObj.IsNull())
            return false;

        //캐릭터 플레이어 조건
        if (i_DamageObj is CPlayerPawn)
        {
            //우호는 항상 표시
            //적대는 타겟에 있거나 은신 중이 아닐 때 표시
            if ((i_bFriend && i_bAimTarget) ||
                i_bFriend && !i_bAimTarget ||
                !i_bFriend && i_bAimTarget ||
                !i_bFriend && !i_bAimTarget && !i_bCloaking ||
                !i_bFriend && i_bAimTarget)
            {
                // Taken together, the clauses above reject a player only when it is hostile, not
                // the aim target and cloaking. Any friendly player, and any hostile aim target,
                // passes.
                return true;
            }
            return false;
        }
        //포탑 조건
        else if (i_DamageObj is CLockonTurretUnit ||
                    i_DamageObj is CStandardTurretUnit ||
                    // 본진은 시각적으로 필요하다고 하여 추가
                    i_DamageObj is CHeadquartersUnit)
        {
            // Turrets and headquarters always pass; SetPlayerInfoContent then decides what is
            // shown.
            return true;
        }
        //필드옵젝 조건
        else if (i_DamageObj is CFieldObject)
        {
            // 우호는 튜토리얼 강제 코드 또는 타겟에 있을 떄만
            // 적대는 항상 표시
            if ((i_bFriend && i_bAimTarget) ||
                (i_bFriend && i_bTutorialForce) ||
                !i_bFriend && i_bAimTarget ||
                !i_bFriend && !i_bAimTarget)
            {
                // A field object is rejected only when it is friendly and neither the aim target
                // nor tutorial-forced. Hostile field objects always pass.
                return true;
            }
            return false;
        }
        // Any other type, such as a projectile, passes.
        return true;
    }

    /// <summary>
    /// Fills a player-info widget by object type. Branches are tested in this order: players, then
    /// turret and mortar units, then headquarters, then any other CFieldObject, then projectiles.
    /// Unmatched types are hidden.
    /// </summary>
    private static void SetPlayerInfoContent(CUIHudPlayerInfo i_Info, ITakeDamageObject i_DamageObj, bool i_bFriend, bool i_bAimTarget, bool i_bCanAttack, bool i_bClearTarget, bool i_bCloaking, bool i_bTutorialForce)
    {
        if (i_Info == null)
            return;

        if (i_DamageObj is CPlayerPawn)
        {
            CPlayerPawn playerPawn = i_DamageObj as CPlayerPawn;

            // Hostile players that are cloaked or not yet discovered are hidden before anything
            // else is set.
            if (i_bFriend == false)
            {
                if (playerPawn.IsCloaking || !playerPawn.IsDiscovery)
                {
                    i_Info.IsVisible = false;
                    return;
                }
            }

            // Needs the local controller's Pawn to be a CPlayerPawn; its alive state feeds the
            // hostile face choice.
            CPlayerPawn localPlayerPawn = CPlayerController.instance.Pawn as CPlayerPawn;

            bool isMyPlayerAlive = (localPlayerPawn.AliveState == EAliveState.Alive);
            bool isOtherPlayerAlive = (playerPawn.AliveState == EAliveState.Alive);
            // Reads IsHudView from the pawn being shown, not from the local pawn.
            bool isMyPlayerFpsAiming = playerPawn.IsHudView;

            // 우호는 위치 파악 UI 정보출력
            if (i_bFriend && isOtherPlayerAlive)
            {
                i_Info.FaceType = CUIHudPlayerInfo.EFaceType.FriendInfo;
            }
            // 우호인데 죽은 상태면 부상입은 사람에게 표시할 UI 정보 출력
            else if (i_bFriend && !isOtherPlayerAlive)
            {
                i_Info.FaceType = CUIHudPlayerInfo.EFaceType.FriendAliveMark;
            }
            // 적대인데 타겟팅되고 타겟지정했다면
            else if (i_bFriend == false && i_bAimTarget && i_bClearTarget)
            {
                // A hostile aim target that is also flagged as a clear target shows detailed info.
                // Otherwise a hostile shows plain EnemyInfo when it is aimed at, when its
                // IsHudView is set, or when the local pawn is not alive. In every other hostile
                // case it shows only a target mark.
                i_Info.FaceType = CUIHudPlayerInfo.EFaceType.EnemyTargetDetailInfo;
            }
            else
            {
                // 적대인데 조준중 또는 타겟지정이 안되었다면
                if (i_bFriend == false && (i_bAimTarget || isMyPlayerFpsAiming || isMyPlayerAlive == false))
                {
                    i_Info.FaceType = CUIHudPlayerInfo.EFaceType.EnemyInfo;
                }
                else
                {
                    i_Info.FaceType = CUIHudPlayerInfo.EFaceType.EnemyTargetMark;
                }
            }

            i_Info.IsVisible = true;
            i_Info.SetName(playerPawn.PRI.PRD.PlayerName, true);
            i_Info.SetLevel(playerPawn.Level);
            // 파티 색상 표시 여부
            i_Info.SetColorByPlayerLevel(i_bFriend, playerPawn.Level > CPlayerController.instance.PlayerPawn.Level);
            i_Info.SetClass(playerPawn.CharacterDef.Class);
            // Health over MaxHealth gives the bar fill; for example, 30 of 120 gives 0.25.
            i_Info.SetHealthRatio(playerPawn.Health / playerPawn.MaxHealth);

            // The discovery effect is one-shot: it plays once, and the pawn's flag is cleared so
            // later updates do not replay it.
            if (playerPawn.IsDiscoveryEffect == true && i_bFriend == false)
            {
                i_Info.SetDiscoveryEffect();
                playerPawn.IsDiscoveryEffect = false;
            }
            
            i_Info.IsAttackMarkVisible = i_bCanAttack;
        }
        else if (i_DamageObj is CLockonTurretUnit || i_DamageObj is CStandardTurretUnit ||
            i_DamageObj is CMortarUnit)
        {
            CFieldObject tdObj = i_DamageObj as CFieldObject;

            // Hostile turret or mortar units stay hidden until discovered.
            if (i_bFriend == false && tdObj.IsDiscovery == false)
            {
                i_Info.IsVisible = false;
                return;
            }
            // 나의 타겟팅 정보
            bool bAimTarget = System.Object.ReferenceEquals(i_DamageObj, CPlayerController.m_AimTargetIgnoreTeam);

            // The aim check just above compares against CPlayerController.m_AimTargetIgnoreTeam
            // instead of using the i_bAimTarget argument.
            bool isTurretInFpsAiming = tdObj.IsHudView;


            // 우호는 타겟이 되지 않으면 HUD 정보 안보이여 하는 시스템
            if (i_bFriend)
            {
                // A friendly unit shows only while it is that aim target.
                i_Info.IsVisible = bAimTarget;
                i_Info.FaceType = CUIHudPlayerInfo.EFaceType.FriendInfo;
            }
            // 적대는 게임 시작 연출이 끝난 이후에 등장해야 함
            // 적대는 다 보이지만 타겟팅하면 상세정보 가능함
            else
            {
                CUIInGameHud cUIInGameHud = CUIInGameHud.Current;
                // Hostile units stay hidden until the game-start cut-in has ended or CanGameStart
                // is true. They also stay hidden when no CUIInGameHud is current.
                i_Info.IsVisible = cUIInGameHud != null && (cUIInGameHud.IsCutInAnimationEnded(CUIInGameHud.ECutInAnim.GameStart) || cUIInGameHud.CanGameStart);
                if (bAimTarget == true || isTurretInFpsAiming)
                {
                    i_Info.FaceType = CUIHudPlayerInfo.EFaceType.EnemyInfo;
                }
                else if (i_bClearTarget)
                {
                    i_Info.FaceType = CUIHudPlayerInfo.EFaceType.EnemyTargetMark;
                }
                else
                {
                    // A hostile unit that is not aimed at, not in HUD view and not a clear target
                    // is hidden, though the fields below are still filled.
                    i_Info.IsVisible = false;
                }
            }

            i_Info.SetName(tdObj.FieldObjectDef.Name, false);
            i_Info.SetClass(EClass.None);
            i_Info.SetLevel(-1);
            i_Info.SetHealthRatio(tdObj.Health / tdObj.MaxHealth);
            i_Info.IsAttackMarkVisible = i_bCanAttack;
            if (tdObj.IsDiscoveryEffect == true && i_bFriend == false)
            {
                i_Info.SetDiscoveryEffect();
                tdObj.IsDiscoveryEffect = false;
            }
        }
        // 본진 HUD 외부에서 항상 보이도록 조정
        else if (i_DamageObj is CHeadquartersUnit)
        {
            CFieldObject tdObj = i_DamageObj as CFieldObject;
            bool bAimTarget = System.Object.ReferenceEquals(i_DamageObj, CPlayerController.m_AimTargetIgnoreTeam);
            i_Info.FaceType = i_bFriend ? CUIHudPlayerInfo.EFaceType.FriendInfo : CUIHudPlayerInfo.EFaceType.EnemyInfo;
            // Headquarters show only while aimed at or while their IsHudView is set; the face
            // depends only on team.
            i_Info.IsVisible = bAimTarget || tdObj.IsHudView;
            i_Info.SetName(tdObj.FieldObjectDef.Name, false);
            i_Info.SetClass(EClass.None);
            i_Info.SetLevel(-1);
            i_Info.SetHealthRatio(tdObj.Health / tdObj.MaxHealth);
            i_Info.IsAttackMarkVisible = i_bCanAttack;
        }
        else if (i_DamageObj is CFieldObject)
        {
            CFieldObject tdObj = i_DamageObj as CFieldObject;
            // The chain below is checked in order. A hostile object that is aimed at and
            // clear-targeted shows detail. One that is not aimed at and not in HUD view but is
            // clear-targeted gets a target mark. A friend that is neither aimed at nor
            // tutorial-forced is hidden.
            bool isFieldObjectInFpsAiming = tdObj.IsHudView;
            // 우호는 타겟팅되거나
            if (i_bFriend && i_bAimTarget)
            {
                i_Info.FaceType = CUIHudPlayerInfo.EFaceType.FriendInfo;
            }
            // 튜토리얼 강제라면 우호도 출력
            else if (i_bFriend && i_bTutorialForce)
            {
                i_Info.FaceType = CUIHudPlayerInfo.EFaceType.FriendInfo;
            }
            // 적대는 타겟팅이 되거나 타겟팅이 되진 않았지만 타겟팅 가능이거나
            else if (!i_bFriend && (i_bAimTarget || isFieldObjectInFpsAiming) && i_bClearTarget)
            {
                i_Info.FaceType = CUIHudPlayerInfo.EFaceType.EnemyTargetDetailInfo;
            }
            else if (!i_bFriend && !i_bAimTarget && i_bClearTarget == true)
            {
                i_Info.FaceType = CUIHudPlayerInfo.EFaceType.EnemyTargetMark;
            }
            // 적대인데 타겟팅이 안되어 있고 타겟팅 가능이 아니면
            else if (!i_bFriend && (i_bAimTarget || isFieldObjectInFpsAiming))
            {
                i_Info.FaceType = CUIHudPlayerInfo.EFaceType.EnemyInfo;
            }
            else
            {
                // 필드오브젝트 숨김
                i_Info.IsVisible = false;
                // Returns before the name and health are set, so a hidden field object keeps its
                // old text.
                return;
            }
            i_Info.IsVisible = true;
            i_Info.SetName(tdObj.FieldObjectDef.Name, false);
            i_Info.SetClass(EClass.None);
            i_Info.SetLevel(-1);
            i_Info.SetHealthRatio(tdObj.Health / tdObj.MaxHealth);
            i_Info.IsAttackMarkVisible = i_bCanAttack;
        }
        else if (i_DamageObj is AWeaponProjectile)
        {
            // 우호는 타겟팅이 되거나
            if (i_bFriend && i_bAimTarget)
            {
                i_Info.FaceType = CUIHudPlayerInfo.EFaceType.FriendInfo;
            }
            // 적대는 타겟팅이 되거나 타겟팅이 되진 않았지만 타겟팅 가능이거나
            else if (!i_bFriend && i_bAimTarget)
            {
                i_Info.FaceType = CUIHudPlayerInfo.EFaceType.EnemyInfo;
            }
            // 적대인데 타겟팅이 안되어 있고 타겟팅 가능이 아니면
            else
            {
                // Every projectile case other than the two above, including a friendly projectile
                // that is not aimed at, shows a visible target mark and returns without updating
                // name or health.
                i_Info.FaceType = CUIHudPlayerInfo.EFaceType.EnemyTargetMark;
                i_Info.IsVisible = true;
                return;
            }

            AWeaponProjectile projectile = i_DamageObj as AWeaponProjectile;
            i_Info.IsVisible = true;
            i_Info.SetName(projectile.WeaponDef.Name, false);
            i_Info.SetClass(EClass.None);
            i_Info.SetLevel(-1);
            i_Info.SetHealthRatio(projectile.Health / projectile.MaxHealth);
            i_Info.IsAttackMarkVisible = i_bCanAttack;
        }
        else
        {
            // Types with no branch are hidden.
            i_Info.IsVisible = false;
            return;
        }
    }

    //맵 오브젝트 정보 HUD 나타남 조건
    private static bool CheckFieldObjectShowCondition(ITakeDamageObject i_DamageObj, bool i_bAimTarget, bool i_bMoveToTarget)
    {
        return false;
    }
    /// <summary>
    /// A CFieldObject is shown only when it is the aim target or the move target; other types are
    /// shown whenever the key is not null. The face follows team, and the attack and move marks
    /// come from the caller's flags.
    /// </summary>
    private static void SetFieldObjectInfoContent(CUIHudFieldObjectInfo i_Info, ITakeDamageObject i_DamageObj, bool i_bFriend, bool i_bAimTarget, bool i_bMoveToTarget, bool i_bCanAttack, bool i_bCanMoveTo)
    {
        if (i_Info == null)
            return;

        //이동 표시와 상관없는 필드오브젝트면 숨김
        if ((i_DamageObj is CFieldObject) && (i_bAimTarget == false) && (i_bMoveToTarget == false))
        {
            i_Info.IsVisible = false;
        }
        else
        {
            //조건 모두 통과
            if (i_DamageObj.IsNull() == false)
            {
                i_Info.IsVisible = true;
                i_Info.FaceType = i_bFriend ? CUIHudFieldObjectInfo.EFaceType.Friend : CUIHudFieldObjectInfo.EFaceType.Enemy;
                i_Info.SetHealthRatio(i_DamageObj.Health / i_DamageObj.MaxHealth);
                i_Info.IsAttackMarkVisible = i_bCanAttack;
                i_Info.IsMoveMarkVisible = i_bCanMoveTo;
            }
            else
            {
                i_Info.IsVisible = false;
                return;
            }
        }
    }

    /// <summary>
    /// 오브젝트 정보 HUD 갱신
    /// </summary>
    public void UpdateObjectInfo(AGameInfo i_GameInfo, ITakeDamageObject i_AimTarget, bool i_bIsAiming, CFieldObject i_MoveToTarget, bool i_bIsCovering)
    {
        // Destroyed keys are gathered here and removed after the loop, because changing a
        // Dictionary while foreach enumerates it throws InvalidOperationException. The list is
        // allocated only when the first such key appears.
        List<ITakeDamageObject> rfNullKeyItem = null;

        // 로컬 플레이어
        CPlayerPawn localPlayer = i_GameInfo.IsNull() || i_GameInfo.LocalPlayerController.IsNull() ? null : i_GameInfo.LocalPlayerController.Pawn as CPlayerPawn;
        // 로컬 플레이어의 팀번호
        int localTeamNo = localPlayer.IsNull() ? -1 : localPlayer.TeamId;

        // InGame 전용 객체
        CGameInfoDefaultInGame inGameMode = i_GameInfo as CGameInfoDefaultInGame;
        // Each entry is placed first, then hidden, forced visible in ManualMode, or filtered and
        // filled by the Check and Set helpers.
        foreach (KeyValuePair<ITakeDamageObject, AUIHudObjectInfo> item in m_ObjInfoDic)
        {
            ITakeDamageObject item_key = item.Key;
            AUIHudObjectInfo item_value = item.Value;

            if (item_key.IsNull())
            {
                if (rfNullKeyItem == null)
                {
                    rfNullKeyItem = new List<ITakeDamageObject>();
                }
                rfNullKeyItem.Add(item_key);
                continue;
            }

            // 게임 정보가 널이면 안보임
            if (i_GameInfo.IsNull())
            {
                // With no game info, no team can be judged, so every widget is hidden.
                item_value.IsVisible = false;
                continue;
            }

            // 로컬 플레이어는 건너뜀
            if (System.Object.ReferenceEquals(item_key, localPlayer))
            {
                // The local player's own widget is always hidden.
                item_value.IsVisible = false;
                continue;
            }

            APawn pawn = item_key as APawn;
            ITeamObject TeamObjectInterface = item_key as ITeamObject;
            // 우호 판정하지만 배틀로얄에서는 무팀
            bool bFriend = !TeamObjectInterface.IsNull() && i_GameInfo.IsSameTeam(localTeamNo, TeamObjectInterface.TeamId);
            // 배틀로얄이면 모두 적대
            if (i_GameInfo.GRI.GRD.GameRuleData.GameMode == EGameMode.BattleRoyal)
            {
                // Objects that are not ITeamObject already count as hostile. In battle royal the
                // team check is overridden, so every other object is hostile.
                bFriend = false;
            }
            // 이동 표시
            bool bMoveToTarget = System.Object.ReferenceEquals(item_key, i_MoveToTarget);
            // 타겟 표시
            bool bAimTarget = System.Object.ReferenceEquals(item_key, i_AimTarget);
            // 튜토리얼 강제 출력
            bool bTutorialForce = inGameMode != null && inGameMode.IsTargetPawn(TeamObjectInterface as APawn, false);
            // 이동 가능
            bool bAim = i_bIsCovering && bMoveToTarget;
            // 타겟 공격 가능
            bool bMoveTo = i_bIsAiming || bFriend ? false : bAimTarget;
            // 공격 표시
            bool bDrawAimMark = false;
            // 튜토리얼 강제 출력 허락
            bool bAllowTutorialForce = m_bTutorialForceFriendSupplyBoxInfo && item_key is CSupplyBoxUnit && bFriend;
            // 은신 중
            bool bCloaking = (TeamObjectInterface is CPlayerPawn) && (TeamObjectInterface as CPlayerPawn).IsCloaking;
            // The bMoveTo ternary above parses as (i_bIsAiming || bFriend) ? false : bAimTarget,
            // so it is true only for a hostile aim target while the local player is not aiming.
            // Downed allies set bDrawAimMark, which GetObjectInfoShowPosition takes as
            // force-in-screen, so their widgets stay pinned to the screen edge.
            bDrawAimMark = bFriend && item_key.AliveState == EAliveState.Downed;

            // 표시 위치 계산
            Vector3 vShowPosition;
            // The area check is always requested, but downed allies bypass it through the force
            // flag. If no position is found, the widget is hidden and the rest is skipped.
            if (GetObjectInfoShowPosition(item_key, bDrawAimMark, true, out vShowPosition) == false)
            {
                item_value.IsVisible = false;
                continue;
            }
            item_value.transform.position = vShowPosition;

            // 수동 모드가 아니면 조건에 따라 HUD정보 갱신
            if (item_value.ManualMode == false)
            {
                // Field-object widgets go through CheckFieldObjectShowCondition, and player-info
                // widgets through CheckPlayerInfoShowCondition. For the player check, arguments
                // match by position, so bTutorialForce arrives as i_bClearTarget and
                // bAllowTutorialForce as i_bTutorialForce.
                if (item_value is CUIHudFieldObjectInfo)
                {
                    if (CheckFieldObjectShowCondition(item_key, bAimTarget, bMoveToTarget) == false)
                    {
                        item_value.IsVisible = false;
                        continue;
                    }
                }
                else if (item_value is CUIHudPlayerInfo)
                {
                    if (CheckPlayerInfoShowCondition(item_key, bFriend, bAimTarget, bTutorialForce, bCloaking, bAllowTutorialForce) == false)
                    {
                        item_value.IsVisible = false;
                        continue;
                    }
                }
                if (item_value is CUIHudFieldObjectInfo)
                {
                    // By position, bMoveTo fills i_bCanAttack and bAim fills i_bCanMoveTo.
                    SetFieldObjectInfoContent(item_value as CUIHudFieldObjectInfo, item_key, bFriend, bAimTarget, bMoveToTarget, bMoveTo, bAim);
                }
                else if (item_value is CUIHudPlayerInfo)
                {
                    // By position, bMoveTo fills i_bCanAttack, bTutorialForce fills i_bClearTarget
                    // and bAllowTutorialForce fills i_bTutorialForce.
                    SetPlayerInfoContent(item_value as CUIHudPlayerInfo, item_key, bFriend, bAimTarget, bMoveTo, bTutorialForce, bCloaking, bAllowTutorialForce);
                }
            }
            else
            {
                // ManualMode widgets keep their content and are only made visible.
                item_value.IsVisible = true;
            }
        }

        // NullKey가 된 객체 제거
        if (rfNullKeyItem != null)
        {
            // Each orphaned tag view is destroyed and its entry removed.
            foreach (ITakeDamageObject item in rfNullKeyItem)
            {
                AUIHudObjectInfo objDamageInfo;
                if (m_ObjInfoDic.TryGetValue(item, out objDamageInfo))
                {
                    // The widget may already be gone, so it is destroyed only if it still exists;
                    // the entry is removed regardless.
                    if (objDamageInfo.IsNull() == false)
                        UnityEngine.Object.Destroy(objDamageInfo.gameObject);
                    m_ObjInfoDic.Remove(item);
                }
            }
        }
    }

    public void Update()
    {
    }
}
