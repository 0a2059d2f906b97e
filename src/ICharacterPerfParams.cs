/// <summary>
/// キャラクターレベル毎の性能情報インターフェース
/// </summary>
public interface ICharacterPerfParams
    {
        /// <summary>
        /// 次レベル情報に必要な経験値
        /// 
        /// 0はループ
        /// </summary>
        uint NecessaryExp { get; }

        /// <summary>
        /// 装備可能重量
        /// </summary>
        int MaxWeaponWeight { get; }

        /// <summary>
        /// ＨＰ上限値
        /// </summary>
        float MaxHealth { get; }

        /// <summary>
        /// 防御力
        /// </summary>
        float Defense { get; }

        /// <summary>
        /// クラス攻撃力（クラスごとに違う）
        /// </summary>
        float ClassPower { get; }

        /// <summary>
        /// クラス攻撃力　増加率
        /// </summary>
        float ClassPowerRatio { get; }

        /// <summary>
        /// クラス効果値増減命令
        /// </summary>
        float ClassDiffReturn(EClass i_eClass, float inTargetSatus);

        /// <summary>
        /// クラス能力名
        /// </summary>
        string ClassAbilityNameText( EClass i_eClass );

        /// <summary>
        /// クラス攻撃力　増加率のテキストを取得する
        /// </summary>
        string ClassPowerText( EClass i_eClass );

        /// <summary>
        /// クラスクールタイム
        /// </summary>
        float ClassCoolTime { get; }
        /// <summary>
        /// クラスクールタイム　増加率
        /// </summary>
        float ClassCoolTimeRatio { get; }
        /// <summary>
        /// クラスクールタイム増加の値を取得する 
        /// </summary>
        string ClassCoolTimeText( float f_defultTime);

        /// <summary>
        /// クラス効果範囲(m)
        /// </summary>
        float ClassRange { get; }
        /// <summary>
        /// クラス効果範囲　増加率
        /// </summary>
        float ClassRangeRatio { get; }
        /// <summary>
        /// クラス効果範囲Upを値を取得する
        /// </summary>
        string ClassRangeText( EClass i_eClass );

        /// <summary>
        /// シールド能力値/定数
        /// </summary>
        float ShieldCapacity { get; }

        /// <summary>
        /// 移動速度
        /// </summary>
        float MoveSpeed { get; }

        /// <summary>
        /// 移動速度　増加率
        /// </summary>
        float MoveSpeedRatio { get; }

        /// <summary>
        /// 移動速度　UpTextを取得する
        /// </summary>
        string MoveSpeedText();

        /// <summary>
        /// 立ち状態or屈み状態の移動スピード
        /// </summary>
        float StandSquatSpeed { get; }
        /// <summary>
        /// 立ち状態or屈み状態の移動スピード　増加率
        /// </summary>
        float StandSquatSpeedRatio { get; }
        /// <summary>
        /// 立ちor屈み時の速度　移動速度　UpTextを取得する
        /// </summary>
        string StandSquatSpeedText();

        /// <summary>
        /// リロード速度
        /// </summary>
        float ReloadSpeed { get; }

        /// <summary>
        /// リロード速度　増加率
        /// </summary>
        float ReloadSpeedRatio { get; }

        /// <summary>
        /// スキル数
        /// </summary>
        int SkillCount { get; }
        /// <summary>
        /// スキル取得
        /// </summary>
        ICharacterSkill GetSkill(int i_Index);
        /// <summary>
        /// スキルの効果値を取得
        /// </summary>
        string GetSkillEffectText(ICharacterSkill i_Skill);
    }
