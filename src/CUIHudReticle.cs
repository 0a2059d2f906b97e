/*
 * Drives a HUD crosshair that switches between a move reticle, a per-weapon aim reticle
 * instantiated from a prefab list, and a fading scope image. It also animates the aim reticle's
 * spread radius by sliding two size marks, and shows a short-lived point text. Start must run
 * before the coordinate queries work, because it finds the owning Canvas and measures the maximum
 * radii from m_AreaRT. Update advances the spread increase (which takes precedence over decrease),
 * the scope fade and the point timer. It then copies the current weapon's reticle size into the
 * aim reticle's ReticleSizeController.
 */
using System.Text;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

/** 크로스헤어 - 플레이어 포인터.
*/
public class CUIHudReticle : MonoBehaviour
{
	/// <summary>
	/// Move shows only the move reticle, while Aim and AimScope both show the aim reticle, and
	/// AimScope also fades the scope image in. Hide shows neither reticle and fades the scope out.
	/// </summary>
	public enum EReticleType
	{
		Move,
		Aim,
		AimScope,
		Hide,
	}

	static float fireRatePerOneShot = 0.45f;

    /// <summary>
    /// Indexed by (int)EWeaponType - 1 in SetReticle, so entry 0 is the prefab for weapon type
    /// value 1.
    /// </summary>
    [SerializeField]
    private List<GameObject> ReticleAimList  = new List<GameObject>();


    public Canvas OwnerCanvas { get { return m_OwnerCanvas; } set { m_OwnerCanvas = value; } }

	public bool IsVisible
	{
		get
		{
			return this.gameObject.activeSelf;
		}

		set
		{
			this.gameObject.SetActive( value );
		}
	}

	/// <summary>
	/// The getter reports the left mark's state when that mark exists and falls back to the right
	/// mark; the setter applies to both.
	/// </summary>
	public bool IsSizeMarkVisible
	{
		get
		{
			if( m_SizeMarkL != null )
			{
				return m_SizeMarkL.gameObject.activeSelf;
			}

			if( m_SizeMarkR != null )
			{
				return m_SizeMarkR.gameObject.activeSelf;
			}

			return false;
		}

		set
		{
			if( m_SizeMarkL != null )
			{
				m_SizeMarkL.gameObject.SetActive( value );
			}

			if( m_SizeMarkR != null )
			{
				m_SizeMarkR.gameObject.SetActive( value );
			}
		}
	}

	/// <summary>
	/// m_RadiusIncDuration is -1 while idle and 0.1 while a spread burst runs, so a non-negative
	/// value means a burst is in progress.
	/// </summary>
	public bool IsReticleIncreasing
	{ get { return 0.0 <= m_RadiusIncDuration; } }

	public EReticleType ReticleType
	{ get { return m_eReticleType; } }

	public Vector3 AimReticleCanvasWorldPos
	{
		get
		{
			return m_AreaRT.position;
		}
	}

	/// <summary>
	/// Reads 0 outside AimScope even while the scope image is still fading out.
	/// </summary>
	public float ScopeAlpha
	{
		get
		{
			if( m_eReticleType == EReticleType.AimScope )
			{
				return m_ScopeAlpha;
			}

			return 0.0f;
		}
	}

	bool IsPointVisible
	{
		get
		{ return m_PointRootRT != null && m_PointRootRT.gameObject.activeSelf; }

		set
		{
			if( m_PointRootRT != null )
			{
				m_PointRootRT.gameObject.SetActive( value );
			}
		}
	}

	//---------------------------------------------------------------------------------------------
	// [공격 조준기]

	// [애니메이터의 파라미터 ID]
	private static int AimReticleAnim_ParamId_LockOn
	{
		get
		{
			if( _StaticFieldIniitalized == false )
			{
				InitializeSaticField();
			}

			return _AimReticleAnim_ParamId_LockOn;
		}
	}

	// [애니메이터의 상태 해시값]
	private static int AimReticleAnim_StateHash_LockOn
	{
		get
		{
			if( _StaticFieldIniitalized == false )
			{
				InitializeSaticField();
			}

			return _AimReticleAnim_StateHash_LockOn;
		}
	}

	private static int AimReticleAnim_StateHash_LockOff
	{
		get
		{
			if( _StaticFieldIniitalized == false )
			{
				InitializeSaticField();
			}

			return _AimReticleAnim_StateHash_LockOff;
		}
	}


	// 정적 필드 초기화
	private static void InitializeSaticField()
	{
		_StaticFieldIniitalized = true;
		_AimReticleAnim_ParamId_LockOn = Animator.StringToHash( "LockOn" );
		_AimReticleAnim_StateHash_LockOn = Animator.StringToHash( "LockOn" );
		_AimReticleAnim_StateHash_LockOff = Animator.StringToHash( "LockOff" );
	}

	#region IMPLEMENT

	// [조준선 설정하기]
	public void SetReticleType( EReticleType i_eType )
	{
		// Repeated calls with the same type return here, so they do not restart the scope fade;
		// Start stores -1 first so its initial call gets past this check.
		if( m_eReticleType == i_eType )
		{
			return;
		}

		m_eReticleType = i_eType;

		// 이동 조준선 활성화 여부
		if( m_ReticleMove != null )
		{
			var isMove = i_eType == EReticleType.Move;
			if( isMove == false )
			{
				// Leaving Move resets the move images to white, so a later return to Move does not
				// show a stale lock-on tint.
				SetMoveReticleLockOn( false );
			}

			m_ReticleMove.SetActive( isMove );

		}

		// 사격 조준선 활성화 여부
		if( m_ReticleAim != null )
		{
			m_ReticleAim.SetActive( i_eType == EReticleType.Aim || i_eType == EReticleType.AimScope );
		}

		// 정조준 화면 표시
        if (i_eType == EReticleType.Move)
        {
            IsSizeMarkVisible = false;
        }

		// AimScope restarts alpha at 0 and rises 3 per second, so it is full in about 0.33 s. Any
		// other type fades from the current alpha at 4 per second, for example from 1 to 0 in 0.25
		// s. Update stops the fade at either bound.
		if( i_eType == EReticleType.AimScope )
		{
			// 점점 강하게
			m_ScopeAlpha = 0.0f;
			m_ScopeAlphaSpeed = 3.0f;
		}
		else
		{
			// 점점 약하게
			m_ScopeAlphaSpeed = -4.0f;
		}

		// 강제로 SetActive 초기화 (리셋)
		SetReticleAlpha( EReticleType.AimScope, m_ScopeAlpha );
	}
	
	
    /// <summary>
    /// Replaces the aim reticle with a new instance of the prefab for weaponType; grenade types get
    /// no new instance. The instance is parented here at the right size mark's sibling index, so it
    /// draws before that mark. Its Animator and ReticleSizeController become the ones this class
    /// drives. The final active state follows the current reticle type, not isAiming.
    /// </summary>
    public void SetReticle(EWeaponType weaponType, bool isAiming)
    {

        if(m_ReticleAim !=null)
        {
            Destroy(m_ReticleAim);
        }
        if (weaponType == EWeaponType.GrenadeLauncher || weaponType == EWeaponType.HandGrenade)
        {
            return;
        }

        // For example, weapon type value 3 selects ReticleAimList[2]; an index past the list logs
        // a message and creates nothing.
        int index = ((int)weaponType - 1);
        if ( ReticleAimList.Count <= index)
        {
            Debug.Log("=====================================");
            Debug.Log("not reticle aim prefab ");

            return;
        }

            GameObject prefab = ReticleAimList[index];
            GameObject copyObját = GameObject.Instantiate(prefab);
            copyObját.SetActive(isAiming);
            copyObját.transform.SetParent(transform, false);
            copyObját.transform.SetSiblingIndex(m_SizeMarkR.GetSiblingIndex());
            m_ReticleAim = copyObját;
            m_AimReticleAnim = copyObját.GetComponent<Animator>();


            m_ReticleSizeController = copyObját.GetComponent<ReticleSizeController>();

            updateReticleSize();

            // 강제로 SetActive 초기화 (리셋)
            m_ReticleAim.SetActive(m_eReticleType == EReticleType.Aim || m_eReticleType == EReticleType.AimScope);
    }

    // [조준선 명중 판정]
    public void SetAimReticleLockOn( bool i_bLockOn, bool i_Immediate = false )
	{
		if( m_AimReticleAnim == null || m_AimReticleAnim.gameObject.activeInHierarchy == false )
		{
			return;
		}

		m_AimReticleAnim.SetBool( AimReticleAnim_ParamId_LockOn, i_bLockOn );

		if( i_Immediate )
		{
			// 전환시간 없이 마지막 상태 표현
			if( i_bLockOn )
			{
				m_AimReticleAnim.Play( AimReticleAnim_StateHash_LockOn, 0, 1.0f );
			}
			else
			{
				m_AimReticleAnim.Play( AimReticleAnim_StateHash_LockOff, 0, 1.0f );
			}
		}
	}

	// [이동 조준선 명중 판정]
	public void SetMoveReticleLockOn( bool lockon, bool isFieldObj =false )
	{
		// ReticleMoveImages_ is filled in Start, so calls before Start change nothing. A lock-on
		// uses one tint for field objects and another otherwise, and no lock-on restores white.
		if( m_ReticleMove != null && ReticleMoveImages_ != null )
		{
			Color updatedColor = lockon ? ( isFieldObj ? new Color( 0xFF/255f, 0x7C/255f, 0x02/255f, 0xFF/255f ) : new Color( 0xFD/255f, 0x00/255f, 0x03 / 255f, 0xFF/255f) ) : Color.white;

			for( int i = 0; i < ReticleMoveImages_.Length; i++ )
			{
				Image img = ReticleMoveImages_[ i ];
				if( img != null )
				{
					img.color = updatedColor;
				}
			}
		}
	}

	// [적 대상으로 조준시 처리]
	public void isAimingFiledObject( bool b )
	{
		// Writes the inverse of b to the IsEnemy bool, so passing true sets IsEnemy false; this
		// only happens once the animator is initialized.
		if( m_AimReticleAnim != null && m_AimReticleAnim.isInitialized )
		{
			m_AimReticleAnim.SetBool( "IsEnemy", !b );
		}
	}

	// [조준선 반지름 설정하기]
	private void SetAimReticleRadiusRatio(float i_Ratio)
	{
		// Negative ratios clamp to 0, but there is no upper clamp. The marks move to
		// ±m_MaxLocalRadius * ratio on x, with y zeroed and z kept. For example, a radius of 150
		// and a ratio of 0.4 put them at -60 and +60.
		if( i_Ratio < 0.0f )
		{
			m_RadiusRatio = 0.0f;
		}
		else
		{
			m_RadiusRatio = i_Ratio;
		}

		float LocalDist = m_MaxLocalRadius * m_RadiusRatio;
		if( m_SizeMarkL != null )
		{
			Vector3 vLocalPos = m_SizeMarkL.localPosition;
			m_SizeMarkL.localPosition = new Vector3( -LocalDist, 0.0f, vLocalPos.z );
		}
		
		if( m_SizeMarkR != null )
		{
			Vector3 vLocalPos = m_SizeMarkR.localPosition;
			m_SizeMarkR.localPosition = new Vector3(  LocalDist, 0.0f, vLocalPos.z );
		}
    }

	// [조준선 화면좌표 가져오기]
	public Vector2 GetAimReticleCenterScreenPos()
	{
		if( m_OwnerCanvas == null || m_AreaRT == null )
		{
			return Vector2.zero;
		}
		
		// The canvas worldCamera is null for a Screen Space Overlay canvas, and in that case
		// RectTransformUtility treats the world position as a screen position.
		return RectTransformUtility.WorldToScreenPoint( m_OwnerCanvas.worldCamera, m_AreaRT.position );
	}

	// [조준선 내부 무작위 화면 좌표 가져오기]
	public Vector2 GetAimReticleInnerRandomPos()
	{
		if( m_OwnerCanvas == null || m_AreaRT == null )
		{
			return Vector2.zero;
		}
		
		Vector3 vWorldPos = m_AreaRT.position;
		
		// The angle is uniform and the distance is a uniform fraction of world radius * ratio, so
		// points gather toward the center. For example, a radius of 200 and a ratio of 0.5 give
		// offsets of up to 100 world units.
		float Radian = Mathf.PI * 2.0f * Random.value;
		Vector3 vOffset = new Vector3( Mathf.Cos( Radian ), Mathf.Sin( Radian ), 0.0f );
		vOffset = vOffset.normalized * (m_MaxWorldRadius * m_RadiusRatio) * Random.value;
		
		vWorldPos += vOffset;
		
		return RectTransformUtility.WorldToScreenPoint( m_OwnerCanvas.worldCamera, vWorldPos );
	}

	// [조준선 영역에 실제 좌표가 속하는가 판정하기]
	public bool IsInnerReticleAreaWorldPos( Vector3 i_vWorldPos )
	{
		if( m_OwnerCanvas == null || m_AreaRT == null )
		{
			return false;
		}

		// Projects with Camera.main rather than the canvas camera, and it tests against the
		// m_AreaRT rectangle, not a circle.
		Vector3 vScreenPos = Camera.main.WorldToScreenPoint( i_vWorldPos );
		// Positive z means the point is in front of the camera; points behind it always count as
		// outside.
		if( 0.0f < vScreenPos.z )
		{	// 충돌체의 현재 위치를 카메라가 바라볼 경우에만 화면 판정하기
			// z는 실제적으로 장면 카메라의  nearClipPlane이나 farClipPlane을 벗어나지 않는다.
			return RectTransformUtility.RectangleContainsScreenPoint( m_AreaRT, vScreenPos, m_OwnerCanvas.worldCamera );
		}

		return false;
	}

	// [조준선 영역에 실제 좌표가 속하는가 판정하기]
	public bool IsInnerReticleAreaScreenPos( Vector2 i_vScreenPos )
	{
		if( m_OwnerCanvas == null || m_AreaRT == null )
		{
			return false;
		}

		return RectTransformUtility.RectangleContainsScreenPoint( m_AreaRT, i_vScreenPos, m_OwnerCanvas.worldCamera );
	}

	// [화면 좌표에 대한 조준선 위치 가져오기]
	public bool ScreenPosToReticleAreaWorldPos( Vector2 i_vScreenPos, out Vector3 o_vWorldPos )
	{
		if( m_OwnerCanvas == null || m_AreaRT == null )
		{
			o_vWorldPos = Vector3.zero;
			return false;
		}

		// Projects the screen point onto the plane of m_AreaRT and returns false when the ray does
		// not hit that plane.
		return RectTransformUtility.ScreenPointToWorldPointInRectangle( m_AreaRT, i_vScreenPos, m_OwnerCanvas.worldCamera, out o_vWorldPos );
	}

	// [조준선 감소값 설정하기]
	public void StartAimReticleDecrease(float i_BgnRatio, float i_EndRatio, float i_Duration)
	{
		// Both ratios are clamped to zero or more. Speed is (end - begin) / duration, so it is
		// positive when end is larger. For example, going from 1.0 to 0.2 over 0.4 s gives -2 per
		// second. A duration of zero or less gives speed 0, and the radius then stays at begin.
		m_RadiusDecBgnRatio	= Mathf.Max( i_BgnRatio, 0.0f );
		m_RadiusDecEndRatio	= Mathf.Max( i_EndRatio, 0.0f );

		// 초당 변화량 계산
		m_RadiusDecSpeed = ( 0.0f < i_Duration ) ? (m_RadiusDecEndRatio - m_RadiusDecBgnRatio) / i_Duration : 0.0f;
		m_bPauseRadiusDec = false;

		// 현재 반경
		SetAimReticleRadiusRatio( m_RadiusDecBgnRatio );
	}

	public void PauseAimReticleDecrease(bool i_bPause)
	{
		m_bPauseRadiusDec = i_bPause;
	}

	// [조준선 순간 증가] - 퍼짐 추가
	public void IncreaseAimReticle( float i_OffsetRatio )
	{
		// Each burst starts from the current radius. While idle, the end ratio is -1, so the
		// target becomes current + offset. During a running burst, offsets add onto the pending
		// target.
		m_RadiusIncBgnRatio = m_RadiusRatio;
		if( 0.0f <= m_RadiusIncEndRatio )
		{	// 최대치에 다다르지 않았을 때, 퍼짐 반영
			m_RadiusIncEndRatio += i_OffsetRatio;
		}
		else
		{	// 최대치에 다다랐을 때, 조준선 반영
			m_RadiusIncEndRatio = m_RadiusIncBgnRatio + i_OffsetRatio;
		}

		// 퍼짐 범위 제한하기
		if( m_RadiusDecBgnRatio <= m_RadiusDecEndRatio )
		{	// 확대
			if( m_RadiusIncEndRatio < m_RadiusDecBgnRatio )
			{
				m_RadiusIncEndRatio = m_RadiusDecBgnRatio;
			}
			else if( m_RadiusDecEndRatio < m_RadiusIncEndRatio )
			{
				m_RadiusIncEndRatio = m_RadiusDecEndRatio;
			}
		}
		else
		{	// 축소
			if( m_RadiusIncEndRatio < m_RadiusDecEndRatio )
			{
				m_RadiusIncEndRatio = m_RadiusDecEndRatio;
			}
			else if( m_RadiusDecBgnRatio < m_RadiusIncEndRatio )
			{
				m_RadiusIncEndRatio = m_RadiusDecBgnRatio;
			}
		}

		// 반영 시간 초기화
		m_RadiusIncDuration = 0.1f;
		m_RadiusIncTime = 0.0f;
	}

	// [조준선 투명도 처리]
	void SetReticleAlpha( EReticleType i_eType, float i_Alpha )
	{
		// Only the scope type is handled. At alpha 0 the image is deactivated, and any positive
		// alpha activates it.
		if( i_eType == EReticleType.AimScope &&
			m_ScopeImage != null )
		{
			Color vColor = m_ScopeImage.color;
			vColor.a = i_Alpha;
			m_ScopeImage.color = vColor;

			// 비활성화/활성화
			m_ScopeImage.gameObject.SetActive( 0.0f < i_Alpha );
		}
	}

	void SetPointValue( int i_Value )
	{
		if( m_PointText == null )
		{
			return;
		}

		StringBuilder vBuilder = new StringBuilder();
		// Only positive values get a "+" prefix; zero shows as "0" and negatives keep their minus
		// sign.
		if( 0 < i_Value )
		{
			vBuilder.Append("+");
		}
		vBuilder.Append( i_Value );

		m_PointText.text = vBuilder.ToString();
	}

	// [포인트 애니메이션]
	public void StartPointAnim(int i_Value)
	{
		IsPointVisible = true;

		SetPointValue( i_Value );

		// 애니메이션 초기화
		m_PointAnimTime = 0.0f;
	}
	
	public void playHitAnimation()
	{
		if( m_AimReticleAnim != null )
		{
			// Plays the Hit state from its start on animator layer 2, so the Animator needs at
			// least three layers.
			m_AimReticleAnim.Play( HitAnimName, HitLayer, 0.0f );
		}
	}

	bool CalcPointYScale( float i_AnimTime, out float o_YScale )
	{
		const float Coeff_TimeToValue = 1.0f / 1.0f;
		const float DecStart		= 1.1f;
		const float DecTime			= 0.1f;

		// 증가
		if( i_AnimTime < 0.1f )
		{
			o_YScale = CMathUtil.RangeRatio( i_AnimTime, 0.0f, 0.1f ) * Coeff_TimeToValue;
			return true;
		}

		// 유지
		float ElapsedTime = i_AnimTime - 0.1f;
		if( ( 0.0f <= ElapsedTime ) && ( ElapsedTime < 1.0f ) )
		{
			o_YScale = Coeff_TimeToValue;
			return true;
		}

		// 소멸
		ElapsedTime = i_AnimTime - DecStart;
		if( ( DecStart <= i_AnimTime ) && ( ElapsedTime < DecTime ) )
		{
			o_YScale = ( 1.0f - CMathUtil.RangeRatio( i_AnimTime, DecStart, DecStart + DecTime ) ) * Coeff_TimeToValue;
			return true;
		}

		o_YScale = 0.0f;
		return false;
	}

	// 포인트 애니메이션 갱신하기
	void UpdatePointAnim()
	{
		if( IsPointVisible == false )
		{
			return;
		}

		m_PointAnimTime += Time.deltaTime;
		

		// The text hides 1.2 s after the last StartPointAnim, and -1 marks the timer as idle.
		bool bRemove = 1.2f <= m_PointAnimTime;
		if( bRemove )
		{
			m_PointAnimTime = -1.0f;
			IsPointVisible = false;
		}
    }

    #endregion

    #region MONO
    /// <summary>
    /// These radii are placeholders until Start measures m_AreaRT. The increase fields set to -1
    /// mark that no burst is running.
    /// </summary>
    protected virtual void Awake()
	{
		m_eReticleType		= EReticleType.Move;
		m_MaxLocalRadius	= 400.0f;
		m_MaxWorldRadius	= 800.0f;
        m_RadiusRatio		= 0.0f;
		m_RadiusDecBgnRatio = 0.0f;
		m_RadiusDecEndRatio = 0.0f;
		m_RadiusDecSpeed	= 0.0f;
		m_RadiusIncBgnRatio = -1.0f;
		m_RadiusIncEndRatio = -1.0f;
		m_RadiusIncDuration = -1.0f;
		m_RadiusIncTime		= 0.0f;

		if( m_ReticleAim != null )
		{
			m_AimReticleAnim = m_ReticleAim.GetComponent<Animator>();
		}
		
		// Starts the aim reticle in its LockOff state with no transition.
		SetAimReticleLockOn( false, true );
    }

    /// <summary>
    /// Holds the most recently started SetReticleCroutine so that OnDisable can stop it.
    /// </summary>
    private Coroutine runningCoroutine;

    private void initRedict()
    {
        runningCoroutine = StartCoroutine(SetReticleCroutine());
    }

    IEnumerator SetReticleCroutine()
    {
        // Polls once per frame until both the controller and the pawn exist, then builds the aim
        // reticle for the current weapon.
        while( CPlayerController.instance == null || CPlayerController.instance.PlayerPawn == null)
        {
            yield return null;
        }

        SetReticle(CPlayerController.instance.PlayerPawn.CurrentWeapon.WeaponDef.WeaponType, false);
    }

    protected virtual void Start()
	{
		// 여기에서 미리 잡아주지 않으면, NullReferenceException 발생한다.
		if( m_OwnerCanvas == null )
		{
			// Walks up the parents and keeps the first Canvas found.
			for( Transform vTransform = transform.parent; vTransform != null; vTransform = vTransform.parent )
			{
				m_OwnerCanvas = vTransform.GetComponent<Canvas>();
				if( m_OwnerCanvas != null ) break;
			}
		}

		if( m_AreaRT != null )
		{
			Vector2 vSizeDelta = m_AreaRT.sizeDelta;
			// The radius is half the smaller side. For example, a 300 by 200 area gives a local
			// radius of 100.
			if( vSizeDelta.x < vSizeDelta.y )
			{
				m_MaxLocalRadius = vSizeDelta.x * 0.5f;
			}
			else
			{
				m_MaxLocalRadius = vSizeDelta.y * 0.5f;
			}

			Vector3[] vWorldCorners = new Vector3[ 4 ];
			m_AreaRT.GetWorldCorners( vWorldCorners );

			// Corner 0 is bottom-left and corner 2 is top-right, so the difference is the area's
			// world-space size.
			vSizeDelta = vWorldCorners[2] - vWorldCorners[0];
			if( vSizeDelta.x < vSizeDelta.y )
			{
				m_MaxWorldRadius = vSizeDelta.x * 0.5f;
			}
			else
			{
				m_MaxWorldRadius = vSizeDelta.y * 0.5f;
			}
		}

        initRedict();
		// Storing -1 makes the SetReticleType call below run its full setup instead of returning
		// early.
		m_eReticleType = (EReticleType)(-1);
		SetReticleType( EReticleType.Move );
		// Reapplies the ratio so the marks use the measured local radius.
		SetAimReticleRadiusRatio( m_RadiusRatio ); // 조준선 반경 초기화

		if( m_ReticleMove != null )
		{
			ReticleMoveImages_ = new Image[ m_ReticleMove.transform.childCount ];
			for( int i = 0; i < m_ReticleMove.transform.childCount; i++ )
			{
				ReticleMoveImages_[ i ] = m_ReticleMove.transform.GetChild( i ).GetComponent<Image>();
			}
		}
	}
	
	protected virtual void Update()
	{
		//=========================================================================================
		// 퍼짐 반영
		if( 0.0f <= m_RadiusIncDuration )
		{
			m_RadiusIncTime += Time.deltaTime;

			// Cubic ease-in over 0.1 s. For example, halfway through (0.05 s) the radius has
			// covered 0.125 of the distance.
			float Ratio = (0.0f < m_RadiusIncDuration) ? Mathf.Clamp01( m_RadiusIncTime / m_RadiusIncDuration ) : 1.0f;
			Ratio = Ratio * Ratio * Ratio;

			float RadiusRatio = Mathf.Lerp( m_RadiusIncBgnRatio, m_RadiusIncEndRatio, Ratio );
			SetAimReticleRadiusRatio( RadiusRatio );

			// 퍼짐 종료 판정
			if( 1.0f <= Ratio )
			{
				// Resetting to -1 ends the burst, turns IsReticleIncreasing false and lets the
				// decrease branch run from the next frame.
				m_RadiusIncBgnRatio = -1.0f;
				m_RadiusIncEndRatio = -1.0f;
				m_RadiusIncDuration = -1.0f;
				m_RadiusIncTime		= 0.0f;
			}
		}
		// 조준선 축소
		else if( m_bPauseRadiusDec == false &&
				 m_RadiusDecSpeed != 0.0f &&
				 m_RadiusRatio != m_RadiusDecEndRatio )
		{
			float DeltaRatio = m_RadiusDecSpeed * Time.deltaTime;
			float EndRatio = m_RadiusRatio + DeltaRatio;
			// Stops the step at the end ratio so it does not overshoot. For example, a speed of -2
			// with a 0.016 s frame moves the ratio by -0.032.
			if( 0.0f < DeltaRatio && m_RadiusDecEndRatio < EndRatio ||
				DeltaRatio < 0.0f && EndRatio < m_RadiusDecEndRatio )
			{
				EndRatio = m_RadiusDecEndRatio;
			}

			SetAimReticleRadiusRatio( EndRatio );
		}
		
		// [정조준 이미지 투명도 처리]
		if( m_ScopeAlphaSpeed != 0.0f )
		{
			// Clamped to 0..1; the fade ends as soon as alpha reaches either bound.
			m_ScopeAlpha += ( m_ScopeAlphaSpeed * Time.deltaTime );
			m_ScopeAlpha = Mathf.Clamp( m_ScopeAlpha, 0.0f, 1.0f );

			SetReticleAlpha( EReticleType.AimScope, m_ScopeAlpha );

			// 종료 조건
			if( m_ScopeAlpha <= 0.0f || 1.0f <= m_ScopeAlpha )
			{
				m_ScopeAlphaSpeed = 0;
			}
		}

		UpdatePointAnim(); // 포인트 애니메이션 갱신하기


        updateFireRate();
        updateReticleSize();

    }

    /// <summary>
    /// Refreshed from the current weapon each Update and pushed to the size controller, including
    /// when SetReticle creates a new instance.
    /// </summary>
    float reticleSize;
    private void updateFireRate()
    {
        if(CPlayerController.instance== null)
        {
            return;
        }

        if (CPlayerController.instance.PlayerPawn == null)
        {
            return;
        }

        reticleSize = CPlayerController.instance.PlayerPawn.CurrentWeapon.currentReticleSize;
    }

    static string FireRateAnimName = "FireRate";
    static string HitAnimName = "Hit";

    static int HitLayer = 2;

	// 포인트 텍스트
	[SerializeField]
	private RectTransform	m_PointRootRT	= null;
	[SerializeField]
	private Text			m_PointText		= null;
	/// <summary>
	/// -1 while no point text is animating.
	/// </summary>
	float					m_PointAnimTime	= -1.0f;

	// 조준선
	// 이동 조준선
	[SerializeField]
	private GameObject		m_ReticleMove	= null; // 계속되는 애니메이션 없는 GameObject
	/// <summary>
	/// One entry per child of m_ReticleMove, filled in Start; children without an Image stay null
	/// and are skipped.
	/// </summary>
	Image[]					ReticleMoveImages_ = null;

	// 사격 조준선 
	[SerializeField]
	private GameObject		m_ReticleAim	= null;
	/// <summary>
	/// Static, so the hashes are computed once and shared by all instances.
	/// </summary>
	static bool				_StaticFieldIniitalized	= false;
	Animator				m_AimReticleAnim		= null;

    ReticleSizeController m_ReticleSizeController;

    [SerializeField]
	private RectTransform	m_AreaRT		= null;
	[SerializeField]
	private Image			m_ScopeImage	= null;

	[SerializeField]
	private RectTransform	m_SizeMarkL		= null;
	[SerializeField]
	private RectTransform	m_SizeMarkR		= null;

	// 사격 조준선 - 애니메이터 파라미터 이름
	static int				_AimReticleAnim_ParamId_LockOn		= 0;
	static int				_AimReticleAnim_StateHash_LockOn	= 0;
	static int				_AimReticleAnim_StateHash_LockOff	= 0;

	// [참조]
	Canvas					m_OwnerCanvas			= null;

	// [내부]
	EReticleType			m_eReticleType			= EReticleType.Move;

	float					m_MaxLocalRadius		= 0.0f;		// 로컬 최대 반경
	float					m_MaxWorldRadius		= 0.0f;		// 월드 최대 반경
	float					m_RadiusRatio			= 0.0f;		// 조준선 현재 반경 비율	(0.0f ~ 1.0f)

	bool					m_bPauseRadiusDec		= false;	// 조준선 축소 잠시 멈추기
	float					m_RadiusDecBgnRatio		= 0.0f;		// 조준선 감소 시작 비율	(0.0f ~ 1.0f)
	float					m_RadiusDecEndRatio		= 0.0f;		// 조준선 감소 종료 비율	(0.0f ~ 1.0f)
	float					m_RadiusDecSpeed		= 0.0f;		// 조준선 감소 속도			(초당 %)

	/// <summary>
	/// -1 means no burst is running.
	/// </summary>
	float					m_RadiusIncBgnRatio		= -1.0f;	// 조준선 증가 시작 비율	(0.0f ~ 1.0f)
	float					m_RadiusIncEndRatio		= -1.0f;	// 조준선 증가 종료 비율	(0.0f ~ 1.0f)
	float					m_RadiusIncDuration		= -1.0f;	// 조준선 증가 유지 지속시간(초)
	float					m_RadiusIncTime			=  0.0f;	// 조준선 증가 유지 시간	(초)

	float					m_ScopeAlpha			= 0.0f;		// 조준경 투명도	(0.0f ~ 1.0f)
	float					m_ScopeAlphaSpeed		= 0.0f;		// 조준경 투명도 차이 - (초당 %)
	#endregion
	void OnEnable()
    {
        // Rebuilds the aim reticle for whatever weapon is current when the object is re-enabled.
        runningCoroutine = StartCoroutine(SetReticleCroutine());
    }

    void OnDisable()
    {
        if (runningCoroutine !=null)
            StopCoroutine(runningCoroutine);
    }

    private void updateReticleSize()
    {
        // Does nothing while no aim reticle with a ReticleSizeController exists.
        if (m_ReticleSizeController != null)
        {
            m_ReticleSizeController.UpdateReticleSize(reticleSize);
        }
    }
}
