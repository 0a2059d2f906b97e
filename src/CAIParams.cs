/*
 * Holds the tuning values for one AI and serves them through IAIParams. Rates are edited and
 * stored as percents from 0 to 100, and the rate getters divide by 100, so a caller always gets a
 * fraction. The copy constructor reads an IAIParams and multiplies those fractions by 100 to get
 * back the stored form. Values without a percent meaning (angle, sensing range, wait time, climb
 * flag, threshold damage, head-shot rate and aim times) are stored and returned unscaled.
 */
using UnityEngine;

/// <summary>
/// AIパラメータ定義.
/// </summary>
[System.Serializable]
public class CAIParams : IAIParams
{
    //--------------コントロールタブで設定できる行動------------//
    [Range(0.0f , 100.0f)]
    public float    skillUseRateAttacker;              // スキル発動率(アタッカー)
    [Range(0.0f , 100.0f)]
    public float    skillUseRateDefender;              // スキル発動率(ディフェンダー)
    [Range(0.0f , 100.0f)]
    public float    skillUseRateMedic;                 // スキル発動率(メディック)
    [Range(0.0f , 100.0f)]
    public float    skillUseRateEngineer;              // スキル発動率(エンジニア)

    /// <summary>
    /// The Range attributes only clamp values edited in the inspector; values set from code or by
    /// the copy constructor are not checked.
    /// </summary>
    [Range(0.0f, 90.0f)]
    public float visibilityAngle;           // 視界の角度(要はどれだけ遠くまで視界が届くか)
    public float visibilityCoefficient;     // 視界直線上スキャン係数＝視界距離の割合(要はどれだけ近くから判定を取るか)
    public float sensingCircleRange;          // 円センシング処理用の半径(要はどれだけ気づくのが遅いか)
    /// <summary>
    /// Read back unchanged by WaitTime, in the same units it was entered.
    /// </summary>
    public float waitTime; // 判定を取って見失うまでの経過時間(要は、見失いにくさ)

    public bool canClimbOver; // 乗り越え可

    //--------------コントロールタブで設定できない行動------------//

    //---リロード率---//
    [Range(0.0f, 100.0f)]
    public float reloadCoverRate;           // オート再装填を行う確率

    //---ターゲット優先度---//
    [Range(0.0f, 100.0f)]
    public float    killPriorityHPRate;                     // ターゲット優先度：倒す優先度
    [Range(0.0f, 100.0f)]
    public float    escapePriorityHPRate;                   // ターゲット優先度：撤退優先度
    /// <summary>
    /// Unlike the HP rates, this is a plain amount with no percent scaling.
    /// </summary>
    public float    thresholdDamage;                        // ターゲット優先度：評価対象判定
    
    //---敵難易度による性能値---//
    public float headShotRate;

    /// <summary>
    /// Neither constructor assigns headShotRate or the four aim times, so they stay zero unless
    /// filled in by serialization. The copy constructor does not read them from its source.
    /// </summary>
    public float sniperAimTime;
    public float rocketLauncherAimTime;
    public float grenadeLauncherAimTime;
    public float otherAimTime;

    /// <summary>
    /// 初期化
    /// </summary>
    public CAIParams()
    {
        // Defaults are in percent, so 100 here makes SkillUseRate return 1.0 for this class.
        skillUseRateAttacker        = 100.0f;
        skillUseRateDefender        = 100.0f;
        skillUseRateMedic           = 100.0f;
        skillUseRateEngineer        = 100.0f;
        visibilityAngle             = 90.0f;
        // 10 percent reads back as 0.1 through VisibilityCoefficient.
        visibilityCoefficient       = 10.0f;
        sensingCircleRange          = 100.0f;
        waitTime                    = 0.0f;
        canClimbOver                = true;
        reloadCoverRate             = 100.0f;
        // 5 and 30 read back as 0.05 and 0.3 through the HP-rate getters.
        killPriorityHPRate          = 5.0f;
        escapePriorityHPRate        = 30.0f;
        thresholdDamage             = 10.0f;
    }

    /// <summary>
    /// 初期化(インターフェイスから作成)
    /// </summary>
    public CAIParams(IAIParams pa)
    {
        // Each fraction from the interface is turned back into a percent, so a SkillUseRate of
        // 0.25 is stored as 25 and reads back as 0.25 again.
        skillUseRateAttacker        = pa.SkillUseRate(EClass.Attacker) * 100.0f;
        skillUseRateDefender        = pa.SkillUseRate(EClass.Defender) * 100.0f;
        skillUseRateMedic           = pa.SkillUseRate(EClass.Medic) * 100.0f;
        skillUseRateEngineer        = pa.SkillUseRate(EClass.Engineer) * 100.0f;
        // These have no percent scaling, so they are copied as they are.
        visibilityAngle             = pa.VisibilityAngle;
        visibilityCoefficient       = pa.VisibilityCoefficient * 100.0f;
        sensingCircleRange          = pa.SensingCircleRange;
        waitTime                    = pa.WaitTime;
        canClimbOver                = pa.CanClimbOver;
        reloadCoverRate             = pa.ReloadCoverRate * 100.0f;
        killPriorityHPRate          = pa.KillPriorityHPRate * 100.0f;
        escapePriorityHPRate        = pa.EscapePriorityHPRate * 100.0f;
        thresholdDamage             = pa.ThresholdDamage;
    }
    
    /// <summary>
    /// スキル発動頻度
    /// </summary>
    public float SkillUseRate(EClass i_Class)
    {
        // Converts the stored percent for the class to a fraction. For example,
        // skillUseRateEngineer 40 gives 0.4.
        switch (i_Class)
        {
        case EClass.Attacker:
            return skillUseRateAttacker / 100.0f;
        case EClass.Defender:
            return skillUseRateDefender / 100.0f;
        case EClass.Medic:
            return skillUseRateMedic / 100.0f;
        case EClass.Engineer:
            return skillUseRateEngineer / 100.0f;
        // Any EClass value other than the four roles gets a rate of 0.
        default:
            return 0.0f;
        }
    }

    /// <summary>
    /// 視覚判定取得
    /// </summary>
    public float VisibilityAngle
    {
        get { return this.visibilityAngle; }
    }
    
    /// <summary>
    /// 視界直線上スキャン係数＝視界距離の割合
    /// </summary>
    public float VisibilityCoefficient
    {
        // Returns the stored percent as a fraction. This is the inverse of the multiplication by
        // 100 in the copy constructor.
        get { return this.visibilityCoefficient / 100.0f; }
    }

    /// <summary>
    /// センシング処理距離
    /// </summary>
    public float SensingCircleRange
    {
        get { return this.sensingCircleRange; }
    }

    /// <summary>
    /// 見失うまでの秒数
    /// </summary>
    public float WaitTime
    {
        get { return this.waitTime; }
    }

    /// <summary>
    /// 乗り越え可
    /// </summary>
    public bool CanClimbOver
    {
        get { return this.canClimbOver; }
    }

    /// <summary>
    /// リロード確率
    /// </summary>
    public float ReloadCoverRate
    {
        // With the default of 100 this returns 1.0.
        get { return this.reloadCoverRate / 100.0f; }
    }

    /// <summary>
    /// 倒す優先度：HP率
    /// </summary>
    public float KillPriorityHPRate
    {
        get { return this.killPriorityHPRate / 100.0f; }
    }

    /// <summary>
    /// 撤退優先度：HP率
    /// </summary>
    public float EscapePriorityHPRate
    {
        get { return this.escapePriorityHPRate / 100.0f; }
    }

    /// <summary>
    /// 規定以上のダメージを受けている場合は優先度を上げる
    /// </summary>
    public float ThresholdDamage
    {
        get { return this.thresholdDamage; }
    }

    /// <summary>
    /// ヘッドショット確率
    /// </summary>
    public float HeadShotRate
    {
        get { return this.headShotRate; }
    }

    /// <summary>
    /// スナイパーを構えている時間
    /// </summary>
    public float SniperAimTime
    {
        get { return this.sniperAimTime; }
    }
    
    /// <summary>
    /// ロケットランチャーを構えている時間
    /// </summary>
    public float RocketLauncherAimTime
    {
        get { return this.rocketLauncherAimTime; }
    }
    
    /// <summary>
    /// グレネードランチャーを構えている時間
    /// </summary>
    public float GrenadeLauncherAimTime
    {
        get { return this.grenadeLauncherAimTime; }
    }
    
    /// <summary>
    /// その他の武器のを構えている時間
    /// </summary>
    public float OtherAimTime
    {
        get { return this.otherAimTime; }
    }

	/// <summary>
	/// Sniper rifles and rocket and grenade launchers each have their own aim time. Every other
	/// EWeaponType uses OtherAimTime.
	/// </summary>
	public float AimTime(EWeaponType type)
	{
		switch(type)
		{
		case EWeaponType.SniperRifle:
			return SniperAimTime;
		case EWeaponType.RocketLauncher:
			return RocketLauncherAimTime;
		case EWeaponType.GrenadeLauncher:
			return GrenadeLauncherAimTime;
		default:
			return OtherAimTime;
		}
	}
}
