/*
 * Serializable weapon definitions: each CWeaponDef holds per-level CWeaponPerfParams, each
 * wrapping the CWeaponStrengthParams that describe firing, damage, ammo and reticle behaviour,
 * plus reinforcement parameter ranges and per-level reinforcement data. CWeaponDef chooses
 * performance data by level, derives the level from experience using each entry's necessaryExp,
 * and converts between accumulated fatigue and a 0 to 1 deterioration ratio through durability.
 * ApplyParams changes strength values in place, first adding reinforcement values and then scaling
 * by deterioration. CWeaponPerfParams.Clone copies its strength params as well, so applying
 * changes to a clone leaves the source definition unchanged.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 武器強化パラメータ定義
/// </summary>
[Serializable]
public class CWeaponReinforceParamData : IWeaponReinforceParamData
{
	public EWeaponReinforceParamType eType;
	/// <summary>
	/// Together with fMax, this gives the value range for the parameter type in eType.
	/// </summary>
	public float fMin;
	public float fMax;

	public EWeaponReinforceParamType Type{ get{ return this.eType; } }

	public float Min{ get{ return this.fMin; } }

	public float Max{ get{ return this.fMax; } }
}

/// <summary>
/// 武器強化レベル定義
/// </summary>
[Serializable]
public class CWeaponReinforceLevelData : IWeaponReinforceLevelData
{
	/// <summary>
	/// Four fixed slots, each pairing a parameter type with its range.
	/// </summary>
	public CWeaponReinforceParamData data0;
	public CWeaponReinforceParamData data1;
	public CWeaponReinforceParamData data2;
	public CWeaponReinforceParamData data3;

	public CWeaponReinforceParamData Data0{ get{ return this.data0; } }

	public CWeaponReinforceParamData Data1{ get{ return this.data1; } }

	public CWeaponReinforceParamData Data2{ get{ return this.data2; } }

	public CWeaponReinforceParamData Data3{ get{ return this.data3; } }
}

/// <summary>
/// 武器性能パラメータ定義
/// </summary>
[Serializable]
public class CWeaponStrengthParams : IWeaponStrengthParams
{
	public EWeaponFireType eFireType;
	public float fireInterval;
	public int burstFireCount;
	public float burstFireInterval;
	public float damageToHuman;
	public float damageToMaterial;
	public float damageToNoCategory;
	public float damageAreaForcibleRange;
	public float damageAreaMaxRange;
	public float damageAreaMaxRangeDamageScale;
	public float maxRange;
	public int maxMagazineAmmoCount;
	public int maxSpareAmmoCount;
	public int pelletCount;
	public float muzzleBlurPerShot;
	public float muzzleBlurMinReticleSize;
	public float maxMuzzleBlur;
	public float muzzleBlurRecoverySpeed;
	public float minReticleArea;
	public float maxReticleArea;
	public float reticleExandPerShot;
	public float reticleShrinkSpeed;
	public float supplyInterval;
	public float headShotDamageRate;
	public float minDeterioration;
	public float maxDeterioration;
	public CCameraMode_PawnLookAt.CActivateParams cameraParams;


	#region IWeaponStrengthParams
	
    public EWeaponFireType FireType{ get{ return this.eFireType; } }

    public float FireInterval{ get{ return this.fireInterval; } }

    /// <summary>
    /// Counts below 2 read as 0, which FiringRate treats as non-burst fire.
    /// </summary>
    public int BurstFireCount{ get{ return ( 2 > this.burstFireCount ) ? 0 : this.burstFireCount; } }

    public float BurstFireInterval{ get{ return this.burstFireInterval; } }

    public float DamageToHuman{ get{ return this.damageToHuman; } }

    public float DamageToMaterial{ get{ return this.damageToMaterial; } }

    public float DamageToNoCategory{ get{ return this.damageToNoCategory; } }

    public float DamageAreaForcibleRange{ get{ return this.damageAreaForcibleRange; } }

    public float DamageAreaMaxRange{ get{ return this.damageAreaMaxRange; } }

    public float DamageAreaMaxRangeDamageScale{ get{ return this.damageAreaMaxRangeDamageScale; } }

    /// <summary>
    /// A maxRange of zero or less falls back to damageAreaMaxRange.
    /// </summary>
    public float MaxRange{ get{ return ( 0f < this.maxRange ) ? this.maxRange : this.damageAreaMaxRange; } }

    public int MaxMagazineAmmoCount{ get{ return this.maxMagazineAmmoCount; } }

    public int MaxSpareAmmoCount{ get{ return this.maxSpareAmmoCount; } }

	/// <summary>
	/// Normally the magazine plus spare, e.g. 30 + 90 = 120; a negative spare count is returned
	/// unchanged as the total.
	/// </summary>
	public int MaxTotalAmmoCount{ get{ return ( ( 0 <= this.MaxSpareAmmoCount ) ? ( this.MaxMagazineAmmoCount + this.MaxSpareAmmoCount ) : this.MaxSpareAmmoCount ); } }

    public int PelletCount{ get{ return this.pelletCount; } }

    public float MuzzleBlurPerShot{ get{ return this.muzzleBlurPerShot; } }
	
    public float MuzzleBlurMinReticleSize{ get{ return this.muzzleBlurMinReticleSize; } }

    public float MaxMuzzleBur{ get{ return this.maxMuzzleBlur; } }

    public float MuzzleBlurRecoverySpeed{ get{ return this.muzzleBlurRecoverySpeed; } }

    public float MinReticleArea{ get{ return this.minReticleArea; } }

    public float MaxReticleArea{ get{ return this.maxReticleArea; } }

    /// <summary>
    /// Midpoint of the two areas; for example, 2 and 6 give 4.
    /// </summary>
    public float AverageReticleArea{ get{ return ( this.MinReticleArea + this.MaxReticleArea ) / 2f; } }

    public float ReticleExandPerShot{ get{ return this.reticleExandPerShot; } }

    public float ReticleShrinkSpeed{ get{return this.reticleShrinkSpeed; } }

    public float SupplyInterval{ get{ return this.supplyInterval; } }

    public float HeadShotDamageRate{ get{ return this.headShotDamageRate; } }

    public float MinDeterioration{ get{ return this.minDeterioration; } }

    public float MaxDeterioration{ get{ return this.maxDeterioration; } }

    public ACameraMode.IActivateParams CameraParams{ get{ return this.cameraParams; } }
	
	#endregion IWeaponStrengthParams

    /// <summary>
    /// Largest of the three category damages.
    /// </summary>
    public float MaxDamage{ get{ return Mathf.Max( this.damageToNoCategory, Mathf.Max( this.damageToHuman, this.damageToMaterial ) ); } }



    /// <summary>
    /// 連続平均射撃レート( 発射数/分 )
    /// </summary>
    /// <param name="diffInterval"></param>
    /// <returns></returns>
    public float FiringRate( float diffInterval = 0f )
    {

        // Without bursts, shots per minute are 60 divided by the interval; a FireInterval of 0.1
        // gives 600.
        if( 0 >= this.BurstFireCount ) {
			return 60f / ( this.FireInterval + diffInterval );
		}


		// A burst of N shots takes N-1 burst intervals plus one fire interval; with N = 3,
		// BurstFireInterval 0.1 and FireInterval 0.5, the rate is 180 / 0.7, about 257 shots per
		// minute. diffInterval only lengthens the fire interval.
		return ( 60f * this.BurstFireCount ) / ( this.BurstFireInterval * ( this.BurstFireCount - 1 ) + ( this.FireInterval + diffInterval ) );
	}


	public CWeaponStrengthParams Clone()
	{
		// The copy is shallow, so cameraParams still refers to the same object as the source.
		return this.MemberwiseClone() as CWeaponStrengthParams;
	}


	#region Private_Method

	/// <summary>
	/// Reinforcement is applied before deterioration, so the scaling also shrinks the reinforced
	/// values.
	/// </summary>
	public void ApplyParams( IWeaponReinforceValues i_ReinforceValues, float i_Deterioration )
    {
        Reinforce( i_ReinforceValues );
        Deteriorate( i_Deterioration );
    }


    private void Deteriorate( float i_Deterioration ) {
        // Clamped to 0 to 0.5, so damage and area range are cut by at most half and the interval
        // grows by at most two times; at 0.2, damage is scaled by 0.8 and an interval of 0.1
        // becomes 0.125.
        float fDeterioration = Mathf.Clamp( i_Deterioration, 0f, 0.5f );
		float fOne = 1.0f - fDeterioration;
		this.damageToHuman *= fOne;
		this.damageToMaterial *= fOne;
		this.damageAreaMaxRange *= fOne;
		this.fireInterval /= fOne;
	}
	private void Reinforce( IWeaponReinforceValues i_ReinforceValues )
	{
		// A null set of values skips reinforcement only; ApplyParams still applies deterioration
		// afterwards.
		if( null == i_ReinforceValues ) return;

		// damage
		this.muzzleBlurPerShot += i_ReinforceValues.ReinforceMuzzleBlur;
		this.damageToHuman += i_ReinforceValues.ReinforceDamageToHuman;
		this.damageToMaterial += i_ReinforceValues.ReinforceDamageToMaterial;
		this.damageAreaMaxRange += i_ReinforceValues.ReinforceDamageAreaMaxRange;

		// magazine
		this.maxMagazineAmmoCount += i_ReinforceValues.ReinforceMaxMagazineAmmoCount;
		this.maxSpareAmmoCount += i_ReinforceValues.ReinforceMaxSpareAmmoCount;

		// range
		this.maxRange += i_ReinforceValues.ReinforceMaxRange;

		// fire interval
		this.fireInterval = Mathf.Max( 0f, this.fireInterval + i_ReinforceValues.ReinforceFireInterval );

		// balistic angle
		this.maxReticleArea = Mathf.Max( 0f, this.maxReticleArea + i_ReinforceValues.ReinforceMaxBalisticAngle );
		// Like fireInterval and maxReticleArea above, this is floored at zero; the other added
		// fields are not clamped.
		this.minReticleArea = Mathf.Max( 0f, this.minReticleArea + i_ReinforceValues.ReinforceMinBalisticAngle );
	}

	#endregion Private_Method
}

/// <summary>
/// 武器性能定義
/// </summary>
[Serializable]
public class CWeaponPerfParams : IWeaponPerfParams
{
	public uint necessaryExp;
	public float durability;
	public CWeaponStrengthParams normalStrengthParams;


	public uint NecessaryExp{ get{ return this.necessaryExp; } }

	public float Durability{ get{ return this.durability; } }

	public IWeaponStrengthParams StrengthParams{ get{ return this.normalStrengthParams; } }

	public CWeaponPerfParams Clone()
	{
		CWeaponPerfParams elem = this.MemberwiseClone() as CWeaponPerfParams;
		
		if( null != this.normalStrengthParams ) {
			// Duplicates the strength params, so ApplyParams on the clone leaves this instance's
			// values unchanged.
			elem.normalStrengthParams = this.normalStrengthParams.Clone();
		}

		return elem;
	}

	public void ApplyParams( IWeaponReinforceValues i_ReinforceValues, float i_Deterioration )
	{
		// Requires normalStrengthParams to be set.
		this.normalStrengthParams.ApplyParams( i_ReinforceValues, i_Deterioration );
	}

	/// <summary>
    /// 武器の状態に応じた性能データ取得
    /// </summary>
    /// <param name="i_eState"></param>
    /// <returns></returns>
    public IWeaponStrengthParams GetStrengthParams( EWeaponState i_eState )
	{
		return this.StrengthParams;
	}

    /// <summary>
    /// 機能低下度計算
    /// </summary>
    /// <param name="i_Fatigue">累積使用時間</param>
    /// <returns>0f - 1f( 1f = 耐久値消費しきった状態 )</returns>
    public float CalcDeteriorationRatio( float i_Fatigue )
    {
        // A negative durability is treated as no deterioration.
        if( this.durability < 0f ) return 0f;
        if( i_Fatigue < 0f ) return 0f;
        // With a durability of 200, a fatigue of 50 gives 0.25 and a fatigue of 200 or more gives
        // 1; a durability of 0 gives 1 for any fatigue of zero or more.
        if( this.durability <= i_Fatigue ) return 1.0f;


        return i_Fatigue / this.durability;
    }

	/// <summary>
    /// 累積使用時間計算
    /// </summary>
    /// <param name="i_DeteriorationRatio">機能低下度</param>
    /// <returns>累積使用時間</returns>
    public float CalcFatigue( float i_DeteriorationRatio )
    {
        // Inverse of CalcDeteriorationRatio: with a durability of 200, a ratio of 0.25 gives 50
        // and a ratio of 1 or more gives the full 200.
        if( this.durability < 0f ) return 0f;
        if( i_DeteriorationRatio <= 0f ) return 0f;
        if( 1.0f <= i_DeteriorationRatio ) return this.durability;


        return i_DeteriorationRatio * this.durability;
    }
}

/// <summary>
/// 武器定義
/// </summary>
[Serializable]
public class CWeaponDef : IWeaponDef, ITradeInItemDef
{
	public const int InvalidId = 0;

    public int id;
    public EWeaponType eWeaponType;
    public EObjectAttr eObjAttr;
    public EObjectCategory eAntiObjCat;
    public ERarety eRarety;
    public string modelResPath;
    public string picResPath;
    public int unlockCharacterleve;
    public int weight;
    public bool bSharable;
    public string name;
	public string shortName;
    [Multiline(2)]
    public string description;
    public List<CWeaponPerfParams> perfParamsList;
    public int tradeInPriceGMoney;
    public int reinforceDefId;
    public List<CWeaponReinforceLevelData> reinforceDataList;
    public float reloadTime;
    public int fireCueId;
    public int reloadCueId;
    public int addAmmoCueId;

    public int Id{ get{ return this.id; } }

    public EWeaponType WeaponType{ get{ return this.eWeaponType; } }

    public EObjectAttr ObjAttr{ get{ return this.eObjAttr; } }

    public EObjectCategory AntiObjCat{ get{ return this.eAntiObjCat; } }

    public ERarety Rarety{ get{ return this.eRarety; } }

    public string ModelResPath{ get{ return this.modelResPath; } }

    public string PicResPath{ get{ return this.picResPath; } }
    
	public int UnlockCharacterLevel{ get{ return this.unlockCharacterleve; } }
    
	public int Weight{ get{ return this.weight; } }

    public bool IsSharable{ get{ return this.bSharable; } }

    public string Name{ get{ return this.name; } }

	public string ShortName{ get{ return this.shortName; } }

    public string Description{ get{ return this.description; } }

    public int ReinforceDefId{ get{ return this.reinforceDefId; } }

    /// <summary>
    /// The level cap depends on rarity alone; any rarity not listed gives 0.
    /// </summary>
    public int MaxLevel{
        get {
            switch( this.eRarety )
			{
            case ERarety.R1: return 3;
            case ERarety.R2: return 4;
            case ERarety.R3: return 5;
            case ERarety.R4: return 6;
            case ERarety.R5: return 7;
            case ERarety.R6: return 9;
            }

            return 0;
        }
    }

    public float ReloadTime{ get{ return this.reloadTime; } }

    public int TradeInPriceGMoney{ get{ return this.tradeInPriceGMoney; } }

	public int FireCueId{ get{ return this.fireCueId; } }
	public int ReloadCueId{ get{ return this.reloadCueId; } }
	public int AddAmmoCueId{ get{ return this.addAmmoCueId; } }

	private readonly string[] CategoryNameList = new string[]{ "アサルトライフル", "ショットガン", "ハンドガン", "ロケットランチャー", "ハンドグレネード", "グレネードランチャー", "スナイパーライフル", "サブマシンガン", "特殊" };
	/// <summary>
	/// Etc maps to the last name; any other type uses its enum value minus one, so a type of value
	/// 1 maps to the first name.
	/// </summary>
	public string CategoryName{ get{ return this.CategoryNameList[ ( EWeaponType.Etc == this.WeaponType ) ? (this.CategoryNameList.Length - 1) : ( (int)this.WeaponType - 1 ) ]; } }
	

	public IWeaponReinforceLevelData GetLevelReinforceData( int i_CurrentLevel )
    {
        // Unlike GetPerfParams, a negative or out-of-range level returns null instead of being
        // clamped.
        if( null == this.reinforceDataList || 0 == this.reinforceDataList.Count || this.reinforceDataList.Count <= i_CurrentLevel || i_CurrentLevel < 0 ) {
			return null;
		}
		
		return this.reinforceDataList[ i_CurrentLevel ];
    }

    /// <summary>
    /// The level is clamped into the list: a negative level gives the first entry, and with three
    /// entries, level 5 gives the entry at index 2.
    /// </summary>
    public IWeaponPerfParams GetPerfParams( int i_Level )
    {
        if( null == this.perfParamsList || 0 == this.perfParamsList.Count ) {
			return null;
		}

        if( i_Level < 0 ) {
			return this.perfParamsList[ 0 ];
		}

		int iListSize = this.perfParamsList.Count;
		if( iListSize <= i_Level ) {
			return this.perfParamsList[ (iListSize - 1) ];
		}

		return this.perfParamsList[ i_Level ];
    }

    /// <summary>
    /// Counts thresholds passed in order, stopping at the first one not met; the first entry's
    /// necessaryExp is never read. With thresholds 0, 100 and 250, an experience of 150 passes 100,
    /// stops at 250, and gives level 1.
    /// </summary>
    public int CalcLevel( uint i_Exp )
    {
        if( null == this.perfParamsList ) {
			return 0;
		}

        int iListSize = this.perfParamsList.Count;
        if( iListSize <= 1 ) {
			return 0;
		}


        int iLevel = 0;
		for( int i = 0; i < ( iListSize - 1 ); ++i) {
			uint iNextNecessaryExp = this.perfParamsList[ (i + 1) ].necessaryExp;
			if( i_Exp < iNextNecessaryExp ) {
				break;
			}

			++iLevel;
		}

		return iLevel;
    }

    public float CalcDeteriorationRatio( int i_Level, float i_Fatigue )
    {
        // GetPerfParams returns null for a missing or empty list, so both fatigue conversions need
        // at least one entry.
        IWeaponPerfParams baseData = this.GetPerfParams( i_Level );

        return baseData.CalcDeteriorationRatio( i_Fatigue );
    }
    
    public float CalcFatigue( int i_Level, float i_DeteriorationRatio )
    {
        IWeaponPerfParams baseData = this.GetPerfParams( i_Level );

        return baseData.CalcFatigue( i_DeteriorationRatio );
    }

    /// <summary>
    /// Builds a broken, unfatigued weapon at i_Level that uses this definition's id for both ids,
    /// copying the first perf entry's broken-state damage and ammo counts into the reinforce
    /// fields, whatever the level.
    /// </summary>
    public IUserWeaponData GetBrokenUserWeaponData( int i_Level )
    {
        CUserWeaponData wpn = new CUserWeaponData();
        wpn.level = 0;
        wpn.belongingId = this.id;
        wpn.weaponId = this.id;
        wpn.fatigue = 0.0f;
        wpn.level = i_Level;
        wpn.eState = EWeaponState.Broken;
        IWeaponStrengthParams brokenStrengthParams = this.perfParamsList[ 0 ].GetStrengthParams( EWeaponState.Broken );
        wpn.reinforceDamageToHuman = brokenStrengthParams.DamageToHuman;
        wpn.reinforceDamageToMaterial = brokenStrengthParams.DamageToMaterial;
        wpn.reinforceMaxMagazineAmmoCount = brokenStrengthParams.MaxMagazineAmmoCount;
        wpn.reinforceMaxSpareAmmoCount = brokenStrengthParams.MaxSpareAmmoCount;

        return wpn;
    }
}
