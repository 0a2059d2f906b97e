using System;
using System.Collections.Generic;

/// <summary>
///     キャラスキル情報
/// </summary>
[Serializable]
public class CCharacterSkill : ICharacterSkill
{
    public ECharacterSkillEffect effect;
    public float factor;

    /// <summary>
    ///     スキル種類
    /// </summary>
    public ECharacterSkillEffect Effect
    {
        get { return effect; }
    }

    /// <summary>
    /// 　効果
    /// </summary>
    public float Factor
    {
        get { return factor; }
    }
}

/// <summary>
///     キャラクター性能パラメータ
/// </summary>
[Serializable]
public class CCharacterPerfParams : ICharacterPerfParams
{
    /// <summary>
    /// Cumulative experience needed to reach this level entry; CalcLevel expects these to rise with
    /// the list index.
    /// </summary>
    public uint necessaryExp;
    public int maxWeaponWeight;
    public float maxHealth;
    public float defense;
    public float classPower;
    public float classCoolTime; // クラス能力クールタイム。
    public float classRange; // クラス能力影響範囲。
    public float shieldCapacity;
    public float moveSpeed; // 移動速度係数。
    public float standSquatSpeed; // 立ち/しゃがみ移動速度係数。
    public float reloadSpeed; // リロード速度。
    public List<CCharacterSkill> skillList;

    /// <summary>
    ///     必要累積経験値
    /// </summary>
    public uint NecessaryExp
    {
        get { return necessaryExp; }
    }

    /// <summary>
    ///     装備可能重量
    /// </summary>
    public int MaxWeaponWeight
    {
        get { return maxWeaponWeight; }
    }

    /// <summary>
    ///     ライフ最大値
    /// </summary>
    public float MaxHealth
    {
        get { return maxHealth; }
    }

    /// <summary>
    ///     防御力
    /// </summary>
    public float Defense
    {
        get { return defense; }
    }

    /// <summary>
    ///     クラス能力。
    ///     アタッカークラスなら透明化可能時間。
    ///     ディフェンダークラスならシールド有効時間。
    ///     エンジニアクラスならカバー修理速度。
    ///     メディッククラスなら周囲プレイヤーのライフ回復速度。
    /// </summary>
    public float ClassPower
    {
        get { return classPower; }
    }

    /// <summary>
    ///     クラス能力。(割合)
    /// </summary>
    public float ClassPowerRatio
    {
        get
        {
            // Stats are stored as percentages; for example 120 gives 1.2.
            return ClassPower * 0.01f; // 倍率なので割合に直す。
        }
    }

    /// <summary>
    /// クラス能力をStringで取得。
    /// </summary>
    /// <param name="i_eClass">クラス</param>
    /// <returns>クラス能力テキスト</returns>
    public string ClassAbilityNameText(EClass i_eClass)
    {
        switch(i_eClass)
        {
            case EClass.Attacker:
                return "ステルス";

            case EClass.Defender:
                return "シールド";

            case EClass.Engineer:
                return "カバー修理";

            case EClass.Medic:
                return "HP回復";
        }

        //NOTE: 何も該当しないときはINVALIDテキストを返す
        return "???";
    }

    /// <summary>
    /// クラス能力による効果または時間をStringで取得。
    /// </summary>
    /// <param name="i_eClass">クラス</param>
    /// <returns>クラス能力影響テキスト</returns>
    public string ClassPowerText(EClass i_eClass)
    {
        switch(i_eClass)
        {
            case EClass.Attacker:
                // Attacker and Defender values are durations, so they get the seconds suffix;
                // Engineer and Medic values are shown bare.
                return "" + classPower + "秒";

            case EClass.Defender:
                return "" + classPower + "秒";

            case EClass.Engineer:
                return "" + classPower + "";

            case EClass.Medic:
                return "" + classPower + "";
        }

        return "" + classPower;
    }

    /// <summary>
    /// インデックスクラスのクラス能力からパラメータを計算して返します
    /// </summary>
    /// <param name="i_eClass">クラス</param>
    /// <param name="inTargetStatus">再構築キャラクター定義1パラメータ</param>
    /// <returns>クラス能力による効果または時間</returns>
    public float ClassDiffReturn(EClass i_eClass, float inTargetStatus)
    {
        // The class argument is not used; the result is this level's classPower minus the given
        // value, for example 15 - 10 = 5.
        return classPower - inTargetStatus;
    }

    /// <summary>
    ///     クラス能力クールタイム。(クラス能力持続時間も兼ねる)
    /// </summary>
    public float ClassCoolTime
    {
        get { return classCoolTime; }
    }

    /// <summary>
    ///     クラス能力クールタイム。(割合)
    /// </summary>
    public float ClassCoolTimeRatio
    {
        get
        {
            return ClassCoolTime * 0.01f; // 倍率なので割合に直す。
        }
    }

    /// <summary>
    /// クラス能力クールタイムをStringで取得。
    /// </summary>
    /// <param name="f_defultTime">クラス能力クールタイム計算用の再構築キャラクター定義1クールタイム。</param>
    /// <returns>クラス能力のクールタイムテキスト</returns>
    public string ClassCoolTimeText(float f_defultTime)
    {
        // classCoolTime is a percent where above 100 shortens the time: base 20 with classCoolTime
        // 120 gives 20/100 * (100 - 20) = 16 seconds.
        return "" + ((f_defultTime/100.0f) * (100.0f - (classCoolTime - 100.0f))) + "秒";
    }

    /// <summary>
    ///     クラス能力の影響する距離。
    /// </summary>
    public float ClassRange
    {
        get { return classRange; }
    }

    /// <summary>
    ///     クラス能力の影響する距離。(割合)
    /// </summary>
    public float ClassRangeRatio
    {
        get
        {
            return ClassRange * 0.01f; // 倍率なので割合に直す。
        }
    }

    /// <summary>
    ///     クラス能力の影響する距離をStringで取得。
    /// </summary>
    /// <param name="i_eClass">クラス</param>
    /// <returns>クラス能力の影響する距離のテキスト</returns>
    public string ClassRangeText(EClass i_eClass)
    {
        switch(i_eClass)
        {
            case EClass.Attacker:
                return "" + ClassRange.ToString("0.#") + "m";

            case EClass.Defender:
                // 地雷武器の定義を取得
                int iMyMineId = CMonoSingleton<CResourceManager>.Instance.DB.GetCommonParametersDef().MineWeaponId;
                IWeaponDef myDefmine = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(iMyMineId);

                return "";

            case EClass.Engineer:
                return "" + ClassRange.ToString("0.#") + "m";

            case EClass.Medic:
                // Medic range is stored at 100 times the shown metres, for example 350 shows as
                // "3.5m"; Attacker and Engineer values are shown as stored.
                float temp_classrange = ClassRange/100.0f;
                return "" + temp_classrange.ToString("0.#") + "m";
        }

        // Any other class uses the same divide-by-100 rule as Medic.
        float temp_classrange2 = ClassRange/100.0f;
        return "" + temp_classrange2.ToString("0.#") + "m";
    }

    /// <summary>
    ///     シールド容量。
    /// </summary>
    public float ShieldCapacity
    {
        get { return shieldCapacity; }
    }

    /// <summary>
    ///     移動速度係数。
    /// </summary>
    public float MoveSpeed
    {
        get { return moveSpeed; }
    }

    /// <summary>
    ///     移動速度係数。(割合)
    /// </summary>
    public float MoveSpeedRatio
    {
        get
        {
            return MoveSpeed * 0.01f; // 倍率なので割合に直す。
        }
    }

    /// <summary>
    ///     移動速度係数をStringで取得。
    /// </summary>
    /// <returns>移動速度のテキスト</returns>
    public string MoveSpeedText()
    {
        // Shown as the offset from 100 with an explicit sign: 110 gives "+10", 95 gives "-5", 100
        // gives "+0".
        float plus = moveSpeed - 100.0f;
        string text = "";
        if (plus >= 0)
        {
            text = "+";
        }
        else
        {
            text = "-";
        }

        return text + Math.Abs(plus);
    }

    /// <summary>
    ///     立ち/しゃがみ移動速度係数。
    /// </summary>
    public float StandSquatSpeed
    {
        get { return standSquatSpeed; }
    }

    /// <summary>
    ///     立ち/しゃがみ移動速度係数。(割合)
    /// </summary>
    public float StandSquatSpeedRatio
    {
        get
        {
            return StandSquatSpeed * 0.01f; // 倍率なので割合に直す。
        }
    }

    /// <summary>
    ///     立ち/しゃがみ移動速度係数をStringで取得。
    /// </summary>
    /// <returns>立ち/しゃがみ移動速度のテキスト</returns>
    public string StandSquatSpeedText()
    {
        float plus = standSquatSpeed - 100.0f;
        string text = "";
        if (plus >= 0)
        {
            text = "+";
        }
        else
        {
            text = "-";
        }

        return text + Math.Abs(plus);
    }

    /// <summary>
    ///     リロード速度係数。
    /// </summary>
    public float ReloadSpeed
    {
        get { return reloadSpeed; }
    }

    /// <summary>
    ///     リロード速度係数。(割合)
    /// </summary>
    public float ReloadSpeedRatio
    {
        get
        {
            return ReloadSpeed * 0.01f; // 倍率なので割合に直す。
        }
    }


    /// <summary>
    /// スキルの数
    /// </summary>
    public int SkillCount
    {
        // Unlike GetSkill this throws when skillList is null.
        get { return skillList.Count; }
    }

    /// <summary>
    /// 指定添え字のスキルを取得
    /// </summary>
    public ICharacterSkill GetSkill(int i_Index)
    {
        // An out-of-range index or a missing list gives null instead of an exception.
        if (skillList == null || i_Index < 0 || 
            skillList.Count <= i_Index)
        {
            return null;
        }

        return skillList[i_Index];
    }

    /// <summary>
    /// 引数で受け取ったスキルに対応した文字列を生成して返す
    /// </summary>
    public string GetSkillEffectText(ICharacterSkill i_Skill)
    {
        // i_Skill must not be null; effects without a case fall through to the dashes placeholder.
        switch(i_Skill.Effect)
        {
        case ECharacterSkillEffect.AssaultRifleAttackUp:     return "ARの攻撃力UP";
        case ECharacterSkillEffect.ShotgunAttackUp:          return "SGの攻撃力UP";
        case ECharacterSkillEffect.HandgunAttackUp:          return "HGの攻撃力UP";
        case ECharacterSkillEffect.RocketLauncherAttackUp:   return "RLの攻撃力UP";
        case ECharacterSkillEffect.GrenadeLauncherAttackUp:  return "GLの攻撃力UP";
        case ECharacterSkillEffect.SniperRifleAttackUp:      return "SRの攻撃力UP";
        case ECharacterSkillEffect.SubmachineGunAttackUp:    return "SMの攻撃力UP";
        }

        return "------";
    }
}

/// <summary>
///     キャラクター定義
/// </summary>
[Serializable]
public class CCharacterDef : ICharacterDef
{
    public const int InvalidId = 0;

    /// <summary>
    /// 　キャラクターID
    /// </summary>
    public int id;

    /// <summary>
    /// 　キャラクタータイプ
    /// </summary>
    public ECharacter eCharaType;

    /// <summary>
    /// 　性別
    /// </summary>
    public ESex eSex;

    /// <summary>
    /// 　クラス
    /// </summary>
    public EClass eClass;

    /// <summary>
    ///     キャラクターモデルの優先リソースパス。(基本は同キャラクター名で*.assetb)
    /// </summary>
    public string modelResPath;

    /// <summary>
    ///     キャラクターモデルのスキンを適用させる対象マテリアル名。
    /// </summary>
    public string modelSkinReplaceMaterialName;

    /// <summary>
    ///     キャラクターモデルのスキンを適用させる対象テクスチャ名。
    /// </summary>
    public string modelSkinReplaceTextureName;

    /// <summary>
    ///     キャラクターモデルのスキンを適用させるテクスチャのリソースパス。
    /// </summary>
    public string modelSkinReplaceResPath;

    /// <summary>
    ///     イベント用キャラクタの優先リソースパス。
    /// </summary>
    public string eventModelResPath;

    /// <summary>
    ///     イベント用キャラクタの実世界Ⅲ型装備モデルに置き換えるパス。
    /// </summary>
    public string eventActualWorldModelResPath;

    /// <summary>
    ///     イベント用キャラクタのスキンを適用させる対象マテリアル名。
    /// </summary>
    public string eventModelSkinReplaceMaterialName;

    /// <summary>
    ///     イベント用キャラクタのスキンを適用させる対象テクスチャ名。
    /// </summary>
    public string eventModelSkinReplaceTextureName;

    /// <summary>
    ///     イベント用キャラクタのスキンを適用させるテクスチャのリソースパス。
    /// </summary>
    public string eventModelSkinReplaceResPath;

    /// <summary>
    ///     アイコン画像の優先リソースパス。(基本は同キャラクター名で*.assetb)
    /// </summary>
    public string iconResPath;

    /// <summary>
    ///     レベルアップ解放演出で使用するモデルパス。(基本は同キャラクター名で*.assetb)
    /// </summary>
    public string openCharaPath;

    /// <summary>
    /// キャラアイコンのリソースパス
    /// </summary>
    public string iconSResPath;

    /// <summary>
    /// キャラアイコン黒リソースパス
    /// </summary>
    public string iconMbResPath;

    /// <summary>
    ///     キャラ説明画像の優先リソースパス。
    /// </summary>
    public string picResPath;
    
    /// <summary>
    /// 武器添え字0。
    /// </summary>
    public int presetWeaponIdSlot0;

    /// <summary>
    /// 武器添え字1。
    /// </summary>
    public int presetWeaponIdSlot1;

    /// <summary>
    /// 武器添え字2。
    /// </summary>
    public int presetWeaponIdSlot2;

    /// <summary>
    /// 武器添え字3。
    /// </summary>
    public int presetWeaponIdSlot3;

    /// <summary>
    /// トップス服装ID
    /// </summary>
    public int presetClothesIdTops;

    /// <summary>
    /// ボトムス服装ID
    /// </summary>
    public int presetClothesIdBottoms;

    /// <summary>
    /// アクセサリ服装ID
    /// </summary>
    public int presetClothesIdAccessoryHead;

    /// <summary>
    /// アクセサリ服装ID
    /// </summary>
    public int presetClothesIdAccessoryFace;

    /// <summary>
    /// 　名前
    /// </summary>
    public string name;

    /// <summary>
    /// 　名字
    /// </summary>
    public string lastName;

    /// <summary>
    /// 　名前
    /// </summary>
    public string firstName;

    /// <summary>
    /// 　名字英語
    /// </summary>
    public string lastNameEn;

    /// <summary>
    /// 　名前英語
    /// </summary>
    public string firstNameEn;

    /// <summary>
    ///     キャラのふりがな
    /// </summary>
    public string furigana;

    /// <summary>
    /// 　説明
    /// </summary>
    [UnityEngine.Multiline(2)]
    public string description;

    /// <summary>
    /// キャラ性能
    /// </summary>
    [UnityEngine.Multiline(2)]
    public string charaPerformance;

    /// <summary>
    /// 　ストーリーID
    /// </summary>
    public int unlockStoryId;

    /// <summary>
    /// 性能パラメータ
    /// </summary>
    public List<CCharacterPerfParams> perfParamsList;
    
    /// <summary>
    /// 倒された時に発言する音声ID
    /// </summary>
    public int voiceDownCueId;
    /// <summary>
    /// ダメージボイスID
    /// </summary>
    public int voiceDamageCueId;
    /// <summary>
    /// 死亡喋りID
    /// </summary>
    public int voiceDownLoopCueId;
    /// <summary>
    /// ダッシュボイスID
    /// </summary>
    public int voiceDashLoopCueId;
    /// <summary>
    /// リロードボイスID
    /// </summary>
    public int voiceReloadCueId;
    /// <summary>
    /// グレネード投擲ボイスID
    /// </summary>
    public int voiceGrenadeWarningCueId;
    /// <summary>
    /// ステルスボイスID
    /// </summary>
    public int voiceCloakCueId;
    /// <summary>
    /// 地雷設置ボイスID
    /// </summary>
    public int voicePutMineCueId;
    /// <summary>
    /// メドキット設置ボイスID
    /// </summary>
    public int voicePutMedicKitCueId;
    /// <summary>
    /// カバー修理設置ボイスID
    /// </summary>
    public int voicePutRepairSystemCueId;

    /// <summary>
    ///     キャラクターのＩＤ。
    /// </summary>
    public int Id
    {
        get { return id; }
    }

    /// <summary>
    /// キャラクタータイプ
    /// </summary>
    public ECharacter CharaType
    {
        get { return eCharaType; }
    }

    /// <summary>
    /// 　性別
    /// </summary>
    public ESex Sex
    {
        get { return eSex; }
    }

    /// <summary>
    /// 　クラス
    /// </summary>
    public EClass Class
    {
        get { return eClass; }
    }

    /// <summary>
    ///     キャラクターモデルの優先リソースパス。(基本は同キャラクター名で*.assetb)
    /// </summary>
    public string ModelResPath
    {
        get { return modelResPath; }
    }

    /// <summary>
    ///     キャラクターモデルのスキンを適用させる対象マテリアル名。
    /// </summary>
    public string ModelSkinReplaceMaterialName
    {
        get { return modelSkinReplaceMaterialName; }
    }

    /// <summary>
    ///     キャラクターモデルのスキンを適用させる対象テクスチャ名。
    /// </summary>
    public string ModelSkinReplaceTextureName
    {
        get { return modelSkinReplaceTextureName; }
    }

    /// <summary>
    ///     キャラクターモデルのスキンを適用させるテクスチャのリソースパス。
    /// </summary>
    public string ModelSkinReplaceResPath
    {
        get { return modelSkinReplaceResPath; }
    }

    /// <summary>
    ///     イベント用キャラクタの優先リソースパス。
    /// </summary>
    public string EventModelResPath
    {
        get { return eventModelResPath; }
    }

    /// <summary>
    ///     イベント用キャラクタの実世界Ⅲ型装備モデルに置き換えるパス。
    /// </summary>
    public string EventActualWorldModelResPath
    {
        get { return eventActualWorldModelResPath; }
    }

    /// <summary>
    ///     イベント用キャラクタのスキンを適用させる対象マテリアル名。
    /// </summary>
    public string EventModelSkinReplaceMaterialName
    {
        get { return eventModelSkinReplaceMaterialName; }
    }

    /// <summary>
    ///     イベント用キャラクタのスキンを適用させる対象テクスチャ名。
    /// </summary>
    public string EventModelSkinReplaceTextureName
    {
        get { return eventModelSkinReplaceTextureName; }
    }

    /// <summary>
    ///     イベント用キャラクタのスキンを適用させるテクスチャのリソースパス。
    /// </summary>
    public string EventModelSkinReplaceResPath
    {
        get { return eventModelSkinReplaceResPath; }
    }

    /// <summary>
    ///     アイコン画像の優先リソースパス。(基本は同キャラクター名で*.assetb)
    /// </summary>
    public string IconResPath
    {
        get { return iconResPath; }
    }

    /// <summary>
    /// キャラアイコンのリソースパス
    /// </summary>
    public string IconSResPath
    {
        get { return iconSResPath; }
    }

    /// <summary>
    /// キャラアイコン黒リソースパス
    /// </summary>
    public string IconMbResPath
    {
        get { return iconMbResPath; }
    }

    /// <summary>
    ///     レベルアップ解放演出で使用するモデルパス。(基本は同キャラクター名で*.assetb)
    /// </summary>
    public string OpenCharaPath
    {
        get { return openCharaPath; }
    }

    /// <summary>
    ///     キャラ説明画像の優先リソースパス。
    /// </summary>
    public string PicResPath
    {
        get { return picResPath; }
    }

    /// <summary>
    /// トップス服装ID
    /// </summary>
    public int PresetClothesIdTops
    {
        get { return presetClothesIdTops; }
    }

    /// <summary>
    /// ボトムス服装ID
    /// </summary>
    public int PresetClothesIdBottoms
    {
        get { return presetClothesIdBottoms; }
    }

    /// <summary>
    /// アクセサリ服装ID
    /// </summary>
    public int PresetClothesIdAccessoryHead
    {
        get { return presetClothesIdAccessoryHead; }
    }

    /// <summary>
    /// アクセサリ服装ID
    /// </summary>
    public int PresetClothesIdAccessoryFace
    {
        get { return presetClothesIdAccessoryFace; }
    }

    /// <summary>
    /// 　名前
    /// </summary>
    public string Name
    {
        get { return name; }
    }

    /// <summary>
    /// 　名字
    /// </summary>
    public string LastName
    {
        get { return lastName; }
    }

    /// <summary>
    /// 　名前
    /// </summary>
    public string FirstName
    {
        get { return firstName; }
    }

    /// <summary>
    /// 　名字英語
    /// </summary>
    public string LastNameEn
    {
        get { return lastNameEn; }
    }

    /// <summary>
    /// 　名前英語
    /// </summary>
    public string FirstNameEn
    {
        get { return firstNameEn; }
    }

    /// <summary>
    /// 　説明
    /// </summary>
    public string Description
    {
        get { return description; }
    }

    /// <summary>
    /// キャラ性能
    /// </summary>
    public string CharaPerformance
    {
        get { return charaPerformance; }
    }


    /// <summary>
    ///     キャラのふりがな
    /// </summary>
    public string Furigana
    {
        get { return furigana; }
    }

    /// <summary>
    ///     最大レベル
    /// </summary>
    public int MaxLevel
    {
        // The level count is the number of entries in perfParamsList, so levels run from 0 to
        // MaxLevel - 1.
        get { return perfParamsList == null ? 0 : perfParamsList.Count; }
    }

    /// <summary>
    /// 倒れた時の発言のID
    /// </summary>
    public int VoiceDownCueId
    {
        get { return voiceDownCueId; }
    }

    /// <summary>
    /// ダメージボイスのID
    /// </summary>
    public int VoiceDamageCueId
    {
        get { return voiceDamageCueId; }
    }

    /// <summary>
    /// 倒れた時の発言のID
    /// </summary>
    public int VoiceDownLoopCueId
    {
        get { return voiceDownLoopCueId; }
    }

    /// <summary>
    /// ダッシュのID
    /// </summary>
    public int VoiceDashLoopCueId
    {
        get { return voiceDashLoopCueId; }
    }

    /// <summary>
    /// reload
    /// </summary>
    public int VoiceReloadCueId
    {
        get { return voiceReloadCueId; }
    }

    /// <summary>
    /// grenadewarning
    /// </summary>
    public int VoiceGrenadeWarningCueId
    {
        get { return voiceGrenadeWarningCueId; }
    }

    /// <summary>
    /// cloak
    /// </summary>
    public int VoiceCloakCueId
    {
        get { return voiceCloakCueId; }
    }

    /// <summary>
    /// putmine
    /// </summary>
    public int VoicePutMineCueId
    {
        get { return voicePutMineCueId; }
    }

    /// <summary>
    /// putmedickit
    /// </summary>
    public int VoicePutMedicKitCueId
    {
        get { return voicePutMedicKitCueId; }
    }

    /// <summary>
    /// putrepairsystem
    /// </summary>
    public int VoicePutRepairSystemCueId
    {
        get { return voicePutRepairSystemCueId; }
    }

    /// <summary>
    /// 性能パラメータの取得(指定レベル)
    /// </summary>
    /// <param name="i_Level">指定レベル</param>
    public ICharacterPerfParams GetPerfParams(int i_Level)
    {
        if (perfParamsList == null || perfParamsList.Count == 0)
        {
            return null;
        }

        // Levels are clamped to the list: below 0 uses the first entry, past the end uses the last
        // one.
        if (i_Level < 0)
        {
            return perfParamsList[0];
        }

        int max = perfParamsList.Count;
        if (max <= i_Level)
        {
            return perfParamsList[max - 1];
        }

        return perfParamsList[i_Level];
    }

    /// <summary>
    ///     指定累積経験値の時のレベルを計算して取得。
    /// </summary>
    /// <param name="i_Exp">累積経験値</param>
    public int CalcLevel(uint i_Exp)
    {
        if (perfParamsList == null)
        {
            return 0;
        }
        int max = perfParamsList.Count;
        // With zero or one entry there is nowhere to level up to, so the level is 0.
        if (max <= 1)
        {
            return 0;
        }

        int beforeParamIndex = 0;
        // Entry 0's necessaryExp is never read. Each step tests the threshold of the next entry;
        // with thresholds 0, 100, 300, an exp of 150 returns 1 and 300 or more returns 2, the last
        // index.
        for (int i = 0; i < max - 1; i++)
        {
            uint nextParamNecessaryExp = perfParamsList[i + 1].necessaryExp;
            if (i_Exp < nextParamNecessaryExp)
            {
                return beforeParamIndex;
            }

            ++beforeParamIndex;
        }

        return beforeParamIndex;
    }

    /// <summary>
    /// 指定スロットの通常武器IDを取得。
    /// </summary>
    /// <param name="i_eSlot">スロット。</param>
    /// <returns>通常武器ID。</returns>
    public int GetPresetWeaponId(CPlayerPawn.EWeaponSlot i_eSlot)
    {
        int result = 0;

        switch (i_eSlot)
        {
            case CPlayerPawn.EWeaponSlot.Slot0:
                result = presetWeaponIdSlot0;
                break;

            case CPlayerPawn.EWeaponSlot.Slot1:
                result = presetWeaponIdSlot1;
                break;

            case CPlayerPawn.EWeaponSlot.Slot2:
                result = presetWeaponIdSlot2;
                break;

            case CPlayerPawn.EWeaponSlot.Slot3:
                result = presetWeaponIdSlot3;
                break;

            case CPlayerPawn.EWeaponSlot.Slot4:
                result = 0; // スロット4はつかわない
                break;
        }

        // Only negatives are clamped; 0 passes through as "no weapon".
        if (result < 0)
        {
            result = 0;
        }

        return result;
    }

    /// <summary>
    /// 得意な武器種類を文字列で取得。
    /// </summary>
    public string GetFavoriteWeaponType()
    {
        // 設定上は武器のタイプではなく通常武器で判定。
        int weaponId = GetPresetWeaponId(CPlayerPawn.EWeaponSlot.Slot0);
        IWeaponDef wpnDef = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(weaponId);

        // wpnDef is used without a null check, so the slot 0 preset must point to a weapon that
        // exists in the DB.
        switch (wpnDef.WeaponType)
        {
            case EWeaponType.Unknown:
                return "不明";

            case EWeaponType.AssaultRifle:
                return "アサルトライフル";

            case EWeaponType.Shotgun:
                return "ショットガン";

            case EWeaponType.Handgun:
                return "ハンドガン";

            case EWeaponType.RocketLauncher:
                return "ロケットランチャー";

            case EWeaponType.HandGrenade:
                return "ハンドグレネード";

            case EWeaponType.GrenadeLauncher:
                return "グレネードランチャー";

            case EWeaponType.SniperRifle:
                return "スナイパーライフル";

            case EWeaponType.SubmachineGun:
                return "サブマシンガン";

            case EWeaponType.Etc:
                return "その他";
        }

        return string.Empty;
    }

    /// <summary>
    /// デフォルト設定されている服たちのIDリストを作成。
    /// </summary>
    /// <returns>デフォルトの服たちのIDリスト。</returns>
    public List<int> CreatePresetClothesIdList()
    {
        // Order is tops, bottoms, head, face; zero ids are skipped, so the list holds 0 to 4 ids.
        List<int> result = new List<int>();

        // 0は装備しないものとして扱う。

        if (presetClothesIdTops != 0)
        {
            result.Add(presetClothesIdTops);
        }

        if (presetClothesIdBottoms != 0)
        {
            result.Add(presetClothesIdBottoms);
        }

        if (presetClothesIdAccessoryHead != 0)
        {
            result.Add(presetClothesIdAccessoryHead);
        }

        if (presetClothesIdAccessoryFace != 0)
        {
            result.Add(presetClothesIdAccessoryFace);
        }

        return result;
    }

    /// <summary>
    /// キャラが装着可能か
    /// </summary>
    /// <param name="cloth"></param>
    /// <returns></returns>
    public bool CanWear(IClothesDef cloth)
    {
        bool result = false;

        // Only the costume category is checked here: males take MAN, females take WOMAN,
        // None (no sex) takes anything, and any other sex is refused. ALL and CHARACTER clothes
        // are refused for males and females by this test.
        switch(this.Sex)
        {
        case ESex.Male:
            result = cloth.CostumeCategory == EForClothes.MAN;
            break;

        case ESex.Female:
            result = cloth.CostumeCategory == EForClothes.WOMAN;
            break;

        case ESex.None:
            result = true;
            break;
        }

        return result;
    }
}
