using System.Collections.Generic;

/// <summary>
/// A character definition covers identity, resources, per-level performance and voice cues.
/// </summary>
public interface ICharacterDef
{
    /// <summary>
    /// キャラID
    /// </summary>
    int Id { get; }

    /// <summary>
    /// キャラの種別（所属）
    /// </summary>
    ECharacter CharaType { get; }
    /// <summary>
    /// 性別
    /// </summary>
    ESex Sex { get; }

    /// <summary>
    /// クラス
    /// </summary>
    EClass Class { get; }

    /// <summary>
    /// モデルリソースのパス
    /// </summary>
    string ModelResPath { get; } 
    /// <summary>
    /// モデルのマテリアル名
    /// </summary>
    string ModelSkinReplaceMaterialName { get; }
    /// <summary>
    /// モデルのテクスチャ名
    /// </summary>
    string ModelSkinReplaceTextureName { get; }
    /// <summary>
    /// モデルのマテリアル/テクスチャリソースのパス
    /// </summary>
    string ModelSkinReplaceResPath { get; }

    /// <summary>
    /// イベント用モデルリソースのパス
    /// </summary>
    string EventModelResPath { get; }

    /// <summary>
    /// イベント用実際の見た目のモデルリソースのパス
    /// </summary>
    string EventActualWorldModelResPath { get; }

    /// <summary>
    /// イベント用モデルのマテリアル名
    /// </summary>
    string EventModelSkinReplaceMaterialName { get; }
    /// <summary>
    /// イベント用モデルのテクスチャ名
    /// </summary>
    string EventModelSkinReplaceTextureName { get; }
    /// <summary>
    /// イベント用モデルのマテリアル/テクスチャリソースのパス
    /// </summary>
    string EventModelSkinReplaceResPath { get; }

    /// <summary>
    /// アイコン２０リソースのパス
    /// </summary>
    string IconResPath { get; }
    /// <summary>
    /// アイコン２倍サイズリソースのパス
    /// </summary>
    string IconSResPath { get; }
    /// <summary>
    /// アイコンマジックボタンリソースのパス
    /// </summary>
    string IconMbResPath { get; }
    /// <summary>
    /// 開封フロア用リソース
    /// </summary>
    string OpenCharaPath { get; }
    /// <summary>
    /// 立ち絵１０４０リソースのパス
    /// </summary>
    string PicResPath { get; }

    /// <summary>
    /// 上半身リソースのパス
    /// </summary>
    int PresetClothesIdTops { get; }

    /// <summary>
    /// 下半身リソースのパス
    /// </summary>
    int PresetClothesIdBottoms { get; }
    /// <summary>
    /// アクセリソースのパス
    /// </summary>
    int PresetClothesIdAccessoryHead { get; }
    /// <summary>
    /// アクセ（顔）リソースのパス
    /// </summary>
    int PresetClothesIdAccessoryFace { get; }

    /// <summary>
    /// 名字
    /// </summary>
    string Name { get; }
    /// <summary>
    /// 姓
    /// </summary>
    string LastName { get; }

    /// <summary>
    /// 名
    /// </summary>
    string FirstName { get; }
    /// <summary>
    /// 姓Ｅｎ
    /// </summary>
    string LastNameEn { get; }
    /// <summary>
    /// 名Ｅｎ
    /// </summary>
    string FirstNameEn { get; }

    /// <summary>
    /// ふりがな
    /// </summary>
    string Furigana { get; }

    /// <summary>
    /// 説明
    /// </summary>
    string Description { get; }

    /// <summary>
    /// キャラ性能説明
    /// </summary>
    string CharaPerformance { get; }

    /// <summary>
    /// Valid levels for GetPerfParams run up to MaxLevel.
    /// </summary>
    int MaxLevel { get; }
	ICharacterPerfParams GetPerfParams( int i_Level );
    /// <summary>
    /// Converts accumulated experience into a level.
    /// </summary>
    int CalcLevel(uint i_Exp);

    //	サウンド設定
    int VoiceDownCueId { get; }
    /// <summary>
    /// Voice cue IDs are looked up by the sound system.
    /// </summary>
    int VoiceDamageCueId { get; }
    int VoiceDownLoopCueId { get; }
    int VoiceDashLoopCueId { get; }
    int VoiceReloadCueId { get; }
    int VoiceGrenadeWarningCueId { get; }
    int VoiceCloakCueId { get; }
    int VoicePutMineCueId { get; }
    int VoicePutMedicKitCueId { get; }
    int VoicePutRepairSystemCueId { get; }

	/// <summary>
	/// Preset weapons are keyed by the same slots that bots use.
	/// </summary>
	int GetPresetWeaponId(CPlayerPawn.EWeaponSlot i_eSlot);
	string GetFavoriteWeaponType();

	List<int> CreatePresetClothesIdList();
    /// <summary>
    /// Checks whether the given clothes may be worn by this character.
    /// </summary>
    bool CanWear(IClothesDef cloth);

}
