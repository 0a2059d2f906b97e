/*
 * Drives a character customization screen. It keeps the saved character data beside a preview copy
 * that try-on edits, rebuilds clothes sets from the preview's id list merged over a default set,
 * and resolves conflicts between full-body, one-piece and accessory items before re-dressing the
 * affected slots. It also remembers a displayed weapon id per character definition id and fills
 * the name, class, level, experience, parameter and skill texts. m_CharacterDef,
 * m_UserCharacterData and m_ClotehsSetDefault are read by most methods and must be set before they
 * run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CUI_NewCharacterCustom_Character : CMonoBehaviour
{
	/// <summary>
	/// Definition of the shown character; its Id keys the displayed-weapon dictionary.
	/// </summary>
	private ICharacterDef m_CharacterDef;
	/// <summary>
	/// Saved state of the character, the before-try-on reference that the preview is reset to.
	/// </summary>
	private CUserCharacterData m_UserCharacterData;

	[SerializeField]
	private GameObject m_LockingCharacterObj = null;
	/// <summary>
	/// Default clothes set merged under every built set to fill slots the id list leaves empty.
	/// </summary>
	private CClothesSet m_ClotehsSetDefault = null;

	/// <summary>
	/// Indexed by the skill effect's enum value in DisplayUpdate.
	/// </summary>
	private readonly string[] SKILL_NAME_LIST = new[]
	{
		"効果なし",
		"アサルトライフル攻撃力",
		"ショットガン攻撃力",
		"ハンドガン攻撃力",
		"ロケットランチャー攻撃力",
		"グレネードランチャー攻撃力",
        "スナイパーライフル攻撃力",
		"サブマシンガン攻撃力",
	};
	
	// カメラが付いているCanvasのUIオブジェクト
	[SerializeField]
	private Canvas m_UICanvas = null;
	[SerializeField]
	private RectTransform m_CharaCtrlAreaRT = null;

	[SerializeField]
	private Text	m_NameText = null;
	[SerializeField]
	private Text	m_CharacterClassText = null;
	[SerializeField]
	private GameObject[]	m_ClassIcons = null;
	[SerializeField]
	private Text	m_LevelText = null;
	[SerializeField]
	private Text	m_expText = null;
	[SerializeField]
	private Image	m_ExpBarImage = null;
	[SerializeField]
	private Text m_HPText = null;
	[SerializeField]
	private Text m_DefenceText = null;
	[SerializeField]
	private Text	m_ParamText_Left = null;
	[SerializeField]
	private Text	m_ParamText_Right = null;
	[SerializeField]
	private Text	m_SkillsText = null;

	// プレビュー用のユーザーデータ
	private CUserCharacterData m_PreviewUserCharacterData = new CUserCharacterData();

	// キャッシュするキャラクター数
	private readonly int CHARACTER_CACHES_NUM = 4;
	/// <summary>
	/// Maps a character definition id to the weapon id shown on that character; entries stay when
	/// the shown character changes.
	/// </summary>
	private Dictionary<int, int> m_DispWeaponIdList = new Dictionary<int, int>();


	/// <summary>
	/// Accepts every character id; the argument is not read.
	/// </summary>
	public bool IsEffectiveClothChangeCharacterId(int i_CharacterId)
	{
		return true;
	}

	public ICharacterDef CurrentCharacterDef
	{
		get { return m_CharacterDef; }
	}

	private CSaveDataManager	SaveMan {
		get{ return CMonoSingleton<CSaveDataManager>.Instance;}
	}
	private CResourceManager	ResMan {
		get{ return CMonoSingleton<CResourceManager>.Instance;}
	}

	// プレビュー中の装備セットを取得
	public CClothesSet GetPreviewClothesSet()
	{
		// キャラクターの見た目
		CClothesSet previewClothesSet = CMonoSingleton<CResourceManager>.Instance.DB.CreateClothesSetByIdList(m_PreviewUserCharacterData.CreateClothesIdList());
		CClothesSet drawClothesSet = CClothesSet.Merge(previewClothesSet, m_ClotehsSetDefault);
		return drawClothesSet;
	}

	// 試着する前の装備セットを取得
	public CClothesSet GetBeforeClothesSet()
	{
		// キャラクターの見た目
		CClothesSet beforeClothesSet = CMonoSingleton<CResourceManager>.Instance.DB.CreateClothesSetByIdList(m_UserCharacterData.CreateClothesIdList());
		// Same build as GetPreviewClothesSet but from the saved data, so it gives the look before
		// any try-on.
		CClothesSet drawClothesSet = CClothesSet.Merge(beforeClothesSet, m_ClotehsSetDefault);
		return drawClothesSet;
	}

	public void SetBeforeClothes()
	{
		// プレビューを戻すときに、トップスとボトムス単体試着中で顔を一時的に消して表示した場合、
		// 元々が顔装備を何も持っていないのであれば、顔装備を消さなければならない。
		CClothesSet previewClothesSet = GetPreviewClothesSet();
		CClothesSet beforeClothesSet = GetBeforeClothesSet();
		// Both sets are compared before CopyFrom below, since after the copy the preview equals
		// the saved data and the difference is lost; only slots worn in the preview but empty in
		// the saved set are cleared.
		if (previewClothesSet.DefAccessoryFace != null && beforeClothesSet.DefAccessoryFace == null)
		{
			SetClothes(EClothesPosition.AccessoryFace, null);
		}
		if (previewClothesSet.DefAccessoryHead != null && beforeClothesSet.DefAccessoryHead == null)
		{
			SetClothes(EClothesPosition.AccessoryHead, null);
		}

		// 試着する前にItemListが試着中のキャラクターの情報で更新されてしまったので、プレビュー用に試着前のユーザーデータをコピーしてくる
		m_PreviewUserCharacterData.CopyFrom(m_UserCharacterData);

		// プレビューの装備を試着前の装備にする
		SetClothes(m_UserCharacterData);
	}

	/// <summary>
	/// モデルの非表示化
	/// </summary>
	public void NonShowCharacterModel()
	{
		// Hides the model by activating the locking object, not by deactivating the model.
		m_LockingCharacterObj.SetActive(true);
	}

	// デフォルトの装備セットを取得
	public CClothesSet GetDefaultClothesSet()
	{
		return m_ClotehsSetDefault;
	}

	// モデルに指定された装備を装着する
	private void SetClothes(IUserCharacterData i_UserCharacterData)
	{
		// i_UserCharacterData の装備情報からグラフィック込みの装備セットを作成し、
		CClothesSet settingClothesSet = CMonoSingleton<CResourceManager>.Instance.DB.CreateClothesSetByIdList(i_UserCharacterData.CreateClothesIdList());
		//  真ん中にデフォルトの装備セットをマージすることで、大枠となる装備がない部分をデフォルトの装備にする
		CClothesSet drawClothesSet = CClothesSet.Merge(settingClothesSet, m_ClotehsSetDefault);

		if (drawClothesSet != null && !drawClothesSet.DefTops.ClothesPosition.HasFlag(EClothesPosition.TopsAndBottoms))
		{
		}
	}

	// プレビュー表示用の服を着せる
	// デフォルトの衣装を着せる
	public void SetDefaultPreviewClothes(EClothesPosition i_ClothesPosition)
	{
		CClothesSet drawClothesSet = GetDefaultClothesSet();
		// Tops wins over Bottoms here, so a position carrying both flags resets only the tops.
		if (i_ClothesPosition.HasFlag(EClothesPosition.Tops))
		{
			m_PreviewUserCharacterData.clothesIdTops = drawClothesSet.DefTops.Id;
			SetClothes(i_ClothesPosition, drawClothesSet.GetDef(i_ClothesPosition));
		}
		else if (i_ClothesPosition.HasFlag(EClothesPosition.Bottoms))
		{
			m_PreviewUserCharacterData.clothesIdBottoms = drawClothesSet.DefBottoms.Id;
			SetClothes(i_ClothesPosition, drawClothesSet.GetDef(i_ClothesPosition));
		}
		
		// アクセサリー2つとも試着中であれば
		if (i_ClothesPosition.HasFlag(EClothesPosition.AccessoryAll))
		{
			// デフォルトの装備の付け方を調べる

			// 顔があれば付ける(なくても構わない)
			if (!drawClothesSet.DefAccessoryFace.IsNull())
			{
				m_PreviewUserCharacterData.clothesIdFace = drawClothesSet.DefAccessoryFace.Id;
				// i_ClothesPosition is reused so GetDef looks up just the face slot; the head is
				// tried only when the default set has no face.
				i_ClothesPosition = EClothesPosition.AccessoryFace;
				SetClothes(i_ClothesPosition, drawClothesSet.GetDef(i_ClothesPosition));
			}
			// 顔がなかったら、頭があれば付ける(なくても構わない)
			else if (!drawClothesSet.DefAccessoryHead.IsNull())
			{
				m_PreviewUserCharacterData.clothesIdHead = drawClothesSet.DefAccessoryHead.Id;
				i_ClothesPosition = EClothesPosition.AccessoryHead;
				SetClothes(i_ClothesPosition, drawClothesSet.GetDef(i_ClothesPosition));
			}
			// 顔も頭もないなら、空で上書きする
			else
			{
				// With neither accessory in the default set, the face id is zeroed and both slots
				// are cleared.
				m_PreviewUserCharacterData.clothesIdFace = 0;	// リセット
				SetClothes(EClothesPosition.AccessoryFace, null);
				SetClothes(EClothesPosition.AccessoryHead, null);
			}
		}
	}


	// プレビュー表示用の服を着せる
	public void SetPreviewClothes(EClothesPosition i_ClothesPosition, int i_Id)
	{
		// IsWearUp records that the current tops carried accessory bits; IsDressUp marks that the
		// new tops forced accessory ids to change, so both accessory slots are redrawn at the end.
		IClothesDef IClothesDefTmp = null;
		bool IsWearUp = false;
		bool IsDressUp = false;

		// 現在プレビュー中のトップスを取得
		IClothesDefTmp = GetPreviewClothesSet().GetDef(EClothesPosition.Tops);

		// アクセサリーを含む服であればアクセサリーをデフォルトに戻す
		//==========================================================
		if ((IClothesDefTmp.ClothesPosition & EClothesPosition.AccessoryAll) != 0)
		{
			// Any single accessory bit on the current tops is enough here, unlike the HasFlag
			// tests on i_ClothesPosition, which need both bits.
			SetDefaultPreviewClothes(EClothesPosition.AccessoryAll);
			IsWearUp = true;
		}
		//==========================================================

		// 全身の服を着ていればトップスとボトムスをデフォルトに戻す
		//==========================================================
		if (IClothesDefTmp.ClothesPosition.HasFlag(EClothesPosition.All))
		{
			// These resets look at the tops worn before this call, read above before any preview
			// id changes.
			SetDefaultPreviewClothes(EClothesPosition.Tops);
			SetDefaultPreviewClothes(EClothesPosition.Bottoms);
		}
		// 上下一体の服を着ていて、アクセサリー以外を着る場合
		else if (
            // 新しく着る服がアクセサリーでない
            !i_ClothesPosition.HasFlag(EClothesPosition.AccessoryAll) &&
			// 上下一体の服を着ている
			IClothesDefTmp.ClothesPosition.HasFlag(EClothesPosition.TopsAndBottoms)
            )
		{
			// Example: wearing a one-piece top and trying new bottoms resets tops and bottoms to
			// default first, so the one-piece does not stay beside the new bottoms.
			SetDefaultPreviewClothes(EClothesPosition.Tops);
			SetDefaultPreviewClothes(EClothesPosition.Bottoms);
		}
		//==========================================================

		// プレビュー描画するアイテムを読み込んで、状態を更新する
		//==========================================================
		// 引数で 受け取った部位情報が トップスであれば
		if (i_ClothesPosition.HasFlag(EClothesPosition.Tops))
		{
			// プレビューへ格納するための情報をロード
			IClothesDefTmp = ResMan.DB.GetClothesDef(i_Id);
			// 衣装取得出来ていれば
			if (!IClothesDefTmp.IsNull())
			{
				// The id is stored only when the definition loads; an unknown tops id leaves the
				// preview tops id unchanged.
				m_PreviewUserCharacterData.clothesIdTops = i_Id;

				//全身装備行く場合
				if (IClothesDefTmp.ClothesPosition.HasFlag(EClothesPosition.All))
				{
					IsDressUp = true;
					// A full-body item occupies every slot, so bottoms and both accessories are
					// cleared.
					m_PreviewUserCharacterData.clothesIdBottoms = 0;
					m_PreviewUserCharacterData.clothesIdFace = 0;
					m_PreviewUserCharacterData.clothesIdHead = 0;
				}
				else if (IClothesDefTmp.ClothesPosition.HasFlag(EClothesPosition.TopsAndBottoms))
				{
					// 上下一体の服なのでボトムスを外す
					m_PreviewUserCharacterData.clothesIdBottoms = 0;

					// A one-piece chosen while an accessory-bearing top was worn also drops those
					// accessories, then restores the ones saved before the try-on.
					if (IsWearUp)
					{
						IsDressUp = true;
						m_PreviewUserCharacterData.clothesIdFace = 0;
						m_PreviewUserCharacterData.clothesIdHead = 0;

						// 試着する前のユーザーデータを取得
						CClothesSet beforePreviewUserChatacterData = GetBeforeClothesSet();

						int faceId = 0;
						// AIFIXC-878(ボトムス試着時にアクセサリーが外れる)
						// (試着する前のユーザーデータで顔を付けていた情報があれば、それに顔と頭を入れ替える)
						if (beforePreviewUserChatacterData.DefAccessoryFace != null)
						{
							faceId = beforePreviewUserChatacterData.DefAccessoryFace.Id;

							// The saved face is kept only when it differs from the default face or
							// the default has none; otherwise the id stays 0 and the merge with
							// the default set supplies it.
							if (m_ClotehsSetDefault.DefAccessoryFace != null)
							{
								if (m_ClotehsSetDefault.DefAccessoryFace.Id != faceId)
								{
									m_PreviewUserCharacterData.clothesIdFace = faceId;
								}
							}
							else
							{
								m_PreviewUserCharacterData.clothesIdFace = faceId;
							}
						}

						int headId = 0;
						if (beforePreviewUserChatacterData.DefAccessoryHead != null)
						{
							headId = beforePreviewUserChatacterData.DefAccessoryHead.Id;

							// Same rule as the face block, applied to the head accessory.
							if (m_ClotehsSetDefault.DefAccessoryHead != null)
							{
								if (m_ClotehsSetDefault.DefAccessoryHead.Id != headId)
								{
									m_PreviewUserCharacterData.clothesIdHead = headId;
								}
							}
							else
							{
								m_PreviewUserCharacterData.clothesIdHead = headId;
							}
						}
					}
				}
			}
		}

		// ボトムスの試着
		if (i_ClothesPosition.HasFlag(EClothesPosition.Bottoms))
		{
			// Bottoms ids are stored without loading their definition first, unlike tops.
			m_PreviewUserCharacterData.clothesIdBottoms = i_Id;
		}
		// アクセサリー2つの試着
		if (i_ClothesPosition.HasFlag(EClothesPosition.AccessoryAll))
		{
			// An accessory try-on always goes into the face id and clears the head id, whichever
			// accessory it is.
			m_PreviewUserCharacterData.clothesIdFace = i_Id;
			m_PreviewUserCharacterData.clothesIdHead = 0;
		}
		//==========================================================


		// 今装備している服を取得
		CClothesSet previewClothesSet = CMonoSingleton<CResourceManager>.Instance.DB.CreateClothesSetByIdList(m_PreviewUserCharacterData.CreateClothesIdList());
		// The drawn set is rebuilt from the updated preview ids so every slot redrawn below
		// reflects the changes above.
		CClothesSet drawClothesSet = CClothesSet.Merge(previewClothesSet, m_ClotehsSetDefault);

		// アクセサリーが装備されていたら　アクセサリー全体を更新する
		if (i_ClothesPosition.HasFlag(EClothesPosition.AccessoryAll) || IsDressUp)
		{
			IClothesDefTmp = drawClothesSet.GetDef(EClothesPosition.AccessoryFace);
			SetClothes(EClothesPosition.AccessoryFace, IClothesDefTmp);
			IClothesDefTmp = drawClothesSet.GetDef(EClothesPosition.AccessoryHead);
			SetClothes(EClothesPosition.AccessoryHead, IClothesDefTmp);
		}


		// アクセサリー以外が指定されていたら部分更新する
		if (!i_ClothesPosition.HasFlag(EClothesPosition.AccessoryAll))
		{
			// Redraws only the requested slot; a one-piece tops or bottoms returns early inside
			// SetClothes.
			IClothesDefTmp = drawClothesSet.GetDef(i_ClothesPosition);
			SetClothes(i_ClothesPosition, IClothesDefTmp);
		}
	}

	// 指定された部位情報の服を読み込んで着せる
	private void SetClothes(EClothesPosition i_ClothesPosition, IClothesDef i_ClothesDef)
	{
		// Checks run in order tops, bottoms, accessory, so a position with several flags is
		// handled by the first match.
		if (i_ClothesPosition.HasFlag(EClothesPosition.Tops))
		{
			// 装備する服が nullでない　＆＆  上下一体フラグが付いている場合
			if (!i_ClothesDef.IsNull())
			{
				if (i_ClothesDef.ClothesPosition.HasFlag(EClothesPosition.TopsAndBottoms))
				{
					return;
				}
			}
		}
		else if (i_ClothesPosition.HasFlag(EClothesPosition.Bottoms))
		{
			if (!i_ClothesDef.IsNull())
			{
				if (i_ClothesDef.ClothesPosition.HasFlag(EClothesPosition.TopsAndBottoms))
				{
					return;
				}
			}
		}
		else if ((i_ClothesPosition & EClothesPosition.AccessoryAll) != 0)
		{
			if (!i_ClothesDef.IsNull())
			{
			}
		}
		else
		{
			// Reached for positions with none of the tops, bottoms or accessory bits.
			Debug.Log("位置設定の対応がない ... i_ClothesPosition==" + i_ClothesPosition);
		}
	}

	/// <summary>モデルの武器を表示.</summary>
	public void ShowWeaponModel(int i_WeaponId)
	{
		// -1 means no entry yet for this character, so one is added before SetWeaponId writes the
		// value.
		if (GetWeaponId() == -1) {
			m_DispWeaponIdList.Add(m_CharacterDef.Id, i_WeaponId);
		}
		SetWeaponId(i_WeaponId);
	}
	public int GetWeaponId()
	{
		int valueId = 0;
		// Returns -1 when this character has no stored weapon; TryGetValue avoids a
		// KeyNotFoundException on the first lookup.
		if (m_DispWeaponIdList.TryGetValue(m_CharacterDef.Id, out valueId)) {
			return valueId;
		}
		return -1;
	}
	public void SetWeaponId(int i_WeaponId)
	{
		// The indexer adds or overwrites, unlike Add in ShowWeaponModel.
		m_DispWeaponIdList[m_CharacterDef.Id] = i_WeaponId;
	}



	// キャラ操作のみ有効とする領域を調べるメソッド
	private bool CheckCharacterControlArea(Vector2 i_vScreenPos)
	{
		// Missing references make every point count as outside instead of throwing.
		if (m_UICanvas == null ||
			m_CharaCtrlAreaRT == null)
		{
			return false;
		}
		// The canvas camera converts the screen point for the test.
		return RectTransformUtility.RectangleContainsScreenPoint(m_CharaCtrlAreaRT, i_vScreenPos, m_UICanvas.worldCamera);
	}


	// UIの更新をする。
	private void DisplayUpdate(IUserCharacterData i_UserCharacterData)
	{
		m_NameText.text = m_CharacterDef.Name;

		String[] charaClassStr = new[]
		{
			"なし",			// ECharacterClass.Non ... 0
			"アタッカー",	// ECharacterClass.Attacker ... 1
			"ディフェンダー",	// ECharacterClass.Defender ... 2
			"メディック",	// ECharacterClass.Medic ... 3
			"エンジニア"		// ECharacterClass.Engineer ... 4

		};
		m_CharacterClassText.text = charaClassStr[(int)m_CharacterDef.Class];

		// Icons skip the Non class: Attacker (1) shows icon 0, and Non (0) gives -1, hiding every
		// icon.
		var classIndex = (int)m_CharacterDef.Class - 1;

		for (var i=0; i < m_ClassIcons.Length; i++)
		{
			m_ClassIcons[i].gameObject.SetActive(i == classIndex ? true : false);
		}



		uint exp = i_UserCharacterData.Exp;
		// The level is shown as level + 1, and the next level's params give the experience
		// threshold.
		int level = m_CharacterDef.CalcLevel(exp);
		m_LevelText.text = string.Format("Lv.{0}", (level + 1).ToString());
		ICharacterPerfParams perfParams = m_CharacterDef.GetPerfParams(level);
		ICharacterPerfParams perfParamsNext = m_CharacterDef.GetPerfParams(level + 1);
		// Example: exp 150 with a next threshold of 200 shows "50Exp" and fills the bar to 0.75;
		// the bar uses total experience, not progress within the level.
		uint nextLevelExp = (perfParamsNext.NecessaryExp - exp);
		m_expText.text = nextLevelExp.ToString() + "Exp";
		float fNextLevelReqExp = perfParamsNext.NecessaryExp;
		m_ExpBarImage.fillAmount = exp / fNextLevelReqExp;
		m_HPText.text = string.Format("HP:{0}", (int)perfParams.MaxHealth);
		m_DefenceText.text = string.Format("防御力:{0}", (int)perfParams.Defense);

		m_ParamText_Left.text = perfParams.ClassPowerText(m_CharacterDef.Class) + "\r\n";
		m_ParamText_Left.text += "兵科範囲：" + perfParams.ClassRangeText(m_CharacterDef.Class) + "\r\n";
		m_ParamText_Left.text += string.Format( "しゃがみ速度：{0}%", perfParams.StandSquatSpeedText());

		float fCoolTimeOffset = 30;

		m_ParamText_Right.text = string.Format("兵科クールタイム：{0}\r\n", perfParams.ClassCoolTimeText(fCoolTimeOffset));
		m_ParamText_Right.text += string.Format("移動速度：{0}m/s", perfParams.MoveSpeed);

		m_SkillsText.text = string.Empty;
		// Always three skill lines; slots beyond SkillCount show a placeholder, and line breaks go
		// between lines, not after the third.
		for (int i = 0; i < 3; i++)
		{
			// The count and the skill both come from the current level's params.
			if (i < perfParams.SkillCount)
			{
				ICharacterSkill skill = perfParams.GetSkill(i);
				// The effect enum value indexes SKILL_NAME_LIST and the factor is shown as a
				// percentage.
				m_SkillsText.text += string.Format("・{0} {1}%UP", SKILL_NAME_LIST[(int)skill.Effect], skill.Factor);
			}
			else
			{
				m_SkillsText.text += "・―――";
			}
			if (i < 2)
			{
				m_SkillsText.text += "\r\n";
			}
		}
	}

	// Update is called once per frame
	void Update()
	{
	}
}
