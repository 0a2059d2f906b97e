/*
 * Fills character status labels from a performance-parameter object and shows upgrade increments
 * beside them. SetCharaStatus hides every increment object first, then writes the base values and
 * skill lines, so SetUpgradeParams has to run after it for increments to stay visible.
 * SetUpgradeParams shows positive increments either for the next upgrade or against another item's
 * current-level parameters, and rewrites skill lines with post-upgrade skills only in the first
 * case. GetSkillEffectText is the shared formatting of one skill line.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// キャラクターのステータスを表示する
/// </summary>
public class CUICharacterStatusTexts : MonoBehaviour
{
    [SerializeField]
    Text m_HealthText;              // HP
    [SerializeField]
    Text m_DefenseText;             // 装甲
    [SerializeField]
    Text m_ClassPowerText;          // クラス効果値
    [SerializeField]
    Text m_ClassPowerNameText;      // クラス効果値の名前
    [SerializeField]
    Text m_ClassCoolTimeText;       // クラス効果クールタイム
    [SerializeField]
    Text m_ClassRangeText;          // クラス効果範囲
    [SerializeField]
    Text m_ShieldCapacityText;      // 盾の耐久値
    [SerializeField]
    Text m_MoveSpeedText;           // 移動速度
    [SerializeField]
    Text m_StandSquatSpeedText;     // 立ち状態からしゃがむまでの時間
    [SerializeField]
    Text m_ReloadSpeedText;         // リロードスピード
    [SerializeField]
    Text m_WeaponWeightText;        // 搭乗可能重量

    /// <summary>
    /// スキルテキスト
    /// </summary>
    [SerializeField]
    Text[] m_SkillTexts;

    /// <summary>
    /// アップグレードした値を表示する
    /// </summary>
    [SerializeField]
    CUIWeaponReinforceParamView.Add_Param_Object[] m_AddParamObj;

    /// <summary>
    /// ステータスの値と表示をを編集する
    /// </summary>
    public void SetCharaStatus( ICharacterPerfParams i_Param, EClass i_eClass )
    {
        // アップグレード値を非表示に戻す
        foreach( var item in this.m_AddParamObj )
        {
            // Increments are hidden even when the parameters turn out to be null.
            item.SetActive( false );
        }

        // With null parameters, every label keeps its previous text.
        if( i_Param.IsNull() )
            return;

        // UI表示を変更する
        m_HealthText.text = i_Param.MaxHealth.ToString( "0" );
        // "0" rounds to a whole number with no decimals, e.g. 123.6 shows "124".
        m_DefenseText.text = i_Param.Defense.ToString( "0" );

        // クラス効果値
        m_ClassPowerText.text =
            i_eClass == EClass.Attacker
            ? i_Param.ClassPower.ToString() + "秒"
            : i_Param.ClassPower.ToString();

        // クラス効果値の名前
        if ( m_ClassPowerNameText != null )
        {
            // Unlisted classes leave the previous name text in place.
            switch (i_eClass)
            {
                case EClass.Attacker:
                    m_ClassPowerNameText.text = "・ステルス時間";
                    break;
                case EClass.Defender:
                    m_ClassPowerNameText.text = "・地雷ダメージ";
                    break;
                case EClass.Medic:
                    m_ClassPowerNameText.text = "・HP回復";
                    break;
                case EClass.Engineer:
                    m_ClassPowerNameText.text = "・施設修理";
                    break;
                default:
                    break;
            }
        }

        // "0.#" keeps at most one decimal: 1.5 stays "1.5" and 2.0 shows "2".
        m_ClassCoolTimeText.text = i_Param.ClassCoolTime.ToString( "0.#" ) + "秒";
        m_ClassRangeText.text = i_Param.ClassRangeText(i_eClass);
        m_ShieldCapacityText.text = i_Param.ShieldCapacity.ToString( "0" );
        m_MoveSpeedText.text = i_Param.MoveSpeed.ToString( "0" ) + "m/s";
        m_StandSquatSpeedText.text = i_Param.StandSquatSpeed.ToString( "0" );
        m_ReloadSpeedText.text = i_Param.ReloadSpeed.ToString( "0" );
        this.m_WeaponWeightText.ValidAction( (txt) => { txt.text = i_Param.MaxWeaponWeight.ToString( "0" ); } );

        // Slots beyond SkillCount get the placeholder dash line so earlier text does not linger.
        for( int s = 0; s < m_SkillTexts.Length; ++s )
        {
            if( s < i_Param.SkillCount )
            {
                ICharacterSkill skill = i_Param.GetSkill( s );

				this.m_SkillTexts[s].text = GetSkillEffectText( skill );
			}
            else
            {
                m_SkillTexts[s].text = "・―――";
            }
        }
    }

    /// <summary>
    /// アップグレード値を編集する
    /// </summary>
    public void SetUpgradeParams( CUICharacterUpgradeScrollData data, CUICharacterUpgradeScrollData target_data = null )
    {
		// The array index doubles as the UpgradeParamType value, so the slot order must follow the
		// enum's order; null slots are skipped.
		for ( int i = 0;  i < this.m_AddParamObj.Length; ++i )
		{
			if ( this.m_AddParamObj[i] == null )
				continue;

			// アップグレードタイプ
			var type = (CUICharacterUpgradeScrollData.UpgradeParamType)i;
			// With target_data, this is data's difference against the target's current-level
			// parameters; otherwise it is the gain from upgrading data.
			float param =
                target_data != null
                ? data.GetDiffParams(type, target_data.NowLevelParams)
                : data.GetUpgradeParams(type);
            // 値が0の場合は非表示にする
            if (param <= 0)
            {
                // Zero or negative values are hidden rather than shown.
                this.m_AddParamObj[i].SetActive(false);
                continue;
            }
			// UI表示する文字列を生成
			string text = string.Empty;
			// Class power gets seconds only for attackers, as in SetCharaStatus; cool time gets
			// one decimal and seconds, range one decimal and a percent sign, and everything else a
			// whole number.
			switch (type)
			{
				case CUICharacterUpgradeScrollData.UpgradeParamType.ClassPower:
                    text = data.CharacterDef.Class == EClass.Attacker
					  ? param.ToString() + "秒"
					  : param.ToString();
					break;
				case CUICharacterUpgradeScrollData.UpgradeParamType.ClassCoolTime:
					text = param.ToString( "0.#" ) + "秒";
					break;
				case CUICharacterUpgradeScrollData.UpgradeParamType.ClassRange:
					text = param.ToString("0.#") + "%";
					break;
				default:
					text = param.ToString("0"); 
					break;
			}
			// 表示する
			this.m_AddParamObj[i].SetText( text );
		}

        // 比較対象がない場合は
        if ( target_data == null )
        {
            // アップグレード後のステータスに切り替える
            for (int s = 0; s < m_SkillTexts.Length; ++s )
            {
                // Only without a comparison target do the skill lines switch to the post-upgrade
                // skills; with a target they keep what SetCharaStatus wrote.
                if (s < data.UpgradeAfterParams.SkillCount)
                {
                    ICharacterSkill skill = data.UpgradeAfterParams.GetSkill(s);
                    m_SkillTexts[s].text = GetSkillEffectText(skill);
                }
                else
                {
                    m_SkillTexts[s].text = "・―――";
                }
            }
        }
    }

	public static string GetSkillEffectText( ICharacterSkill i_Skill )
    {
        string skillInfoText = "・";

        // Each weapon-attack effect gets its own label; the factor is appended below.
        switch(i_Skill.Effect)
        {
            case ECharacterSkillEffect.AssaultRifleAttackUp:
                skillInfoText = "・アサルトライフルの攻撃力";
                break;
            case ECharacterSkillEffect.ShotgunAttackUp:
                skillInfoText = "・ショットガンの攻撃力";
                break;
            case ECharacterSkillEffect.HandgunAttackUp:
                skillInfoText = "・ハンドガンの攻撃力";
                break;
            case ECharacterSkillEffect.RocketLauncherAttackUp:
                skillInfoText = "・ロケットランチャーの攻撃力";
                break;
            case ECharacterSkillEffect.GrenadeLauncherAttackUp:
                skillInfoText = "・グレネードランチャーの攻撃力";
                break;
            case ECharacterSkillEffect.SniperRifleAttackUp:
                skillInfoText = "・スナイパーライフルの攻撃力";
                break;
            case ECharacterSkillEffect.SubmachineGunAttackUp:
                skillInfoText = "・サブマシンガンの攻撃力";
                break;
            default:
                {
                    // Unknown effects return "・未取得" with no factor.
                    return "・未取得";
                }
        }

        // Example: a shotgun skill with Factor 10 gives "・ショットガンの攻撃力10%UP".
        skillInfoText += i_Skill.Factor.ToString() + "%UP";

        return skillInfoText;
    }
}
