/*
 * Computes weapon wear after use, and repair time, cost and days, for saved weapons. The tuning
 * comes from static properties that fall back to built-in constants while they are unset. Both
 * calculations take a save-data id, look up the user weapon and then its definition, and return an
 * output with null references when either lookup is invalid. Wear may add a random fatigue hit
 * scaled by durability and may then break the weapon outright. Repair time combines rarity, level,
 * a per-type weight, weapon weight and fatigue, and cost and days are derived from that time.
 */
using System;
using System.Collections.Generic;

public class CCalculation_Weapon
{
	/// <summary>
	/// Fallback values used when the matching property is zero or below. They are percentages out
	/// of 100 for wear chance, wear hit and crash threshold.
	/// </summary>
	private const float			DEFULT_DEGREDATION_PERCENT	= 53.5f;
	private const float			DEFULT_CRACK				= 7f;
	private const float			DEFULT_FRACTURE_DAMAGE		= 14f;
	private const float			sCrashMinimam				= 50f;

	/// <summary>
	/// Per-type weights in the repair time formula, used when the matching Type_ property is not
	/// positive.
	/// </summary>
	private const int			DEFULT_HANDGUN				= 3;
	private const int			DEFULT_ASSALT				= 4;
	private const int			DEFULT_SUBMACHINGEGUN		= 4;
	private const int			DEFULT_SHOTGUN				= 4;
	private const int			DEFULT_SNIPERIFLE			= 5;
	private const int			DEFULT_LAUNCHER				= 6;

	/// <summary>
	/// Fallbacks for the repair time, cost and day formulas.
	/// </summary>
	private const int			DEFULT_TIMEADDITION			= 30;
	private const float			DEFULT_TIMESCALE			= 1.5f;
	private const float			DEFULT_COSTTSCALE			= 0.8f;
	private const float			DEFULT_CONTRACTINGSCALE		= 0.8f;
	private const int			DEFULT_CONTRACTINGADDITION	= 3;

	// 耐久性
	public static float			DegradationProbability	{ get; set; }				//劣化の発生確率
	/// <summary>
	/// Like every property here, this starts at 0, which the calculations treat as unset and
	/// replace with its constant.
	/// </summary>
	public static float			DegradationNormal		{ get; set; }				//通常武器破損値
	public static float			DegradationBroken		{ get; set; }				//破損武器破損値
	public static float			DegradationCrashMinimam	{ get; set; }				//破壊最低値
	
	public static int			Type_Handgun			{ get; set; }				//拳銃
	public static int			Type_Assalt				{ get; set; }				//アサルトライフル
	public static int			Type_SubMachingeGun		{ get; set; }				//サブマシンガン
	public static int			Type_Shotgun			{ get; set; }				//ショットガン
	public static int			Type_SniperRifle		{ get; set; }				//スナイパーライフル
	public static int			Type_Launcher			{ get; set; }				//ランチャー
	
	//repairing
	public static int			FixingTimeAddition		{ get; set; }				//時間加算
	public static float			FixingTimeScale			{ get; set; }				//時間補正
	
	public static float			FixingCostScale			{ get; set; }				//費用補正
	
	public static float			FixingContractingScale	{ get; set; }				//依頼日補正
	public static int			FixingContractingAddition	{ get; set; }				//依頼日加算
	/// <summary>
	/// Snapshot of a weapon's id, level, state and fatigue, fed to the wear calculation.
	/// </summary>
	public class CDegradation_Input
	{
		public int m_WeaponId;
		public int m_Level;
		public EWeaponState m_State;
		public float m_Fatigue;
		
		public CDegradation_Input( int weaponId, int level, EWeaponState state, float fatigue )
		{
			m_WeaponId = weaponId;
			m_Level = level;
			m_State = state;
			m_Fatigue = fatigue;
		}
	}
	
	/// <summary>
	/// m_Fatigue holds the fatigue after the calculation. m_Crash is true when the crash roll broke
	/// the weapon.
	/// </summary>
	public class CDegradation_Output
	{
		public CDegradation_Input m_Input;
		public IWeaponDef m_WeaponDef;
		
		public float m_Fatigue;
		public bool m_Crash;
		
		public CDegradation_Output( CDegradation_Input input, IWeaponDef def ) 
		{
			m_Input = input;
			m_WeaponDef = def;
			
			// そのままの武器を戻しても更新なし
			if( input.IsValid() ) 
			{
				m_Fatigue = input.m_Fatigue;
			}
			
			
			m_Crash = false;
		}
		public CDegradation_Output( CDegradation_Input input, IWeaponDef def, float fatigue, bool crash ) 
		{
			m_Input = input;
			m_WeaponDef = def;
			
			m_Fatigue = fatigue;
			
			m_Crash = crash;
		}
	}
	
	public class CRepairing_Output
	{
		public IUserWeaponData m_UseWeaponData;
		public IWeaponDef m_WeaponDef;
		
		//時間
		public int m_RepairTime;
		
		//処理費用
		public int m_RepairCost;
		
		/// <summary>
		/// Whole-number result of the contracting-day formula in ReparingCalculation.
		/// </summary>
		public int m_RepairContracting;
		
		public CRepairing_Output( IUserWeaponData weapon, IWeaponDef def ) 
		{
			m_UseWeaponData = weapon;
			m_WeaponDef = def;
		}
	}
	
	//-----------------------------------------------------------
	// 武器劣化
	//-----------------------------------------------------------
	
	//劣化計算
	public static List<CDegradation_Output> DegradationCalculation( List<long> weapons )
	{
		List<CDegradation_Output> result = new List<CDegradation_Output>();
		
		// Returns one result per id, in the same order, including results for invalid ids.
		for( int i = 0; i < weapons.Count; ++i )
		{
			result.Add( DegradationCalculation( weapons[i] ) );
		}
		
		return result;
	}
	
	//劣化計算(スキル詠唱者による影響考慮無し
	public static CDegradation_Output DegradationCalculation( long belongId )
	{
		IUserWeaponData weaponData = CSaveDataManager.Instance.UserData.GetWeaponData( belongId );
		// An invalid save entry gives an output whose input and definition are null.
		if( !weaponData.CheckValid() )
		{
			return new CDegradation_Output( null, null );
		}
		
		CDegradation_Input input = new CDegradation_Input( weaponData.WeaponId, weaponData.Level, weaponData.State, weaponData.Fatigue );
		return DegradationCalculation( input );
	}
	
	//劣化計算(スキル詠唱者による影響考慮無し
	public static CDegradation_Output DegradationCalculation( CDegradation_Input input )
	{
		IWeaponDef weaponDef = CResourceManager.Instance.DB.GetWeaponDef( input.m_WeaponId );
		if( !weaponDef.CheckValid() )
		{
			return new CDegradation_Output( null, null );
		}
		
		// The output starts from the input's current fatigue, and the steps below add to it.
		CDegradation_Output output = new CDegradation_Output( input, weaponDef );
		IWeaponPerfParams perfParam = weaponDef.GetPerfParams( input.m_Level );
		float durability = 0.0f;
		
		//擲弾は劣化せず!! 
		if (weaponDef.WeaponType != EWeaponType.HandGrenade)
		{
			// Wear hits when a roll in [0,100] exceeds 100 minus the chance. With the default, a
			// roll above 46.5 hits, about 53.5% of the time.
			if (UnityEngine.Random.Range(0f, 100f) > 100 - (DegradationProbability > 0 ? DegradationProbability : DEFULT_DEGREDATION_PERCENT))
			{
				// Broken weapons take the larger hit: 14 instead of 7 percent of durability by
				// default.
				float damageIndex = input.m_State == EWeaponState.Broken ? (DegradationBroken > 0 ? DegradationBroken : DEFULT_FRACTURE_DAMAGE) : (DegradationNormal > 0 ? DegradationNormal : DEFULT_CRACK);
				// Example: durability 200 in normal state with the default 7 gives 200 * 7 / 100 =
				// 14 fatigue added.
				durability = ( perfParam != null ? perfParam.Durability * damageIndex : 0.0f ) / 100.0f;
				output.m_Fatigue += durability;
			}
			// The crash check runs on each use, even without a wear hit, once the ratio reaches
			// the threshold (50 / 100 by default). The crash chance equals the ratio: at 0.7,
			// probability is 30, and a roll above 30 crashes, about 70% of the time.
			if ((perfParam != null ? perfParam.CalcDeteriorationRatio (output.m_Fatigue) : 0.0f) >= (DegradationCrashMinimam > 0 ? DegradationCrashMinimam : sCrashMinimam)/100.0f)
			{
				var probability = (1 - (perfParam != null ? perfParam.CalcDeteriorationRatio(output.m_Fatigue) : 0.0f))*100.0f;
				if(UnityEngine.Random.Range(0f, 100f) > probability)
				{
					// A crash sets fatigue to the full durability value.
					output.m_Fatigue = perfParam.Durability;
					output.m_Crash = true;
				}
			}
		}

		return output;
	}
	
	//-----------------------------------------------------------
	// 武器修理
	//-----------------------------------------------------------
	
	//修理計算
	public static List<CRepairing_Output> ReparingCalculation( List<long> weapons )
	{
		List<CRepairing_Output> result = new List<CRepairing_Output>();
		
		for( int i = 0; i < weapons.Count; ++i )
		{
			result.Add( ReparingCalculation( weapons[i] ) );
		}
		
		return result;
	}
	
	//修理計算
	public static CRepairing_Output ReparingCalculation( long belongId )
	{
		IUserWeaponData weaponData = CSaveDataManager.Instance.UserData.GetWeaponData( belongId );
		if( !weaponData.CheckValid() )
		{
			return new CRepairing_Output( null, null );
		}
		
		IWeaponDef weaponDef = CResourceManager.Instance.DB.GetWeaponDef( weaponData.WeaponId );
		if( !weaponDef.CheckValid() )
		{
			return new CRepairing_Output( null, null );
		}
		
		CRepairing_Output output = new CRepairing_Output( weaponData, weaponDef );
		
		// Weapon types without a case below keep a weight of 1.
		int typeLevel = 1;
		
		//武器種の取得
		switch( weaponDef.WeaponType )
		{
		case EWeaponType.Handgun:
				typeLevel = Type_Handgun <= 0 ?	DEFULT_HANDGUN:Type_Handgun;//3;
			break;
		case EWeaponType.AssaultRifle:
				typeLevel = Type_Assalt <= 0 ? DEFULT_ASSALT : Type_Assalt;//4;
			break;
		case EWeaponType.SubmachineGun:
				typeLevel = Type_SubMachingeGun <= 0 ? DEFULT_SUBMACHINGEGUN : Type_SubMachingeGun;//4;
			break;
		case EWeaponType.Shotgun:
				typeLevel = Type_Shotgun <= 0 ?	DEFULT_SHOTGUN:Type_Shotgun;//4;
			break;
		case EWeaponType.SniperRifle:
				typeLevel = Type_SniperRifle <= 0 ? DEFULT_SNIPERIFLE : Type_SniperRifle;//5;
			break;
		case EWeaponType.RocketLauncher:
		case EWeaponType.GrenadeLauncher:
				typeLevel = Type_Launcher <= 0 ? DEFULT_LAUNCHER : Type_Launcher;//6;
			break;
		default:
			break;
		}
		// 修理時間(m)(((レアリティ + 1)×(武器強化Lv)×(武器種別)＋武器重量)×劣化度＋[テーブル値 30m])×[テーブル値 1.5]
		float time = ( ( ( (int)weaponDef.Rarety + 1 ) * weaponData.Level * typeLevel + weaponDef.Weight ) * weaponData.Fatigue + (FixingTimeAddition <= 0 ? DEFULT_TIMEADDITION : FixingTimeAddition) ) * (FixingTimeScale > 0 ? FixingTimeScale : DEFULT_TIMESCALE);
		// Example with defaults: rarity 2, level 5, handgun weight 3, weapon weight 10 and fatigue
		// 0.5 give ((3*5*3 + 10) * 0.5 + 30) * 1.5 = 86.25, stored as 86 after truncation.
		output.m_RepairTime = (int)time;
		
		// 費用(ゴールド)	時間×[テーブル値 0.8]
		float cost = time * (FixingCostScale > 0 ? FixingCostScale : DEFULT_COSTTSCALE);
		// Cost and days use the untruncated time. Continuing the example, cost is 86.25 * 0.8 = 69
		// and days are 86.25 / 60 * 0.8 + 3 = 4.15, truncated to 4.
		output.m_RepairCost = (int)cost;
		
		// 依頼日	((時間/60)×[テーブル値0.8])＋[テーブル値3] ※小数点切捨て
		float contracting = time / 60 * (FixingContractingScale > 0 ? FixingContractingScale : DEFULT_CONTRACTINGSCALE) + (FixingContractingAddition > 0 ? FixingContractingAddition : DEFULT_CONTRACTINGADDITION);
		output.m_RepairContracting = (int)contracting;
		
		return output;
	}
}
