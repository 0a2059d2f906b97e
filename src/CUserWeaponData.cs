/*
 * Holds one owned weapon's state on the client: ids, level, fatigue, repair period and
 * reinforcement values. It can be filled from a server protobuf message, from another
 * IUserWeaponData or from a saved text string. The lowercase virtual properties are the write
 * path; Clear, both CopyFrom overloads and ResetRepair write only through them. The capitalized
 * interface getters read the fields directly. Display and combat values are worked out on each
 * call by looking up the weapon definition and applying reinforcement and wear to a clone of its
 * level parameters. MakeSaveDataString and ParseSaveDataString round-trip the state, and Equals
 * compares those strings.
 */
using System;
using UnityEngine;

/// <summary>
/// ユーザー所持武器データクラス
/// </summary>
public class CUserWeaponData : IUserWeaponData
{
	//--------------------------------------------------------

	// メンバ変数

	private long		m_BelongingId;					//!< 所持ID
	private int			m_WeaponId;						//!< 武器ID
	/// <summary>
	/// Compared with the level's Durability for the durability display and passed to
	/// CalcDeteriorationRatio for wear; ResetRepair sets it back to 0.
	/// </summary>
	private float		m_Fatigue;						//!< 疲労度(累積使用時間)
	/// <summary>
	/// Example: a server level of 1 is stored as 0, and GetServerLevel(0) gives 1 again.
	/// </summary>
	private int			m_Level;						//!< レベル(サーバー値 - 1)
	private EWeaponState	m_eState;					//!< 状態
	private DateTime	m_RepairBeginDate;				//!< 修理開始日時
	/// <summary>
	/// DateTime.MinValue in either repair date means no repair for CheckRepairState.
	/// </summary>
	private DateTime	m_RepairEndDate;				//!< 修理終了日時

	/// <summary>
	/// Created with the field, so the reinforce setters used by Clear and CopyFrom in every
	/// constructor path already have an object to write into.
	/// </summary>
	private CWeaponReinforceValues	m_Reinforce = new CWeaponReinforceValues();	//!< 強化値

	//--------------------------------------------------------

	// CSVヘッダー
	public const string Str_BelongingId					= "BlgId";
	/// <summary>
	/// ParseSaveDataString matches these exact strings, so renaming a key makes strings saved with
	/// the old key leave that field cleared on load, and for the two ids the parse fails.
	/// </summary>
	public const string Str_WeaponId					= "Id";
	public const string Str_Fatigue						= "Ftg";
	public const string Str_Level						= "Lv";
	public const string Str_State						= "St";
	public const string Str_RepairBeginDate				= "RBDate";
	public const string Str_RepairEndDate				= "REDate";
	/// <summary>
	/// Keys from here on carry the values held in m_Reinforce.
	/// </summary>
	public const string Str_FireInterval				= "RFI";
	public const string Str_MuzzleBlur					= "RMB";
	public const string Str_DamageToHuman				= "RDH";
	public const string Str_DamageToMaterial			= "RDM";
	public const string Str_DamageAreaMaxRange			= "RDA";
	public const string Str_MaxRange					= "RMR";
	public const string Str_MaxMagazineAmmoCount		= "RMM";
	public const string Str_MaxSpareAmmoCount			= "RMS";
	public const string Str_MaxBalisticAngle			= "RMaxBA";
	public const string Str_MinBalisticAngle			= "RMinBA";

	//--------------------------------------------------------

	public CUserWeaponData()
	{
		// Every field is set to zero, Normal or DateTime.MinValue through the virtual setters, so
		// a subclass's overrides also run here during construction.
		Clear();
	}

	public CUserWeaponData( IUserWeaponData i_Data )
	{
		// A null source gives the same cleared state as the parameterless constructor.
		CopyFrom( i_Data );
	}

	public CUserWeaponData( Pb.PBPlayerWeaponResp.Weapon i_pbData )
	{
		// Converts the server level and the tick dates as described on CopyFrom.
		CopyFrom( i_pbData );
	}

	//--------------------------------------------------------

	// 編集用 (CNotEditableUserWeaponData blocks these)
	public virtual long belongingId						{ get{ return m_BelongingId; } set{ m_BelongingId = value; } }
	public virtual int weaponId							{ get{ return m_WeaponId; } set{ m_WeaponId = value; } }
	public virtual float fatigue						{ get{ return m_Fatigue; } set{ m_Fatigue = value; } }
	public virtual int level							{ get{ return m_Level; } set{ m_Level = value; } }
	public virtual EWeaponState eState					{ get{ return m_eState; } set{ m_eState = value; } }
	public virtual DateTime repairBeginDate				{ get{ return m_RepairBeginDate; } set{ m_RepairBeginDate = value; } }
	public virtual DateTime repairEndDate				{ get{ return m_RepairEndDate; } set{ m_RepairEndDate = value; } }
	/// <summary>
	/// Reinforce setters write into m_Reinforce rather than into fields of this class, so the
	/// object returned by GetReinforceValues sees the change.
	/// </summary>
	public virtual float reinforceFireInterval			{ get{ return m_Reinforce.reinforceFireInterval; } set{ m_Reinforce.reinforceFireInterval = value; } }
	public virtual float reinforceMuzzleBlur			{ get{ return m_Reinforce.reinforceMuzzleBlur; } set{ m_Reinforce.reinforceMuzzleBlur = value; } }
	public virtual float reinforceDamageToHuman			{ get{ return m_Reinforce.reinforceDamageToHuman; } set{ m_Reinforce.reinforceDamageToHuman = value; } }
	public virtual float reinforceDamageToMaterial		{ get{ return m_Reinforce.reinforceDamageToMaterial; } set{ m_Reinforce.reinforceDamageToMaterial = value; } }
	public virtual float reinforceDamageAreaMaxRange	{ get{ return m_Reinforce.reinforceDamageAreaMaxRange; } set{ m_Reinforce.reinforceDamageAreaMaxRange = value; } }
	public virtual float reinforceMaxRange				{ get{ return m_Reinforce.reinforceMaxRange; } set{ m_Reinforce.reinforceMaxRange = value; } }
	public virtual int reinforceMaxMagazineAmmoCount	{ get{ return m_Reinforce.reinforceMaxMagazineAmmoCount; } set{ m_Reinforce.reinforceMaxMagazineAmmoCount = value; } }
	public virtual int reinforceMaxSpareAmmoCount		{ get{ return m_Reinforce.reinforceMaxSpareAmmoCount; } set{ m_Reinforce.reinforceMaxSpareAmmoCount = value; } }
	public virtual float reinforceMaxBalisticAngle		{ get{ return m_Reinforce.reinforceMaxBalisticAngle; } set{ m_Reinforce.reinforceMaxBalisticAngle = value; } }
	public virtual float reinforceMinBalisticAngle		{ get{ return m_Reinforce.reinforceMinBalisticAngle; } set{ m_Reinforce.reinforceMinBalisticAngle = value; } }

	//--------------------------------------------------------

	#region IUserWeaponData

	public long BelongingId						{ get{ return m_BelongingId; } }
	/// <summary>
	/// These getters read the fields directly, not the virtual properties, so an override of those
	/// properties does not change what the interface reports.
	/// </summary>
	public int WeaponId							{ get{ return m_WeaponId; } }
	public int Level							{ get{ return m_Level; } }
	public float Fatigue						{ get{ return m_Fatigue; } }
	public EWeaponState State					{ get{ return m_eState; } }
	public DateTime RepairBeginDate				{ get{ return m_RepairBeginDate; } }
	public DateTime RepairEndDate				{ get{ return m_RepairEndDate; } }

	/// <summary>
	/// Reinforce values are read through m_Reinforce's capitalized members, which are separate
	/// members from the lowercase ones the setters write.
	/// </summary>
	public float ReinforceFireInterval			{ get{ return m_Reinforce.ReinforceFireInterval; } }
	public float ReinforceMuzzleBlur			{ get{ return m_Reinforce.ReinforceMuzzleBlur; } }
	public float ReinforceDamageToHuman			{ get{ return m_Reinforce.ReinforceDamageToHuman; } }
	public float ReinforceDamageToMaterial		{ get{ return m_Reinforce.ReinforceDamageToMaterial; } }
	public float ReinforceDamageAreaMaxRange	{ get{ return m_Reinforce.ReinforceDamageAreaMaxRange; } }
	public float ReinforceMaxRange				{ get{ return m_Reinforce.ReinforceMaxRange; } }
	public int ReinforceMaxMagazineAmmoCount	{ get{ return m_Reinforce.ReinforceMaxMagazineAmmoCount; } }
	public int ReinforceMaxSpareAmmoCount		{ get{ return m_Reinforce.ReinforceMaxSpareAmmoCount; } }
	public float ReinforceMaxBalisticAngle		{ get{ return m_Reinforce.ReinforceMaxBalisticAngle; } }
	public float ReinforceMinBalisticAngle		{ get{ return m_Reinforce.ReinforceMinBalisticAngle; } }

	/// <summary>
	/// 武器定義
	/// </summary>
	public IWeaponDef Def
	{
		// Looked up in the resource database on every access rather than cached; the callers below
		// all handle a null result.
		get { return CResourceManager.Instance.DB.GetWeaponDef( WeaponId ); }
	}

	/// <summary>
	/// 名前+強化レベル (as the reinforce result window writes it)
	/// </summary>
	public string NameWithLevel
	{
		get
		{
			IWeaponDef oi_def = Def;
			// Example: a definition named X at Level 2 gives "X+2"; with no definition the result
			// is just "+2".
			return ( ( oi_def == null ) ? string.Empty : oi_def.Name ) + "+" + Level;
		}
	}

	/// <summary>
	/// 強化値と劣化を反映した性能 (a clone: the definition is not changed)
	/// </summary>
	public IWeaponPerfParams GetAppliedPerfParams( bool i_bNoDeterioration = false )
	{
		IWeaponDef oi_def = Def;
		if( oi_def == null ) return null;

		CWeaponPerfParams oi_base = oi_def.GetPerfParams( Level ) as CWeaponPerfParams;
		// When the level parameters are another IWeaponPerfParams type, they are returned as
		// defined, with no reinforcement or wear applied.
		if( oi_base == null ) return oi_def.GetPerfParams( Level );

		// Working on a clone leaves the definition's own level parameters unchanged by
		// ApplyParams.
		CWeaponPerfParams oi_params = oi_base.Clone();
		// With the flag set, the wear ratio is 0 no matter how high Fatigue is.
		float oi_deterioration = i_bNoDeterioration ? 0.0f : oi_def.CalcDeteriorationRatio( Level, Fatigue );
		oi_params.ApplyParams( m_Reinforce, oi_deterioration );
		return oi_params;
	}

	/// <summary>
	/// ステータス表示用文字列
	/// </summary>
	public string GetValueString( SelectWeaponStatusDiff.WeaponStatusType i_eType, bool i_bNoDeterioration )
	{
		IWeaponDef oi_def = Def;
		if( oi_def == null ) return string.Empty;
		IWeaponPerfParams oi_perf = GetAppliedPerfParams( i_bNoDeterioration );
		IWeaponStrengthParams oi_str = ( oi_perf == null ) ? null : oi_perf.StrengthParams;

		// These four come straight from the definition or the level, so they are shown even when
		// no performance parameters exist.
		switch( i_eType )
		{
		case SelectWeaponStatusDiff.WeaponStatusType.NeedLevel:	return oi_def.UnlockCharacterLevel.ToString();
		case SelectWeaponStatusDiff.WeaponStatusType.Weight:		return oi_def.Weight.ToString();
		case SelectWeaponStatusDiff.WeaponStatusType.Category:		return oi_def.CategoryName;
		case SelectWeaponStatusDiff.WeaponStatusType.WeaponLevel:	return Level.ToString();
		}
		// Every remaining type needs the strength parameters, so without them the result is empty.
		if( oi_str == null ) return string.Empty;

		// ショットガンは一発あたり(0.5刻み)×ペレット数
		int oi_pellet = ( oi_def.WeaponType == EWeaponType.Shotgun ) ? oi_str.PelletCount : 1;
		switch( i_eType )
		{
		// Shotgun damage is the rounded per-pellet value times the pellet count; for other types
		// the count is 1. Example: a per-pellet value rounded to 12.5 with 8 pellets shows as 100.
		case SelectWeaponStatusDiff.WeaponStatusType.AntiHuman:			return ( oi_str.DamageToHuman.Round( 0.5f ) * oi_pellet ).ToString();
		case SelectWeaponStatusDiff.WeaponStatusType.AntiMaterial:		return ( oi_str.DamageToMaterial.Round( 0.5f ) * oi_pellet ).ToString();
		case SelectWeaponStatusDiff.WeaponStatusType.AmmoMagazineCount:	return oi_str.MaxMagazineAmmoCount.ToString();
		case SelectWeaponStatusDiff.WeaponStatusType.AmmoSpareCount:	return oi_str.MaxSpareAmmoCount.ToString();
		case SelectWeaponStatusDiff.WeaponStatusType.Accuracy:			return oi_str.AverageReticleArea.ToString( "0.0" );
		case SelectWeaponStatusDiff.WeaponStatusType.Recoil:			return oi_str.MaxMuzzleBur.ToString( "0.0" );
		case SelectWeaponStatusDiff.WeaponStatusType.Range:				return oi_str.MaxRange.ToString( "0" );
		case SelectWeaponStatusDiff.WeaponStatusType.RapidFire:			return oi_str.FiringRate( 0.0f ).ToString( "0" );
		case SelectWeaponStatusDiff.WeaponStatusType.Durability:
			{
				// 残り耐久の割合 (a negative durability never wears)
				float oi_max = oi_perf.Durability;
				// Zero or negative durability always shows full, and this also avoids dividing by
				// zero below.
				if( oi_max <= 0.0f ) return ( 1.0f ).ToString( "P1" );
				// Example: durability 200 and fatigue 50 give 0.75, shown as 75.0 percent; fatigue
				// above the maximum clamps to 0.
				return Mathf.Clamp01( ( oi_max - Fatigue ) / oi_max ).ToString( "P1" );
			}
		case SelectWeaponStatusDiff.WeaponStatusType.WeaponPerformance:
			{
				// Same wear ratio as GetAppliedPerfParams; a ratio of 0.25 shows as 75 percent.
				float oi_ratio = i_bNoDeterioration ? 0.0f : oi_def.CalcDeteriorationRatio( Level, Fatigue );
				return ( 1.0f - oi_ratio ).ToString( "P0" );
			}
		}
		// Any other status type gives an empty string.
		return string.Empty;
	}

	/// <summary>
	/// 装備しているキャラクター定義
	/// </summary>
	public ICharacterDef GetWeaponEquipCharacterData()
	{
		CUserData oi_userData = CSaveDataManager.Instance.UserData;
		// Without user data, or when the weapon is not equipped, null is returned without walking
		// the characters.
		if( oi_userData == null || !oi_userData.IsWeaponEquippedByCharacter( BelongingId, false ) ) return null;

		ICharacterDef oi_result = null;
		oi_userData.ForEachCharacterData( ( IUserCharacterData i_Chara ) =>
		{
			// Every slot value of the enum is tried, so a match in any slot counts.
			foreach( CPlayerPawn.EWeaponSlot eSlot in Enum.GetValues( typeof( CPlayerPawn.EWeaponSlot ) ) )
			{
				if( i_Chara.GetWeaponBelongingId( (int)eSlot ) == BelongingId )
				{
					oi_result = CResourceManager.Instance.DB.GetCharacterDef( i_Chara.CharacterId );
					// The callback returns false once the definition is stored, and true when this
					// character holds the weapon in none of its slots.
					return false;
				}
			}
			return true;
		} );
		return oi_result;
	}

	/// <summary>
	/// 修理状態 (MinValue dates: never repaired; the end time itself counts as done)
	/// </summary>
	public ERepairState CheckRepairState( DateTime i_Now )
	{
		// An end date before the begin date is also treated as no repair.
		if( RepairBeginDate == DateTime.MinValue ||
			RepairEndDate == DateTime.MinValue ||
			RepairEndDate < RepairBeginDate ) return ERepairState.None;

		if( RepairEndDate <= i_Now ) return ERepairState.Repaired;

		// This also covers a now that is before the begin date; CheckRepairRatio then clamps the
		// ratio to 0.
		return ERepairState.Repairing;
	}

	/// <summary>
	/// 修理の進み具合 0-1
	/// </summary>
	public float CheckRepairRatio( DateTime i_Now )
	{
		switch( CheckRepairState( i_Now ) )
		{
		case ERepairState.None:		return 0.0f;
		case ERepairState.Repaired:	return 1.0f;
		}
		// Example: begin at 0 s, end at 600 s and now at 180 s give 180 / 600 = 0.3.
		double oi_total = ( RepairEndDate - RepairBeginDate ).TotalSeconds;
		// A zero-length period that has not ended yet reports 1 instead of dividing by zero.
		if( oi_total <= 0.0 ) return 1.0f;
		return Mathf.Clamp01( (float)( ( i_Now - RepairBeginDate ).TotalSeconds / oi_total ) );
	}

	public void SetRepair( long i_BeginTicks, long i_EndTicks )
	{
		// Ticks become UTC DateTimes, the same way as in CopyFrom and ParseSaveDataString.
		SetRepair( new DateTime( i_BeginTicks, DateTimeKind.Utc ), new DateTime( i_EndTicks, DateTimeKind.Utc ) );
	}

	#endregion IUserWeaponData

	//--------------------------------------------------------

	/// <summary>
	/// サーバーのレベル (the client keeps it one lower)
	/// </summary>
	public static double GetServerLevel( int i_Level )
	{
		return i_Level + 1;
	}

	public IWeaponReinforceValues GetReinforceValues()
	{
		// Returns the held instance itself, not a copy.
		return m_Reinforce;
	}

	public void SetRepair( DateTime i_Begin, DateTime i_End )
	{
		// Writes through the virtual setters, so overrides apply here too.
		repairBeginDate = i_Begin;
		repairEndDate = i_End;
	}

	/// <summary>
	/// 修理完了: wear is gone and the repair period cleared
	/// </summary>
	public void ResetRepair()
	{
		// Fatigue 0 brings the durability display back to full and the wear ratio back to that of
		// an unused weapon.
		fatigue = 0.0f;
		eState = EWeaponState.Normal;
		repairBeginDate = DateTime.MinValue;
		repairEndDate = DateTime.MinValue;
	}

	//--------------------------------------------------------

	public void Clear()
	{
		belongingId = 0;
		weaponId = 0;
		fatigue = 0.0f;
		level = 0;
		eState = EWeaponState.Normal;
		// MinValue dates read as no repair in CheckRepairState.
		repairBeginDate = DateTime.MinValue;
		repairEndDate = DateTime.MinValue;
		reinforceFireInterval = 0.0f;
		reinforceMuzzleBlur = 0.0f;
		reinforceDamageToHuman = 0.0f;
		reinforceDamageToMaterial = 0.0f;
		reinforceDamageAreaMaxRange = 0.0f;
		reinforceMaxRange = 0.0f;
		reinforceMaxMagazineAmmoCount = 0;
		reinforceMaxSpareAmmoCount = 0;
		reinforceMaxBalisticAngle = 0.0f;
		reinforceMinBalisticAngle = 0.0f;
	}

	public void CopyFrom( IUserWeaponData i_Data )
	{
		// A null source clears everything instead of throwing.
		if( i_Data == null )
		{
			Clear();
			return;
		}
		belongingId = i_Data.BelongingId;
		weaponId = i_Data.WeaponId;
		fatigue = i_Data.Fatigue;
		level = i_Data.Level;
		eState = i_Data.State;
		repairBeginDate = i_Data.RepairBeginDate;
		repairEndDate = i_Data.RepairEndDate;
		reinforceFireInterval = i_Data.ReinforceFireInterval;
		reinforceMuzzleBlur = i_Data.ReinforceMuzzleBlur;
		reinforceDamageToHuman = i_Data.ReinforceDamageToHuman;
		reinforceDamageToMaterial = i_Data.ReinforceDamageToMaterial;
		reinforceDamageAreaMaxRange = i_Data.ReinforceDamageAreaMaxRange;
		reinforceMaxRange = i_Data.ReinforceMaxRange;
		reinforceMaxMagazineAmmoCount = i_Data.ReinforceMaxMagazineAmmoCount;
		reinforceMaxSpareAmmoCount = i_Data.ReinforceMaxSpareAmmoCount;
		reinforceMaxBalisticAngle = i_Data.ReinforceMaxBalisticAngle;
		reinforceMinBalisticAngle = i_Data.ReinforceMinBalisticAngle;
	}

	/// <summary>
	/// protobufのデータからコピー (server level is one higher; dates are UTC ticks)
	/// </summary>
	public void CopyFrom( Pb.PBPlayerWeaponResp.Weapon i_pbData )
	{
		// Cleared first, so a null message or a missing reinforce parameter leaves the remaining
		// fields zeroed.
		Clear();
		if( i_pbData == null ) return;

		belongingId = i_pbData.Id;
		weaponId = i_pbData.WeaponId;
		// Example: server level 1 becomes 0; 0 or a negative level also becomes 0.
		level = Math.Max( 0, i_pbData.Level - 1 );
		fatigue = i_pbData.Fatigue;
		// The status number is cast as it is, without a range check.
		eState = (EWeaponState)i_pbData.WeaponStatus;
		// Ticks of 0 give DateTime.MinValue, which CheckRepairState reads as no repair.
		repairBeginDate = new DateTime( i_pbData.RepairBeginDate, DateTimeKind.Utc );
		repairEndDate = new DateTime( i_pbData.RepairEndDate, DateTimeKind.Utc );

		var oi_param = i_pbData.WeaponReinforceParam;
		if( oi_param == null ) return;
		reinforceFireInterval = oi_param.FireInterval;
		reinforceMuzzleBlur = oi_param.MuzzleBlur;
		reinforceDamageToHuman = oi_param.DamageToHuman;
		reinforceDamageToMaterial = oi_param.DamageToMaterial;
		reinforceDamageAreaMaxRange = oi_param.DamageAreaMaxRange;
		reinforceMaxRange = oi_param.MaxRange;
		reinforceMaxMagazineAmmoCount = oi_param.MaxMagazineAmmoCount;
		reinforceMaxSpareAmmoCount = oi_param.MaxSpareAmmoCount;
		reinforceMaxBalisticAngle = oi_param.MaxBalisticAngle;
		reinforceMinBalisticAngle = oi_param.MinBalisticAngle;
	}

	//--------------------------------------------------------

	public override bool Equals( System.Object i_Obj )
	{
		// An exact type match is required, so an instance of a subclass never equals a base
		// instance.
		if( i_Obj == null || GetType() != i_Obj.GetType() ) return false;
		CUserWeaponData oi_instance = (CUserWeaponData)i_Obj;
		// Equality covers every saved field, including the reinforcement values.
		return MakeSaveDataString() == oi_instance.MakeSaveDataString();
	}

	public override int GetHashCode()
	{
		// Uses only fields that are also in the save string, so objects that are Equals also hash
		// alike.
		return m_BelongingId.GetHashCode() ^ m_WeaponId.GetHashCode() ^ m_Level.GetHashCode();
	}

	/// <summary>
	/// セーブデータ用文字列作成: name#value pairs joined by commas, dates as raw ticks
	/// </summary>
	public string MakeSaveDataString()
	{
		// Floats use the "R" round-trip format with the invariant culture, so parsing gives back
		// the same float and a comma decimal separator cannot break the ',' split.
		System.Globalization.CultureInfo oi_ci = System.Globalization.CultureInfo.InvariantCulture;
		string oi_str = string.Empty;
		// Example start: "BlgId#12,Id#3,".
		oi_str += Str_BelongingId			+ '#' + m_BelongingId.ToString()			+ ',';
		oi_str += Str_WeaponId				+ '#' + m_WeaponId.ToString()				+ ',';
		oi_str += Str_Fatigue				+ '#' + m_Fatigue.ToString( "R", oi_ci )			+ ',';
		oi_str += Str_Level					+ '#' + m_Level.ToString()					+ ',';
		oi_str += Str_State					+ '#' + ( (int)m_eState ).ToString()		+ ',';
		oi_str += Str_RepairBeginDate		+ '#' + m_RepairBeginDate.Ticks.ToString()	+ ',';
		oi_str += Str_RepairEndDate			+ '#' + m_RepairEndDate.Ticks.ToString()	+ ',';
		oi_str += Str_FireInterval			+ '#' + ReinforceFireInterval.ToString( "R", oi_ci )			+ ',';
		oi_str += Str_MuzzleBlur			+ '#' + ReinforceMuzzleBlur.ToString( "R", oi_ci )				+ ',';
		oi_str += Str_DamageToHuman			+ '#' + ReinforceDamageToHuman.ToString( "R", oi_ci )			+ ',';
		oi_str += Str_DamageToMaterial		+ '#' + ReinforceDamageToMaterial.ToString( "R", oi_ci )		+ ',';
		oi_str += Str_DamageAreaMaxRange	+ '#' + ReinforceDamageAreaMaxRange.ToString( "R", oi_ci )		+ ',';
		oi_str += Str_MaxRange				+ '#' + ReinforceMaxRange.ToString( "R", oi_ci )				+ ',';
		oi_str += Str_MaxMagazineAmmoCount	+ '#' + ReinforceMaxMagazineAmmoCount.ToString()		+ ',';
		oi_str += Str_MaxSpareAmmoCount		+ '#' + ReinforceMaxSpareAmmoCount.ToString()			+ ',';
		oi_str += Str_MaxBalisticAngle		+ '#' + ReinforceMaxBalisticAngle.ToString( "R", oi_ci )		+ ',';
		// The last pair has no trailing comma.
		oi_str += Str_MinBalisticAngle		+ '#' + ReinforceMinBalisticAngle.ToString( "R", oi_ci );
		return oi_str;
	}

	/// <summary>
	/// セーブデータ用文字列をパース (needs a belonging id and a weapon id, else cleared and false)
	/// </summary>
	public bool ParseSaveDataString( string i_Str )
	{
		// Cleared first, so keys missing from the string stay zero, Normal or MinValue.
		Clear();
		if( string.IsNullOrEmpty( i_Str ) ) return false;

		System.Globalization.CultureInfo oi_ci = System.Globalization.CultureInfo.InvariantCulture;
		foreach( string oi_item in i_Str.Split( ',' ) )
		{
			string[] oi_param = oi_item.Split( '#' );
			// Items without exactly one '#' are skipped.
			if( oi_param.Length != 2 ) continue;
			string oi_v = oi_param[1];
			long oi_l; int oi_i; float oi_f;
			// Each value is parsed three ways and a failed parse leaves 0; the key decides which
			// of the results is used.
			long.TryParse( oi_v, out oi_l );
			int.TryParse( oi_v, out oi_i );
			float.TryParse( oi_v, System.Globalization.NumberStyles.Float, oi_ci, out oi_f );

			// Unknown keys are ignored and a repeated key keeps its last value; fields are written
			// directly here, not through the virtual setters.
			switch( oi_param[0] )
			{
			case Str_BelongingId:			m_BelongingId = oi_l; break;
			case Str_WeaponId:				m_WeaponId = oi_i; break;
			case Str_Fatigue:				m_Fatigue = oi_f; break;
			case Str_Level:					m_Level = oi_i; break;
			case Str_State:					m_eState = (EWeaponState)oi_i; break;
			case Str_RepairBeginDate:		m_RepairBeginDate = new DateTime( oi_l, DateTimeKind.Utc ); break;
			case Str_RepairEndDate:			m_RepairEndDate = new DateTime( oi_l, DateTimeKind.Utc ); break;
			case Str_FireInterval:			m_Reinforce.reinforceFireInterval = oi_f; break;
			case Str_MuzzleBlur:			m_Reinforce.reinforceMuzzleBlur = oi_f; break;
			case Str_DamageToHuman:			m_Reinforce.reinforceDamageToHuman = oi_f; break;
			case Str_DamageToMaterial:		m_Reinforce.reinforceDamageToMaterial = oi_f; break;
			case Str_DamageAreaMaxRange:	m_Reinforce.reinforceDamageAreaMaxRange = oi_f; break;
			case Str_MaxRange:				m_Reinforce.reinforceMaxRange = oi_f; break;
			case Str_MaxMagazineAmmoCount:	m_Reinforce.reinforceMaxMagazineAmmoCount = oi_i; break;
			case Str_MaxSpareAmmoCount:		m_Reinforce.reinforceMaxSpareAmmoCount = oi_i; break;
			case Str_MaxBalisticAngle:		m_Reinforce.reinforceMaxBalisticAngle = oi_f; break;
			case Str_MinBalisticAngle:		m_Reinforce.reinforceMinBalisticAngle = oi_f; break;
			}
		}

		// Both ids must be non-zero; otherwise the partly read values are discarded.
		if( m_BelongingId != 0 && m_WeaponId != 0 ) return true;

		Clear();
		return false;
	}
}
