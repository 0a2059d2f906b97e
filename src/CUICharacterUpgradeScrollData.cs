/*
 * Previews a character upgrade before it is committed. SetUpgradeChip totals the experience, medal
 * cost and gold cost of the chosen chips. The level properties then compare the level reached from
 * the stored Exp with the level reached from Exp plus that added experience, clamped to one below
 * the player's user level. The parameter getters subtract current-level stats from upgraded-level
 * stats, and the two cost properties turn the upgrade time or the remaining reinforcement time
 * into a price. Every level and stat lookup goes through CharacterDef, which looks the definition
 * up on first access and keeps it.
 */
using System;
using System.Collections.Generic;

public class CUICharacterUpgradeScrollData : CUserCharacterData
{
    /// <summary>
    /// Filled on the first access of CharacterDef and reused after that.
    /// </summary>
    private ICharacterDef m_CharacterDef;

    /// <summary>
    /// Selects which stat GetUpgradeParams and GetDiffParams compare; WeaponWeight reads the
    /// MaxWeaponWeight stat.
    /// </summary>
    public enum UpgradeParamType
	{
        MaxHealth = 0,
	    Defense,
        ClassPower,
        ClassCoolTime,
        ClassRange,
        ShieldCapacity,
        MoveSpeed,
        StandSquatSpeed,
        ReloadSpeed,
        WeaponWeight,
    }

    //経験値
	public uint m_nAddExp 
    {
		get;
		set;
	}

    //使うメダル
    public int m_nUpgradeCost
    {
        get;
        set;
    }

    //使うゴールド
    public int m_nUpgradeGoldCost
    {
        get;
        set;
    }

	/// <summary>
	/// Added experience and medal cost start at zero, so before SetUpgradeChip runs the
	/// after-upgrade level equals the current level unless the user-level cap lowers it.
	/// </summary>
	public CUICharacterUpgradeScrollData(IUserCharacterData data) : base(data){
        m_nAddExp = 0;
        m_nUpgradeCost = 0;
    }

    public ICharacterDef CharacterDef
    {
        get
        {
            // The definition is fetched from the resource database by CharacterId; when CheckNull
            // reports it missing, the getter returns null.
            if (m_CharacterDef == null)
            {
                m_CharacterDef = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(CharacterId);
                if (m_CharacterDef.CheckNull()) return null;
            }
            return m_CharacterDef;
        }
    }

	//現在のレベル
	public int Level
    {
        // Level comes from the stored Exp only, so it ignores the chips chosen in SetUpgradeChip;
        // the UI shows it plus one.
        get { return CharacterDef.CalcLevel(Exp); }
    }

    //強化のレベル
    public int UpgradeAfterLevel
    {
        get
        {
            ulong UserExp = CMonoSingleton<CSaveDataManager>.Instance.UserData.Exp;
            int UserLevel = CMonoSingleton<CResourceManager>.Instance.DB.CalcUserLevel(UserExp);

            // The cap is the player's user level minus one, and CheckExpOver computes it the same
            // way.
            int UserMaxLevel = UserLevel - 1;
            int nLv = this.CharacterDef.CalcLevel(Exp + m_nAddExp);

            // Example: user level 10 gives a cap of 9; if Exp plus m_nAddExp would reach level 12
            // the result is 9, and if it reaches 7 the result is 7.
            return nLv <= UserMaxLevel ? nLv : UserMaxLevel;
        }
    }

    //今
    public bool CheckExpOver
    {
        get
        {
            ulong UserExp = CMonoSingleton<CSaveDataManager>.Instance.UserData.Exp;
            int UserLevel = CMonoSingleton<CResourceManager>.Instance.DB.CalcUserLevel(UserExp);

            int UserMaxLevel = UserLevel - 1;

            int p = this.CharacterDef.CalcLevel(Exp + m_nAddExp);

            // Compares the unclamped level, so true means the chosen experience goes past the cap
            // and UpgradeAfterLevel is being clamped; with a cap of 9, a reachable level of 9
            // gives false and 10 gives true.
            return p > UserMaxLevel;
        }
    }

    //今のレベルの能力取得
    public ICharacterPerfParams NowLevelParams
    {
        get { return CharacterDef.GetPerfParams(Level); }
    }

	//最大レベルに達しているか
	public bool IsLevelMax
    {
		// Tests the clamped after-upgrade level, not the current one, against MaxLevel-1.
		get{ return this.UpgradeAfterLevel >= this.CharacterDef.MaxLevel-1; }
	}

    //次のレベルの経験値
    public uint NextNecessaryExp
    {
        get
        {
            // At the top level there is no next level, so the requirement of the after-upgrade
            // level itself is read instead of UpgradeAfterLevel+1.
            int lv_num = IsLevelMax ? UpgradeAfterLevel : UpgradeAfterLevel + 1;
            return CharacterDef.GetPerfParams(lv_num).NecessaryExp;
        }
    }

    //下のレベルの経験値
    public uint BeforeNecessaryExp
    {
        // Paired with NextNecessaryExp, this gives the requirements of the after-upgrade level and
        // of the level after it.
        get { return CharacterDef.GetPerfParams(UpgradeAfterLevel).NecessaryExp; }
    }

    //強化後の能力取得
    public ICharacterPerfParams UpgradeAfterParams
    {
        get { return CharacterDef.GetPerfParams(UpgradeAfterLevel); }
    }

    //アップグレードタイム
    public long UpgradeTime
    {
        // Upgrade time is 0.8 per point of added experience, truncated to a whole number: 1000
        // added experience gives 800.
        get { return (long)(m_nAddExp * 0.8f); }
    }

    public long UntilReinforceEndSeconds
    {
        get
        {
            // The time held by CWebRequestManager is subtracted from the reinforcement end, both
            // as Unix seconds; the result turns negative once the end time has passed.
            return CSystemManager.DateTimeToUnixTime(this.ReinforceEndDate) - CSystemManager.DateTimeToUnixTime(CMonoSingleton<CWebRequestManager>.Instance.NowTime);
        }
    }

    public int ImmediatelyReinforceCost
    {
        get
        {
            //(固定金額) + (強化時間 * 時間単価)
            int time_money = (int)System.Math.Round((this.UpgradeTime / 60L) * 0.3 + 3d, MidpointRounding.AwayFromZero);
            // The time part divides UpgradeTime by 60 with integer division before applying the
            // rate. Example: UpgradeTime 800 gives 13, then 13 * 0.3 + 3 = 6.9, rounded to 7, and
            // 7 is added to the chips' gold cost.
            int cost = this.m_nUpgradeGoldCost + time_money;
            return cost;
        }
    }

    public int SpeedReinforceCost
    {
        get
        {
            // Same formula as the time part of ImmediatelyReinforceCost, but on the seconds still
            // remaining. Example: 150 seconds gives 2, and 2 * 0.3 + 3 = 3.6 rounds to 4. Under 60
            // seconds left gives the fixed 3. From 120 seconds past the end time the result falls
            // below 3.
            return (int)System.Math.Round((this.UntilReinforceEndSeconds / 60L) * 0.3 + 3d, MidpointRounding.AwayFromZero);
        }
    }

    //AddExpをセットします
    public void SetUpgradeChip(List<CUICharaChipScrollData> chips)
    {
        // All three totals are reset before summing, so each call replaces the previous selection
        // instead of adding to it; an empty list leaves them at zero.
        this.m_nAddExp = 0;
        this.m_nUpgradeCost = 0;
        this.m_nUpgradeGoldCost = 0;
        foreach (CUICharaChipScrollData item in chips)
        {
            // Each chip row contributes its own point and cost totals; both cost calls are given
            // the chip definition's rarity.
            this.m_nAddExp += (uint)item.GetUpgradePoint();
            this.m_nUpgradeCost += item.GetUpgradeCost(item.ChipDef.Rarety);
            this.m_nUpgradeGoldCost += item.GetUpgradeGoldCost(item.ChipDef.Rarety);
        }
    }

    //引数で渡されたparam_typeの値を取得する(上げ下げでプラスマイナスしてます)
    public float GetUpgradeParams(UpgradeParamType param_type)
    {
        // A positive result means the stat rises after the upgrade and a negative one that it
        // falls. When the after-upgrade level equals the current level every case returns 0, as
        // does a value outside the enum.
        switch (param_type)
        {
            case UpgradeParamType.MaxHealth: return this.UpgradeAfterParams.MaxHealth - this.NowLevelParams.MaxHealth;
            case UpgradeParamType.Defense: return this.UpgradeAfterParams.Defense - this.NowLevelParams.Defense;
            case UpgradeParamType.ClassPower: return this.UpgradeAfterParams.ClassPower - this.NowLevelParams.ClassPower;
            case UpgradeParamType.ClassCoolTime: return this.UpgradeAfterParams.ClassCoolTime - this.NowLevelParams.ClassCoolTime;
            case UpgradeParamType.ClassRange: return this.UpgradeAfterParams.ClassRange - this.NowLevelParams.ClassRange;
            case UpgradeParamType.ShieldCapacity: return this.UpgradeAfterParams.ShieldCapacity - this.NowLevelParams.ShieldCapacity;
            case UpgradeParamType.MoveSpeed: return this.UpgradeAfterParams.MoveSpeed - this.NowLevelParams.MoveSpeed;
            case UpgradeParamType.StandSquatSpeed: return this.UpgradeAfterParams.StandSquatSpeed - this.NowLevelParams.StandSquatSpeed;
            case UpgradeParamType.ReloadSpeed: return this.UpgradeAfterParams.ReloadSpeed - this.NowLevelParams.ReloadSpeed;
            case UpgradeParamType.WeaponWeight: return this.UpgradeAfterParams.MaxWeaponWeight - this.NowLevelParams.MaxWeaponWeight;
            default: return 0;
        }
    }

    //引数で渡されたparam_typeの値を取得する(上げ下げでプラスマイナスしてます)
    public float GetDiffParams(UpgradeParamType param_type, ICharacterPerfParams target_params)
    {
        // Same mapping as GetUpgradeParams, but the current-level stats are subtracted from a
        // caller-supplied parameter set instead of the after-upgrade level's.
        switch (param_type)
        {
            case UpgradeParamType.MaxHealth: return target_params.MaxHealth - this.NowLevelParams.MaxHealth;
            case UpgradeParamType.Defense: return target_params.Defense - this.NowLevelParams.Defense;
            case UpgradeParamType.ClassPower: return target_params.ClassPower - this.NowLevelParams.ClassPower;
            case UpgradeParamType.ClassCoolTime: return target_params.ClassCoolTime - this.NowLevelParams.ClassCoolTime;
            case UpgradeParamType.ClassRange: return target_params.ClassRange - this.NowLevelParams.ClassRange;
            case UpgradeParamType.ShieldCapacity: return target_params.ShieldCapacity - this.NowLevelParams.ShieldCapacity;
            case UpgradeParamType.MoveSpeed: return target_params.MoveSpeed - this.NowLevelParams.MoveSpeed;
            case UpgradeParamType.StandSquatSpeed: return target_params.StandSquatSpeed - this.NowLevelParams.StandSquatSpeed;
            case UpgradeParamType.ReloadSpeed: return target_params.ReloadSpeed - this.NowLevelParams.ReloadSpeed;
            case UpgradeParamType.WeaponWeight: return target_params.MaxWeaponWeight - this.NowLevelParams.MaxWeaponWeight;
            default: return 0;
        }
    }

	public void SetLevelAfterUpgrade(){
	}
}
