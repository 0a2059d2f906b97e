/*
 * Computes a weapon's displayed stats and writes them into UI text, either as one multi-line
 * block, as separate per-stat fields, or as differences marked with up and down arrows.
 * GetSpecParam and Set read the same values into a CStatusParam, preferring the player's weapon
 * data over the definition. Set keeps the result in m_StatusParam, which GetStatusParam exposes
 * and SetReinforceParam overwrites. The two-argument Set renders any CStatusParam, and in
 * difference mode it also drives the CUI_DiffObject arrows through SetDiffObject. A result of
 * CStatusParam.GetDiff can be passed to it to show how stats change.
 */
using UnityEngine;

using Pb;


public class CUI_WeaponStatusTexts : CMonoBehaviour
{
	// ステータスパラメータ構造体.
	public class CStatusParam
	{
		/// <summary>
		/// Nine float stats plus an integer deterioration level; Bullet1 and Bullet2 hold the
		/// magazine and spare ammo counts.
		/// </summary>
		public float m_Attack_Man;
		public float m_Attack_Obj;
		public float m_Weight;
		public float m_Bullet1;
		public float m_Bullet2;
		public float m_CollectionBulletRate;
		public float m_Distance;
		public float m_ShotRate;
		public float m_Burst;
		public int m_DeteriorationLevel = 0;


		public CStatusParam()
		{
			m_Attack_Man = 0.0f;
			m_Attack_Obj = 0.0f;
			m_Weight = 0.0f;
			m_Bullet1 = 0.0f;
			m_Bullet2 = 0.0f;
			m_CollectionBulletRate = 0.0f;
			m_Distance = 0.0f;
			m_ShotRate = 0.0f;
			m_Burst = 0.0f;
			m_DeteriorationLevel = 0;
		}
		
		public string DeteriorationLevelText
		{
			get{
				// Levels 0 and 1 have their own labels; every other value, including a negative
				// one that GetDiff can produce, gets the third label.
				switch( m_DeteriorationLevel )
				{
				case 0 : return "小";
				case 1 : return "中";
				default : return "大";
				}
			}
		}

		/// <summary>
		/// Subtracts the argument from this object field by field into a new object and leaves both
		/// inputs unchanged. With Attack_Man at 120 here and 100 in the argument, the result holds
		/// 20, and a stat that dropped comes out negative.
		/// </summary>
		public CStatusParam GetDiff( CStatusParam i_StatusParam )
		{
			CStatusParam returnParam = new CStatusParam();

			returnParam.m_Attack_Man = this.m_Attack_Man - i_StatusParam.m_Attack_Man;
			returnParam.m_Attack_Obj = this.m_Attack_Obj - i_StatusParam.m_Attack_Obj;
			returnParam.m_Weight = this.m_Weight - i_StatusParam.m_Weight;
			returnParam.m_Bullet1 = this.m_Bullet1 - i_StatusParam.m_Bullet1;
			returnParam.m_Bullet2 = this.m_Bullet2 - i_StatusParam.m_Bullet2;
			returnParam.m_CollectionBulletRate = this.m_CollectionBulletRate - i_StatusParam.m_CollectionBulletRate;
			returnParam.m_Distance = this.m_Distance - i_StatusParam.m_Distance;
			returnParam.m_ShotRate = this.m_ShotRate - i_StatusParam.m_ShotRate;
			returnParam.m_Burst = this.m_Burst - i_StatusParam.m_Burst;
			returnParam.m_DeteriorationLevel = this.m_DeteriorationLevel - i_StatusParam.m_DeteriorationLevel;

			return returnParam;
		}
	}

	// === ステータス差分表示用 ===
	[System.Serializable]
	public class CUI_DiffObject
	{
		/// <summary>
		/// Set calls Init lazily through this flag, so the child search runs once even when Start
		/// has already called Init.
		/// </summary>
		private bool				m_InitFlag;				// 初期化完了フラグ.
		[ SerializeField ] private	Transform			m_ParentObject;			// UpかDownの親オブジェクト
		private						Transform			m_Up;					// アップの矢印.
		private						Transform			m_Down;					// ダウンの矢印.
		
		public CUI_DiffObject()
		{
			m_InitFlag	= false;
		}

		// 初期化.
		public void Init()
		{
			// 初期化済みの場合、抜ける.
			if ( m_InitFlag )
				return;

			// 子オブジェクトの取得.
			Transform[] children = m_ParentObject.GetComponentsInChildren< Transform >();
			// GetComponentsInChildren returns the parent and all its descendants, so the arrows
			// may sit at any depth. Names must match "UP" and "Down" exactly, and when several
			// match, the last one found is kept.
			foreach ( Transform child in children )
			{
				// アップかダウンに保管.
				if ( child.name == "UP" )
				{
					m_Up = child;
					m_Up.gameObject.SetActive( false );
				}
				else if ( child.name == "Down" )
				{
					m_Down = child;
					m_Down.gameObject.SetActive( false );
				}
			}
		
			m_InitFlag = true;
		}

		// 表示設定.
		public void Set( float i_Value, bool isReverse = false )
		{
			// 初期化前に呼ばれた場合、初期化.
			if ( !m_InitFlag )
			{
				Init();
			}

			// 一度すべて非アクティブに戻す.
			m_Up.gameObject.SetActive( false );
			m_Down.gameObject.SetActive( false );

			float parm = GetParam( i_Value );

			// isReverseがtrueならパラメータを反転する.
			if ( isReverse )
			{
				// Reversal flips the sign so that for a stat where higher is worse, a rise shows
				// the Down arrow: a difference of 2 becomes -2.
				parm *= -1.0f;
				m_Up.gameObject.GetComponent< RectTransform >().rotation		= new Quaternion( 0.0f, 0.0f, 180.0f, 0.0f );
				m_Down.gameObject.GetComponent< RectTransform >().rotation	= new Quaternion( 0.0f, 0.0f, 180.0f, 0.0f );
			}
			
			// A positive value shows Up, a negative one shows Down, and exactly 0 leaves both
			// hidden by the reset above.
			if ( parm > 0.0f )
			{
				m_Up.gameObject.SetActive( true );
			}
			else if ( parm < 0.0f )
			{
				m_Down.gameObject.SetActive( true );
			}
			// 0.0fの場合は非表示.
		}
	}

	[ SerializeField ] UnityEngine.UI.Text			m_StatusParams		= null;

	[ SerializeField ] UnityEngine.UI.Text		m_WeaponName		= null;
	[ SerializeField ] UnityEngine.UI.Text		m_Attack_Man		= null;
	[ SerializeField ] UnityEngine.UI.Text		m_Attack_Obj		= null;	
	[ SerializeField ] UnityEngine.UI.Text		m_Weight			= null;	
	[ SerializeField ] UnityEngine.UI.Text		m_BulletMagazine	= null;	
	[ SerializeField ] UnityEngine.UI.Text		m_BulletSpare		= null;	
	[ SerializeField ] UnityEngine.UI.Text		m_CollectionBulletRate	= null;		
	[ SerializeField ] UnityEngine.UI.Text		m_Distance			= null;	
	[ SerializeField ] UnityEngine.UI.Text		m_ShotRate			= null;
	[ SerializeField ] UnityEngine.UI.Text		m_Burst			= null;	
	[ SerializeField ] UnityEngine.UI.Text		m_DeteriorationLevel = null;

	/// <summary>
	/// Holds the last stats written by Set or SetReinforceParam; GetStatusParam returns this same
	/// object, so later calls change what a holder of it sees.
	/// </summary>
	CStatusParam						m_StatusParam = new CStatusParam();

	/// <summary>
	/// SetDiffObject addresses these by fixed indexes 0 to 8, so the array needs at least nine
	/// entries in that method's order.
	/// </summary>
	[ SerializeField ] CUI_DiffObject[]		m_DiffObjects	= null;	// 増減パラメータ表示用オブジェクト.

	/// <summary>
	/// Falls back from the player's weapon data to the definition's perf parameters at index 0, and
	/// to zeros when both are null. Weight always comes from the definition, and the deterioration
	/// level stays 0.
	/// </summary>
	public static CUI_WeaponStatusTexts.CStatusParam GetSpecParam( IWeaponDef i_WeaponDef, IUserWeaponData i_UserWeaponData )
	{
			CUI_WeaponStatusTexts.CStatusParam state = new CUI_WeaponStatusTexts.CStatusParam();

			IWeaponStrengthParams strengthParams = null;
			IWeaponPerfParams perfParams = null;
			if ( i_UserWeaponData != null )
			{
				perfParams = i_UserWeaponData.GetAppliedPerfParams( false );
				strengthParams = perfParams.StrengthParams;
			}
			else if ( i_WeaponDef != null )
			{
				perfParams = i_WeaponDef.GetPerfParams( 0 );
				strengthParams = perfParams.StrengthParams;
			}

			state.m_Attack_Man = GetParam( ( strengthParams == null ) ? 0.0f : strengthParams.DamageToHuman );
			state.m_Attack_Obj = GetParam( ( strengthParams == null ) ? 0.0f : strengthParams.DamageToMaterial );
			state.m_Weight = GetParam( ( i_WeaponDef == null ) ? 0 : i_WeaponDef.Weight );
			state.m_Bullet1 = ( strengthParams == null ) ? 0 : strengthParams.MaxMagazineAmmoCount;
			state.m_Bullet2 = ( strengthParams == null ) ? 0 : strengthParams.MaxSpareAmmoCount;
			state.m_CollectionBulletRate = ( strengthParams == null ) ? 0.0f : strengthParams.MaxReticleArea;
			state.m_Distance = ( strengthParams == null ) ? 0.0f : GetParam( strengthParams.MaxRange );
			state.m_ShotRate = ( strengthParams == null ) ? 0.0f : GetParam( strengthParams.FiringRate( 0.0f ) );
			state.m_Burst = ( strengthParams == null ) ? 0 : strengthParams.BurstFireCount;

			return state;
		}

	public CStatusParam GetStatusParam()
	{
		return m_StatusParam;
	}

	static float	GetParam( float param )
	{
		return param;
	}
	
	/// <summary>
	/// The "0.#" format keeps at most one decimal and drops a trailing zero: 12.34 gives "12.3" and
	/// 5 gives "5".
	/// </summary>
	static string	GetParamString( float param, bool i_DiffFlag = false )
	{
		return param.ToString( "0.#" );
	}

	/// <summary>
	/// param1 is the old value and param2 the new. Equal values give an empty string, a rise is
	/// blue with a plus sign, and a drop is red with the minus from formatting: 100 to 120 gives
	/// "&lt;color=blue&gt;+20&lt;/color&gt;" and 100 to 90 gives
	/// "&lt;color=red&gt;-10&lt;/color&gt;".
	/// </summary>
	string GetDiffStr( float param1, float param2 )
	{
		param1 = GetParam( param1 );
		param2 = GetParam( param2 );

		if ( param1 == param2 )
		{
			return string.Empty;
		}

		return string.Format( "<color={0}>{1}{2}</color>", ( param1 > param2 ) ? "red" : "blue", ( param1 < param2 ) ? "+" : string.Empty, GetParamString( param2 - param1, false ) );
	}

	// 値を設定.
	public void Set( IWeaponDef i_WeaponDef, IUserWeaponData i_UserWeaponData, CUI_WeaponStatusTexts.CStatusParam i_Comparison = null )
	{

		IWeaponStrengthParams strengthParams = null;
		IWeaponPerfParams perfParams = null;
		// Mirrors GetSpecParam but fills the shared m_StatusParam, whose deterioration level is
		// not assigned here and so keeps its earlier value.
		if ( i_UserWeaponData != null )
		{
			perfParams = i_UserWeaponData.GetAppliedPerfParams( false );
			strengthParams = perfParams.StrengthParams;
		}
		else if ( i_WeaponDef != null )
		{
			perfParams = i_WeaponDef.GetPerfParams( 0 );
			strengthParams = perfParams.StrengthParams;
		}

			m_StatusParam.m_Attack_Man = GetParam( ( strengthParams == null ) ? 0.0f : strengthParams.DamageToHuman );
			m_StatusParam.m_Attack_Obj = GetParam( ( strengthParams == null ) ? 0.0f : strengthParams.DamageToMaterial );
			m_StatusParam.m_Weight = GetParam( ( i_WeaponDef == null ) ? 0 : i_WeaponDef.Weight );
			m_StatusParam.m_Bullet1 = ( strengthParams == null ) ? 0 : strengthParams.MaxMagazineAmmoCount;
			m_StatusParam.m_Bullet2 = ( strengthParams == null ) ? 0 : strengthParams.MaxSpareAmmoCount;
			m_StatusParam.m_CollectionBulletRate = ( strengthParams == null ) ? 0.0f : strengthParams.MaxReticleArea;
			m_StatusParam.m_Distance = ( strengthParams == null ) ? 0.0f : GetParam( strengthParams.MaxRange );
			m_StatusParam.m_ShotRate = ( strengthParams == null ) ? 0.0f : GetParam( strengthParams.FiringRate( 0.0f ) );
			m_StatusParam.m_Burst = ( strengthParams == null ) ? 0 : strengthParams.BurstFireCount;

		Set( m_StatusParam, false );
	}

	// === 改造時のステータス増減値用 START ===
	public void Set( CStatusParam i_SParams, bool i_SetDiff )
	{
		// A null argument renders as all zeros.
		if ( i_SParams == null)
		{
			i_SParams = new CStatusParam();
		}

		m_StatusParams.text = string.Empty;
		m_StatusParams.text += GetParamString( i_SParams.m_Attack_Man, i_SetDiff ) + "\r\n";
		m_StatusParams.text += GetParamString( i_SParams.m_Attack_Obj, i_SetDiff ) + "\r\n";
		m_StatusParams.text += GetParamString( i_SParams.m_Weight, i_SetDiff ) + "\r\n";

		string bullet12Men = string.Empty;
		// Normal mode shows magazine and spare ammo as, for example, "30/90"; difference mode
		// shows only the magazine change, since spare ammo has no arrow.
		if ( !i_SetDiff )
		{
			bullet12Men = string.Format( "{0}/{1}", i_SParams.m_Bullet1, i_SParams.m_Bullet2 );
		}
		else
		{
			bullet12Men = GetParamString( i_SParams.m_Bullet1, i_SetDiff );
		}

		m_StatusParams.text += bullet12Men + "\r\n";
		m_StatusParams.text += GetParamString( i_SParams.m_CollectionBulletRate, i_SetDiff ) + "\r\n";
		m_StatusParams.text += GetParamString( i_SParams.m_Distance, i_SetDiff ) + "\r\n";
		m_StatusParams.text += GetParamString( i_SParams.m_ShotRate, i_SetDiff ) + "\r\n";
		m_StatusParams.text += GetParamString( i_SParams.m_Burst, i_SetDiff ) + "\r\n";
		// In difference mode, deterioration is left out of the text and shown only by its arrow.
		m_StatusParams.text += ( !i_SetDiff ) ? i_SParams.DeteriorationLevelText + "\r\n" : string.Empty;
		
		if ( i_SetDiff )
		{
			SetDiffObject( i_SParams );
		}
	}
	// === 改造時のステータス増減値用 END ===
	
	// 差分表示.
	void SetDiffObject( CStatusParam i_SParams )
	{
		if ( m_DiffObjects == null )
		{
			return;
		}
		
		// The index order follows the rows of the text and skips spare ammo. Deterioration is
		// reversed, so an increase shows the Down arrow.
		int j = 0;

		m_DiffObjects[ j ].Set( i_SParams.m_Attack_Man );			j++;
		m_DiffObjects[ j ].Set( i_SParams.m_Attack_Obj );			j++;
		m_DiffObjects[ j ].Set( i_SParams.m_Weight );				j++;
		m_DiffObjects[ j ].Set( i_SParams.m_Bullet1 );				j++;
		m_DiffObjects[ j ].Set( i_SParams.m_CollectionBulletRate );		j++;
		m_DiffObjects[ j ].Set( i_SParams.m_Distance );				j++;
		m_DiffObjects[ j ].Set( i_SParams.m_ShotRate );				j++;
		m_DiffObjects[ j ].Set( i_SParams.m_Burst );				j++;
		m_DiffObjects[ j ].Set( i_SParams.m_DeteriorationLevel, true );	j++;
	}

	// === 武器強化時のパラメータ用 START ===
	public void SetReinforceParam ( IWeaponDef i_WeaponDef, IWeaponStrengthParams i_ReinforceValues )
	{
		// A missing definition shows "---" as the name and a weight of 0; missing reinforcement
		// values set every other stat to 0.
		string emptyString = "---";
		m_WeaponName.text = (i_WeaponDef == null)? emptyString : i_WeaponDef.Name;

		m_StatusParam.m_Attack_Man = GetParam ( (i_ReinforceValues == null)? 0.0f : i_ReinforceValues.DamageToHuman );
		m_Attack_Man.text = GetParamString ( m_StatusParam.m_Attack_Man );

		m_StatusParam.m_Attack_Obj = GetParam ( (i_ReinforceValues == null)? 0.0f : i_ReinforceValues.DamageToMaterial );
		m_Attack_Obj.text = GetParamString ( m_StatusParam.m_Attack_Obj );

		m_StatusParam.m_Weight = GetParam ( (i_WeaponDef == null)? 0 : i_WeaponDef.Weight );
		m_Weight.text = GetParamString ( m_StatusParam.m_Weight );


		m_StatusParam.m_Bullet1 = (i_ReinforceValues == null)? 0 : i_ReinforceValues.MaxMagazineAmmoCount;
		m_StatusParam.m_Bullet2 = (i_ReinforceValues == null)? 0 : i_ReinforceValues.MaxSpareAmmoCount;
		m_BulletMagazine.text = GetParamString ( m_StatusParam.m_Bullet1 );
		m_BulletSpare.text = GetParamString ( m_StatusParam.m_Bullet2 );


		m_StatusParam.m_CollectionBulletRate = (i_ReinforceValues == null)? 0.0f : i_ReinforceValues.MaxReticleArea;
		m_CollectionBulletRate.text = GetParamString ( m_StatusParam.m_CollectionBulletRate );

		m_StatusParam.m_Distance = (i_ReinforceValues == null)? 0.0f : GetParam ( i_ReinforceValues.MaxRange );
		m_Distance.text = GetParamString ( m_StatusParam.m_Distance );

		m_StatusParam.m_ShotRate = ( i_ReinforceValues == null )? 0.0f : GetParam( i_ReinforceValues.FiringRate( 0.0f ) );
		m_ShotRate.text = GetParamString ( m_StatusParam.m_ShotRate );
		
		m_StatusParam.m_Burst = (i_ReinforceValues == null)? 0 : i_ReinforceValues.BurstFireCount;
		m_Burst.text = m_StatusParam.m_Burst.ToString();
	}
	// === 武器強化時のパラメータ用 END ===

	
	// Use this for initialization
	void Start()
	{
		// === パラメータ反転表示用 START ===
		if ( m_DiffObjects != null )
		{
			// Initialising here hides every arrow before the first Set; otherwise Set initialises
			// lazily.
			foreach ( CUI_DiffObject diffObject in m_DiffObjects )
			{
				diffObject.Init();
			}
		}
		// === パラメータ反転表示用 END ===

	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
