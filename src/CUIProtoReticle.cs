/*
 * Drives a HUD reticle: SetMode hides everything, shows the one static reticle matching the stored
 * weapon type, or shows the scalable reticle whose size SetScalableReticleScale interpolates. The
 * other methods map between world, screen and reticle-area coordinates through the owning canvas's
 * worldCamera, and Start finds that canvas among the ancestors when none was assigned. Until a
 * canvas is known, those queries return zero or false.
 */
using UnityEngine;

public class CUIProtoReticle : MonoBehaviour
{
	[SerializeField]
	private RectTransform m_ReticleAreaRT;		// レティクル有効領域.
	[SerializeField]
	private RectTransform m_ScalableReticleRT;	// 開閉レティクル.
	[SerializeField]
	private RectTransform m_ReticleRT_Assault;	// 静的レティクル：アサルトライフル.
	[SerializeField]
	private RectTransform m_ReticleRT_Shotgun;	// 静的レティクル：ショットガン.
	[SerializeField]
	private RectTransform m_ReticleRT_Handgun;	// 静的レティクル：拳銃.
	[SerializeField]
	private RectTransform m_ReticleRT_RocketLauncher;	// 静的レティクル：ランチャー.
	[SerializeField]
	private RectTransform m_ReticleRT_HandGrenade;      // 静的レティクル：グレネード.
    [SerializeField]
    private RectTransform m_ReticleRT_GrenadeLauncher;  // 静的レティクル：グレネードランチャー.
    [SerializeField]
    private RectTransform m_ReticleRT_SniperRifle;      // 静的レティクル：スナイパーライフル.
    [SerializeField]
    private RectTransform m_ReticleRT_SubmachineGun;    // 静的レティクル：サブマシンガン.
    [SerializeField]
	private float m_MaxScalableReticleRectScale;	// 開閉レティクル RectTransform最大スケール.
	[SerializeField]
	private float m_MinScalableReticleRectScale;	// 開閉レティクル RectTransform最小スケール.

	/// <summary>
	/// If left null, Start fills it with the nearest ancestor Canvas; the setter lets callers
	/// assign it directly.
	/// </summary>
	private Canvas m_OwnerCanvas;					// このレティクルを所持しているCanvas.
	/// <summary>
	/// Awake sets Invisible without calling SetMode, so the reticle objects keep their scene state
	/// until SetMode is first called.
	/// </summary>
	private EMode m_eMode;							// レティクルモード.
	/// <summary>
	/// Starts as Unknown, which matches no static reticle. SetWeaponType re-applies visibility only
	/// in Static mode, so a type set in another mode takes effect at the next SetMode(Static).
	/// </summary>
	private EWeaponType m_eWeaponType;				// 武器種別.
	/// <summary>
	/// Negative input is raised to 0 but values above 1 are kept; the drawn scale still stops at
	/// the maximum because Mathf.Lerp clamps its factor.
	/// </summary>
	private float m_ReticleScale;					// レティクルサイズ率（0.0f～1.0f：開閉レティクル用）.

	// Canvasプロパティ.
	public Canvas OwnerCanvas
	{
		get{ return m_OwnerCanvas; }
		set{ m_OwnerCanvas = value; }
	}
	// レティクル有効領域.
	public RectTransform ReticleAreaRT
	{
		get{ return m_ReticleAreaRT; }
	}

	// 開閉レティクル 表示.
	private void SetVisible_ScalableReticle( bool i_bVisible )
	{
		// 開閉レティクル.
		if( m_ScalableReticleRT != null )
		{
			m_ScalableReticleRT.gameObject.SetActive( i_bVisible );
		}
	}
	// 静的レティクル 表示.
	private void SetVisible_StaticReticle( EWeaponType i_eWeapon, bool i_bVisible )
	{
		// Types without a case, including Unknown, change nothing, and unassigned reticle fields
		// are skipped.
		switch( i_eWeapon )
		{
		case EWeaponType.AssaultRifle:
			if( m_ReticleRT_Assault != null )
			{
				m_ReticleRT_Assault.gameObject.SetActive( i_bVisible );
			}
			break;
		case EWeaponType.Shotgun:
			if( m_ReticleRT_Shotgun != null )
			{
				m_ReticleRT_Shotgun.gameObject.SetActive( i_bVisible );
			}
			break;
		case EWeaponType.Handgun:
			if( m_ReticleRT_Handgun != null )
			{
				m_ReticleRT_Handgun.gameObject.SetActive( i_bVisible );
			}
			break;
		case EWeaponType.RocketLauncher:
			if( m_ReticleRT_RocketLauncher != null )
			{
				m_ReticleRT_RocketLauncher.gameObject.SetActive( i_bVisible );
			}
			break;
		case EWeaponType.HandGrenade:
			if( m_ReticleRT_HandGrenade != null )
			{
				m_ReticleRT_HandGrenade.gameObject.SetActive( i_bVisible );
			}
			break;
		case EWeaponType.GrenadeLauncher:
			if( m_ReticleRT_GrenadeLauncher != null )
			{
				m_ReticleRT_GrenadeLauncher.gameObject.SetActive( i_bVisible );
			}
			break;
		case EWeaponType.SniperRifle:
			if( m_ReticleRT_SniperRifle != null )
			{
				m_ReticleRT_SniperRifle.gameObject.SetActive( i_bVisible );
			}
			break;
		case EWeaponType.SubmachineGun:
			if( m_ReticleRT_SubmachineGun != null )
			{
				m_ReticleRT_SubmachineGun.gameObject.SetActive( i_bVisible );
			}
			break;
		}
	}
	// モードを設定する.
	public void SetMode( EMode i_eMode)
	{
		// モードを設定する.
		m_eMode = i_eMode;

		// モードにより処理を分ける.
		switch( i_eMode )
		{
		case EMode.Invisible :
			// 全てのレティクルを不可視にする.
			SetVisible_ScalableReticle( false );
			SetVisible_StaticReticle( EWeaponType.AssaultRifle, false );
			SetVisible_StaticReticle( EWeaponType.Shotgun, false );
			SetVisible_StaticReticle( EWeaponType.Handgun, false );
			SetVisible_StaticReticle( EWeaponType.RocketLauncher, false );
			SetVisible_StaticReticle( EWeaponType.HandGrenade, false );
			SetVisible_StaticReticle( EWeaponType.GrenadeLauncher, false );
			SetVisible_StaticReticle( EWeaponType.SniperRifle, false );
            SetVisible_StaticReticle( EWeaponType.SubmachineGun, false );
            break;

		// Passes true only for the stored weapon type, so at most one static reticle shows, and
		// none while the type is Unknown.
		case EMode.Static :
			// 開閉レティクルを不可視.
			SetVisible_ScalableReticle( false );
			// 武器種別に対応する静的レティクルのみ可視.
			SetVisible_StaticReticle( EWeaponType.AssaultRifle, ( m_eWeaponType == EWeaponType.AssaultRifle ) );
			SetVisible_StaticReticle( EWeaponType.Shotgun, ( m_eWeaponType == EWeaponType.Shotgun ) );
			SetVisible_StaticReticle( EWeaponType.Handgun, ( m_eWeaponType == EWeaponType.Handgun ) );
			SetVisible_StaticReticle( EWeaponType.RocketLauncher, ( m_eWeaponType == EWeaponType.RocketLauncher ) );
			SetVisible_StaticReticle( EWeaponType.HandGrenade, ( m_eWeaponType == EWeaponType.HandGrenade ) );
			SetVisible_StaticReticle( EWeaponType.GrenadeLauncher, ( m_eWeaponType == EWeaponType.GrenadeLauncher ) );
			SetVisible_StaticReticle( EWeaponType.SniperRifle, ( m_eWeaponType == EWeaponType.SniperRifle ) );
			SetVisible_StaticReticle( EWeaponType.SubmachineGun, (m_eWeaponType == EWeaponType.SubmachineGun));
            break;

		case EMode.Scalable :
			// 開閉レティクルを可視化.
			SetVisible_ScalableReticle( true );
			// 静的レティクルを不可視.
			SetVisible_StaticReticle( EWeaponType.AssaultRifle, false );
			SetVisible_StaticReticle( EWeaponType.Shotgun, false );
			SetVisible_StaticReticle( EWeaponType.Handgun, false );
			SetVisible_StaticReticle( EWeaponType.RocketLauncher, false );
			SetVisible_StaticReticle( EWeaponType.HandGrenade, false );
			SetVisible_StaticReticle( EWeaponType.GrenadeLauncher, false );
			SetVisible_StaticReticle( EWeaponType.SniperRifle, false );
			SetVisible_StaticReticle( EWeaponType.SubmachineGun, false );

			break;
		}
	}
	// 開閉レティクルの開き状態を設定する. [0.0f～1.0f].
	public void SetScalableReticleScale( float i_Scale )
	{
		// Only the lower bound is enforced here. Example: with min 0.5 and max 1.5, an input of
		// 0.5 gives an x and y scale of 1.0, and an input of 2 gives 1.5.
		if( i_Scale < 0.0f ) i_Scale = 0.0f;

		// レティクル開き状態を保存する.
		m_ReticleScale = i_Scale;

		// 開閉レティクルが設定されていれば処理を行う.
		if( m_ScalableReticleRT != null )
		{
			// スケールを線形補間する.
			float newScale = Mathf.Lerp( m_MinScalableReticleRectScale, m_MaxScalableReticleRectScale, m_ReticleScale );
			// 現在のスケールを取得.
			Vector3 newScaleV = m_ScalableReticleRT.localScale;
			// スケールを設定する.
			newScaleV.x = newScale;
			// z keeps its current value; only x and y follow the interpolated scale.
			newScaleV.y = newScale;
			m_ScalableReticleRT.localScale = newScaleV;
		}
	}
	// 現在装備中の武器の武器種別を設定する.
	public void SetWeaponType( EWeaponType i_eType )
	{
		// 武器種別を保存する.
		m_eWeaponType = i_eType;

		// モードが静的だったら表示を切り替える.
		if( m_eMode == EMode.Static )
		{
			// モードを設定.
			SetMode( m_eMode );
		}
	}
	// 有効領域の中心Screen座標を取得する.
	public Vector2 GetReticleAreaCenterScreenPosition()
	{
		// Canvasが設定されていなければ何もしない.
		if( m_OwnerCanvas == null ) return Vector2.zero;

		// スクリーン座標に変換する.
		return RectTransformUtility.WorldToScreenPoint( m_OwnerCanvas.worldCamera, m_ReticleAreaRT.position );
	}
	// 開閉レティクルのインナー領域のScreen座標を取得する.
	public Vector2 GetScalableReticleInnerScreenPosition( bool i_bForceCenter )
	{
		// Canvasが設定されていないか、開閉レティクルが設定されていなければ何もしない.
		if( m_OwnerCanvas == null || m_ScalableReticleRT == null ) return Vector3.zero;

		// ワールド領域開閉レティクル座標を取得する.
		Vector3 dstWPos = m_ScalableReticleRT.position;

		// 強制センターで無いなら.
		if( !i_bForceCenter )
		{
			// ランダムでずらす処理を行う.
			Vector3[] posArray = new Vector3[4];
			// GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so corner 2
			// minus corner 0 on x is the world-space width, and half of it is the largest offset.
			m_ScalableReticleRT.GetWorldCorners( posArray );
			// 中心から左側のポジション(幅半分のオフセット値).
			float lenDir = ( posArray[2].x - posArray[0].x ) / 2.0f;
			// 方向を求める.
			float angle = 2 * Mathf.PI * Random.value;
			// A random angle and a radius of half-width times Random.value give a point inside
			// that circle; because the radius rather than the area is uniform, points gather near
			// the centre. Example: a width of 100 and a Random.value of 0.4 give an offset of 20
			// units.
			Vector3 dir = new Vector3( Mathf.Cos( angle ), Mathf.Sin( angle ), 0 );
			// 正規化.
			dir.Normalize();
			// 向きにランダム値を足してオフセット値とする.
			dir *= lenDir * Random.value;
			// ワールド座標をオフセットする.
			dstWPos = dstWPos + dir;
		}

		// When i_bForceCenter is true, dstWPos is still the reticle's own centre.
		return RectTransformUtility.WorldToScreenPoint( m_OwnerCanvas.worldCamera, dstWPos );
	}
	// 座標がレティクル有効領域内にあるかどうかを取得する(World空間).
	public bool IsInReticleAreaWorldPos( Vector3 i_vPos )
	{
		// Canvasが設定されていなければ何もしない.
		if( m_OwnerCanvas == null || m_ReticleAreaRT == null ) return false;

		// スクリーン座標系に変換.
		Vector3 scrPos = Camera.main.WorldToScreenPoint(i_vPos);

		// zが0以下なら範囲外とする.
		if( scrPos.z <= 0 )
		{
			// Camera.main projects the point; a z at or below zero lies at or behind that camera,
			// where the screen x and y do not describe a visible point, so it counts as outside.
			return false;
		}

		// The projection uses Camera.main while the area test uses the canvas's worldCamera, so
		// both have to map to the same screen.
		return RectTransformUtility.RectangleContainsScreenPoint( m_ReticleAreaRT, scrPos, m_OwnerCanvas.worldCamera );
	}
	// 座標がレティクル有効領域内にあるかどうかを取得する(Screen空間).
	public bool IsInReticleAreaScreenPos( Vector2 i_vPos )
	{
		// Canvasが設定されていなければ何もしない.
		if( m_OwnerCanvas == null || m_ReticleAreaRT == null ) return false;

		// The point is tested as given, with no depth check.
		return RectTransformUtility.RectangleContainsScreenPoint( m_ReticleAreaRT, i_vPos, m_OwnerCanvas.worldCamera );
	}

	// Screen空間座標がレティクル有効領域内にあるか判定し、Screen空間座標に対応するレティクル有効領域平面のワールド空間座標を取得する.
	public bool ScreenPosToReticleAreaWorldPos( Vector2 i_vScreenPos, out Vector3 o_vWorldPos )
	{
		// Canvasが設定されていなければ何もしない.
		if( m_OwnerCanvas == null || m_ReticleAreaRT == null )
		{
			// An out parameter has to be assigned on every path, so the failure path writes zero.
			o_vWorldPos = Vector3.zero;
			return false;
		}

		// Returns false when the screen ray misses the area's plane; otherwise o_vWorldPos is
		// where the ray meets that plane, whether or not it lies inside the rectangle.
		return RectTransformUtility.ScreenPointToWorldPointInRectangle( m_ReticleAreaRT, i_vScreenPos, m_OwnerCanvas.worldCamera, out o_vWorldPos );
	}

	// 開始.
	protected virtual void Awake()
	{
		// モードはInvisible.
		m_eMode = EMode.Invisible;
		// 武器種別は認識不能.
		m_eWeaponType = EWeaponType.Unknown;
		// レティクルサイズ率は最大.
		m_ReticleScale = 1;
	}
	// 初回更新.
	protected virtual void Start()
	{
		// Canvasが設定されていなければ親をさかのぼって探す.
		if( m_OwnerCanvas == null )
		{
			// The search starts at the parent, not at this object, and stops at the nearest
			// ancestor with a Canvas; if none exists the field stays null and the coordinate
			// queries return zero or false.
			for( Transform trans = this.transform.parent; trans != null; trans = trans.parent )
			{
				m_OwnerCanvas = trans.GetComponent<Canvas>();
				if( m_OwnerCanvas != null ) break;
			}
		}
	}
	// 更新
	protected virtual void Update()
	{
		
	}
	// モード.
	public enum EMode
	{
		Invisible = 0,	// 不可視.
		Static,			// 静的レティクル.
		Scalable,		// 拡大/縮小.
	};
}
