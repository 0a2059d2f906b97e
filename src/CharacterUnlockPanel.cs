/*
 * Shows newly unlocked characters one per step and then calls a completion callback. Open takes a
 * given list, or builds one from save data of characters not yet viewed, and then calls ShowNext.
 * Each ShowNext fills the image and stats for the next character, pushes a back action that calls
 * ShowNext again, and marks the character viewed and saves. ButtonOpenShowNext advances by
 * invoking that back action. After the last character the panel hides and the callback runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// キャラクター解禁時のパネル
/// </summary>
public class CharacterUnlockPanel : MonoBehaviour {
	[SerializeField] private Image image;
	[SerializeField] private Text hp;
	[SerializeField] private Text defense;
	[SerializeField] private Text moveSpeed;
	[SerializeField] private Text standSquatSpeed;
	[SerializeField] private Text favoriteWeaponType;
	[SerializeField] private Text capacityText;
	[SerializeField] private Text classSkill;
	[SerializeField] private List<Text> characterSkillList;

	private List<ICharacterDef> charaDefList = new List<ICharacterDef>();
	private int index;
	private Action callback;

	/// <summary>
	/// キャラクター開放画面
	/// 引数でキャラ指定すると指定したキャラ演出
	/// 指定しないとそれ以外は演出している最中だったらそこから
	/// </summary>
	public void Open(List<ICharacterDef> charaDefList = null) {
		// An empty callback keeps the final callback() call in ShowNext valid.
		Open(() => { }, charaDefList);
	}

	/// <param name="callback">全部終わった時に呼ばれる</param>
	public void Open(Action callback, List<ICharacterDef> charaDefList = null) {
		if (charaDefList == null) {
			charaDefList = new List<ICharacterDef>();
			CMonoSingleton<CSaveDataManager>.Instance.UserData.ForEachCharacterData(x => {
				if (!CMonoSingleton<CSaveDataManager>.Instance.UserData.IsCharacterViewd(x.Def.Id)) {
					charaDefList.Add(CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(x.Def.Id));
				}
				return true;
			});
		}

		this.charaDefList = charaDefList;
		index = 0;

		gameObject.SetActive(true);
		this.callback = callback;
		ShowNext();
	}

	public void ShowNext() {
		// With an empty list the panel hides and calls the callback at once.
		if (index >= charaDefList.Count) {
			gameObject.SetActive(false);
			callback();
			return;
		}

		CMonoSingleton<CAdxManager>.Instance.PlaySysSE(SYSSEID.CharacterOpen);
		BackHistoryManager.Instance.AddAction(() => {
			ShowNext();
		});

		var charaDef = charaDefList[index++];

		// Resourcesに置いているキャラアートを使うので指定した番号のやつを持ってくる
		CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(charaDef.OpenCharaPath, image);

		// レベル0のデータをとる
		var para = charaDef.GetPerfParams(0);
		// With no level-0 parameters it returns after advancing the index and pushing the back
		// action, without filling stats or marking the character viewed.
		if (para == null) {
			Debug.Log("============================================");
			Debug.Log("セリが開放されている");
			return;
		}
		// 最大体力
		hp.text = para.MaxHealth.ToString("n0");
		// 防御
		defense.text = para.Defense.ToString("0.0");
		// 移動速度
		moveSpeed.text = CMonoSingleton<CResourceManager>.Instance.DB.GetParamRank(EParamTypeForRank.MoveSpeed, para.MoveSpeed);
		// 立ち移動
		standSquatSpeed.text = CMonoSingleton<CResourceManager>.Instance.DB.GetParamRank(EParamTypeForRank.StandSquatSpeed, para.StandSquatSpeed);
		// 得意武器
		favoriteWeaponType.text = charaDef.GetFavoriteWeaponType();
		// 最大重量
		capacityText.text = para.MaxWeaponWeight.ToString("n0");
		// 固有クラススキル
		classSkill.text = para.ClassPowerText(charaDef.Class);

		// テキストがたりない場合は追加する
		for (int i = 0; i < characterSkillList.Count || i < para.SkillCount; i++) {
			if (i >= characterSkillList.Count) {
				characterSkillList.Add(Instantiate(characterSkillList[0]) as Text);
			}

			if (i < para.SkillCount) {
				characterSkillList[i].text = $"{string.Empty}{para.GetSkill(i).Effect}{para.GetSkill(i).Factor}%";
			}

			characterSkillList[i].gameObject.SetActive(i < para.SkillCount);
		}

		// 見たキャラを記録する
		CMonoSingleton<CSaveDataManager>.Instance.SetCharacterViewd(new List<int> { charaDef.Id });
		// UserDataを保存しておく
		CMonoSingleton<CSaveDataManager>.Instance.SaveUserData();
	}

	public void ButtonOpenShowNext() {
		BackHistoryManager.Instance.InvokeAction();
	}
}
