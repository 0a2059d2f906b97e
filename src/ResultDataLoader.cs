/*
 * Turns the singleton CBattleResult into the Hashtables that the result screen reads.
 * CreateResultData builds one row per participant, sorts the rows so the local player's team comes
 * first, and adds the team scores and a win flag. ResultCharacterLoader later reads these rows by
 * their "owner", "chara" and clothes keys. CreateIndividualResultData collects the local player's
 * own score, rewards and treasure drops, plus the weapon wear of the characters used by that
 * player and that player's bots. Along the way it marks newly received items as known in the save
 * data and then saves it. Both methods return null when no CBattleResult instance exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ResultDataLoader
{
	/// <summary>
	/// Returns null when there is no battle result or no per-user result dictionary.
	/// </summary>
	public static Hashtable CreateResultData ()
	{
		var result = CBattleResult.Instance;
		if (result == null) { return null; }

		Hashtable data = new Hashtable ();
		List<Hashtable> results = new List<Hashtable> ();

		int playerTeamCount = 0;
		int enemyTeamCount = 0;
		int ownerTeam = 0;

		// バトルロイヤル固有の処理.
		EGameMode gameMode = result.gameMode;
		// "versus" is only written for these two modes; in other modes the key is absent.
		if (gameMode == EGameMode.BattleRoyal || gameMode == EGameMode.AllOutWar) {
			data ["versus"] = true;
		}

		// ゲームの戦績。勝敗表示の分岐などに使用.
		EBattleResult battleResult = result.localResult;
		// ownerWin is 1 on a win, -1 on a loss and 0 for any other result.
		switch (battleResult) {
		case EBattleResult.Win:
			data ["ownerWin"] = 1;
			break;
		case EBattleResult.Lose:
			data ["ownerWin"] = -1;
			break;
		default:
			data ["ownerWin"] = 0;
			break;

		}

		// The saved user id is compared against the dictionary keys to find the local player.
		var userId = CMonoSingleton<CSaveDataManager>.Instance.UserData.UserId;
		bool isOwnerDiscovered = false;

		// The keys already written to data are discarded on this early return.
		if (result.userResultDictionary == null) {
			return null;
		}

		foreach (var user in result.userResultDictionary) {
			Hashtable user_result = new Hashtable ();
			// リザルトシーンのプレイヤーと同じユーザーか判定.
			if (user.Key == userId) {
				// If several entries match, only a warning is logged, and the last match decides
				// ownerTeam.
				if (isOwnerDiscovered) {
					Debug.LogWarning ("CBattleResult Owner player register multiple.");
				}
				ownerTeam = user.Value.teamId;
				isOwnerDiscovered = true;
				user_result ["owner"] = true;
			}

			if (user.Value.teamId == 0) {
				playerTeamCount++;
			} else {
				enemyTeamCount++;
			}

			// "register" keeps the enumeration index from before the sort, so a row's original
			// position can still be read after the Sort reorders the list.
			user_result ["register"] = results.Count;
			user_result ["team"] = user.Value.teamId;
			user_result ["teamPos"] = user.Value.teamPlayerIndex;
			user_result ["score"] = user.Value.score;
			user_result ["name"] = user.Value.playerName;
			user_result ["kill"] = user.Value.playerKillCount;
			user_result ["death"] = user.Value.deathCount;
			user_result ["continue"] = user.Value.playerKillCountContinuousMax;
			user_result ["headshot"] = user.Value.playerKillCountHeadShot;
			user_result ["break"] = user.Value.fieldObjectKillCount;
			user_result ["chara"] = user.Value.charaId;
			user_result ["charaLevel"] = user.Value.charaLevel;
			user_result ["tops"] = user.Value.clothesTopsId;
			user_result ["bottoms"] = user.Value.clothesBottomsId;
			user_result ["acce0"] = user.Value.clothesAccessory0Id;
			user_result ["acce1"] = user.Value.clothesAccessory1Id;
			user_result ["isBot"] = user.Value.isBot;
			user_result ["level"] = user.Value.playerLevel;

			// The first slot whose input has a nonzero weapon id becomes "weapon". If no slot
			// qualifies, the key is left out.
			foreach (var pair in user.Value.localWeaponDegradationDictionary) {
				// メインウェポン1のみのため確認.
				if (pair.Value.m_Input == null || pair.Value.m_Input.m_WeaponId == 0) {
					continue;
				}

				user_result ["weapon"] = pair.Value.m_Input.m_WeaponId;
				break;
			}

			results.Add (user_result);
		}

		// When no owner is found, ownerTeam stays 0, so team 0 sorts first and supplies
		// scorePlayer.
		if (!isOwnerDiscovered) {
			Debug.LogWarning ("CBattleResult owner player don't discover");
		}

		// 順位&チーム毎にsort.
		results.Sort ((a, b) => {
			// 自分チームと相手チームに分ける.
			if ((int)a ["team"] == ownerTeam && (int)b ["team"] == ownerTeam || // 自分チーム&自分チーム.
				(int)a ["team"] != ownerTeam && (int)b ["team"] != ownerTeam) { // 相手チーム&相手チーム.
				// Rows on the same side sort by score, highest first. Example with ownerTeam 1:
				// A(team 1, score 30, pos 0), B(team 0, score 80) and C(team 1, score 30, pos 1)
				// end up in the order A, C, B.
				if ((int)a ["score"] > (int)b ["score"]) {
					return -1;
				} else if ((int)a ["score"] < (int)b ["score"]) {
					return 1;
				}
				// Equal scores fall back to teamPos ascending, then to team id ascending.
				return ((int)a ["teamPos"] != (int)b ["teamPos"]) ? ((int)a ["teamPos"]).CompareTo ((int)b ["teamPos"]) : ((int)a ["team"]).CompareTo ((int)b ["team"]);
			} else {
				// Across sides, the row on the owner's team always comes first.
				return ((int)a ["team"] == ownerTeam) ? -1 : 1;
			}
		});

		// Team 0 is treated as the player side unless the owner is on another team, in which case
		// team 1 becomes the player side. Both scores are capped, so 12000 is shown as 9999.
		if (ownerTeam == 0) {
			data ["scorePlayer"] = Mathf.Min (result.scoreTeam0, 9999);
			data ["scoreEnemy"] = Mathf.Min (result.scoreTeam1, 9999);
		} else {
			data ["scorePlayer"] = Mathf.Min (result.scoreTeam1, 9999);
			data ["scoreEnemy"] = Mathf.Min (result.scoreTeam0, 9999);
		}

		data ["results"] = results;

		return data;
	}

	/// <summary>
	/// Returns null only when there is no battle result. If the local player is not found, the
	/// result holds only "exp".
	/// </summary>
	public static CIndivisualResultData CreateIndividualResultData ()
	{
		var result = CBattleResult.Instance;
		if (result == null) { return null; }

		CIndivisualResultData resultData = new CIndivisualResultData ();
		Hashtable data = new Hashtable ();
		CUserData userData = CMonoSingleton<CSaveDataManager>.Instance.UserData;
		CDataBase db = CMonoSingleton<CResourceManager>.Instance.DB;
		SUserId userId = userData.UserId;
		bool isOwnerDiscovered = false;
		int teamId = 0;

		// "exp" is the total before the battle; ResultEXPBarController uses it as the bar's
		// starting point.
		data ["exp"] = result.localBeforeExp;

		foreach (var user in result.userResultDictionary) {
			// Bots are skipped, so the owner match can never be a bot entry.
			if (user.Value.isBot) continue;

			// リザルトシーンのプレイヤーと同じユーザーか判定.
			if (user.Key == userId) {
				isOwnerDiscovered = true;
				teamId = user.Value.teamId;
				data ["score"] = user.Value.score;
				data ["chara"] = user.Value.charaId;
				data ["tops"] = user.Value.clothesTopsId;
				data ["bottoms"] = user.Value.clothesBottomsId;
				data ["acce0"] = user.Value.clothesAccessory0Id;
				data ["acce1"] = user.Value.clothesAccessory1Id;
				data ["baseMedal"] = user.Value.baseMedal;

				foreach (var pair in user.Value.localWeaponDegradationDictionary) {
					// メインウェポン1のみのため確認.
					if (pair.Value.m_Input == null || pair.Value.m_Input.m_WeaponId == 0) {
						continue;
					}

					data ["weapon"] = pair.Value.m_Input.m_WeaponId;
					break;
				}
				// A fixed fallback weapon id is used when no slot carried one.
				if (!data.ContainsKey ("weapon")) {
					data ["weapon"] = 17830144;
				}
				break;
			}
		}

		// This early return skips the rewards, treasure drops, "haves", the tutorial override and
		// the save.
		if (!isOwnerDiscovered) {
			resultData.resultDataTable = data;
			return resultData;
		}


		// 報酬.
		result.localRewards.ForEach ((reward) => {
			ERewardItemType rewardType = reward.ItemType;

			switch (rewardType) {
			case ERewardItemType.Unknown:
				Debug.LogWarning ("get reward type is UNKNOWN : " + reward.ItemId);
				break;
			case ERewardItemType.MEDAL: {
					// Example: medal rewards of 30 and 20 leave gmoney at 50.
					if (data.ContainsKey ("gmoney")) {
						data ["gmoney"] = (int)data ["gmoney"] + reward.Count;
					} else {
						data ["gmoney"] = reward.Count;
					}
					break;
				}
			case ERewardItemType.EXP: {
					if (data.ContainsKey ("baseExp")) {
						data ["baseExp"] = (int)data ["baseExp"] + reward.Count;
					} else {
						data ["baseExp"] = reward.Count;
					}
					break;
				}
			case ERewardItemType.MATERIAL: {
					IMaterialDef def = db.GetMaterialDef (reward.ItemId);
					if (def != null) {
						CIndivisualResultReward rewardMat = new CIndivisualResultReward ();
						rewardMat.ItemIconPath = def.IconResPath;
						if (userData.IsMaterialUnknown (reward.ItemId)) {
							userData.SetMaterialKnown (reward.ItemId);
							rewardMat.IsNew = true;
						}
						rewardMat.RewardID = reward.ItemId;
						rewardMat.RewardType = ERewardItemType.MATERIAL;
						rewardMat.Name = def.Name;
						rewardMat.ItemImagePath = def.IconResPath;
						resultData.rewardList.Add (rewardMat);
					} else {
						Debug.LogWarning ("not found MaterialDef : " + reward.ItemId);
					}

					break;
				}
			case ERewardItemType.CHIP: {
					IChipDef def = CMonoSingleton<CResourceManager>.Instance.DB.GetChipDef (reward.ItemId);
					if (def != null) {
						CIndivisualResultReward rewardMat = new CIndivisualResultReward ();
						rewardMat.ItemIconPath = def.IconResPath;
						if (userData.IsChipUnknown (reward.ItemId)) {
							userData.SetChipKnown (reward.ItemId);
							rewardMat.IsNew = true;
						}
						rewardMat.RewardType = ERewardItemType.CHIP;
						rewardMat.RewardID = reward.ItemId;
						rewardMat.Name = def.Name;
						rewardMat.ItemImagePath = def.IconResPath;
						resultData.rewardList.Add (rewardMat);
					} else {
						Debug.LogWarning ("not found GetChipDef : " + reward.ItemId);
					}
					break;
				}
			case ERewardItemType.WEAPON: {
					IWeaponDef def = db.GetWeaponDef (reward.ItemId);
					if (def != null) {
						CIndivisualResultReward rewardMat = new CIndivisualResultReward ();
						// Weapons use PicResPath for both paths, where the other item types use
						// IconResPath.
						rewardMat.ItemIconPath = def.PicResPath;
						if (userData.IsWeaponUnknown (reward.ItemId)) {
							userData.SetWeaponKnown (reward.ItemId);
							rewardMat.IsNew = true;
						}
						rewardMat.RewardType = ERewardItemType.WEAPON;
						rewardMat.RewardID = reward.ItemId;
						rewardMat.Name = def.Name;
						rewardMat.ItemImagePath = def.PicResPath;
						resultData.rewardList.Add (rewardMat);
					} else {
						Debug.LogWarning ("not found GetWeaponDef : " + reward.ItemId);
					}

					break;
				}
			case ERewardItemType.FieldObject: {
					IFieldObjectDef def = db.GetFieldObjectDef (reward.ItemId);
					if (def != null) {
						CIndivisualResultReward rewardMat = new CIndivisualResultReward ();
						rewardMat.ItemIconPath = def.IconResPath;
						// Field objects are never flagged IsNew and never change any known state.
						rewardMat.RewardType = ERewardItemType.FieldObject;
						rewardMat.RewardID = reward.ItemId;
						rewardMat.Name = def.Name;
						rewardMat.ItemImagePath = def.IconResPath;
						resultData.rewardList.Add (rewardMat);
					} else {
						Debug.LogWarning ("not found GetFieldObjectDef : " + reward.ItemId);
					}
					break;
				}
			case ERewardItemType.MAP: {
					IBaseMapDef def = db.GetBaseMapDef (reward.ItemId);
					if (def != null) {
						CIndivisualResultReward rewardMat = new CIndivisualResultReward ();
						rewardMat.ItemIconPath = def.IconResPath;
						if (userData.IsBaseMapUnknown (reward.ItemId)) {
							userData.SetBaseMapKnown (reward.ItemId);
							rewardMat.IsNew = true;
						}
						rewardMat.RewardType = ERewardItemType.MAP;
						rewardMat.RewardID = reward.ItemId;
						rewardMat.Name = def.Name;
						rewardMat.ItemImagePath = def.IconResPath;
						resultData.rewardList.Add (rewardMat);
					} else {
						Debug.LogWarning ("not found GetBaseMapDef : " + reward.ItemId);
					}

					break;
				}
			case ERewardItemType.CHARACTER: {
					ICharacterDef def = db.GetCharacterDef (reward.ItemId);
					if (def != null) {
						CIndivisualResultReward rewardMat = new CIndivisualResultReward ();
						rewardMat.ItemIconPath = def.IconResPath;
						if (userData.IsCharacterUnknown (reward.ItemId)) {
							userData.SetCharacterKnown (reward.ItemId);
							rewardMat.IsNew = true;
						}
						rewardMat.RewardType = ERewardItemType.CHARACTER;
						rewardMat.RewardID = reward.ItemId;
						rewardMat.Name = def.Name;
						rewardMat.ItemImagePath = def.IconResPath;
						resultData.rewardList.Add (rewardMat);
					} else {
						Debug.LogWarning ("not found GetCharacterDef : " + reward.ItemId);
					}
					break;
				}
			case ERewardItemType.COSTUME: {
					IClothesDef def = db.GetClothesDef (reward.ItemId);
					if (def != null) {
						CIndivisualResultReward rewardMat = new CIndivisualResultReward ();
						rewardMat.ItemIconPath = def.IconResPath;
						if (userData.IsClothesUnknown (reward.ItemId)) {
							userData.SetClothesKnown (reward.ItemId);
							rewardMat.IsNew = true;
						}
						rewardMat.RewardType = ERewardItemType.COSTUME;
						rewardMat.RewardID = reward.ItemId;
						rewardMat.Name = def.Name;
						rewardMat.ItemImagePath = def.IconResPath;
						resultData.rewardList.Add (rewardMat);
					} else {
						Debug.LogWarning ("not found GetClothesDef : " + reward.ItemId);
					}

					break;
				}
			case ERewardItemType.BOOST: {
					IBoostItemDef def = db.GetBoostItemDef (reward.ItemId);
					if (def != null) {
						CIndivisualResultReward rewardMat = new CIndivisualResultReward ();
						rewardMat.ItemIconPath = def.IconResPath;
						if (userData.IsBoostItemUnknown (reward.ItemId)) {
							userData.SetBoostItemKnown (reward.ItemId);
							rewardMat.IsNew = true;
						}
						rewardMat.RewardType = ERewardItemType.BOOST;
						rewardMat.RewardID = reward.ItemId;
						rewardMat.Name = def.Name;
						rewardMat.ItemImagePath = def.IconResPath;
						resultData.rewardList.Add (rewardMat);
					} else {
						Debug.LogWarning ("not found GetBoostItemDef : " + reward.ItemId);
					}

					break;
				}
			// LimitIncreaser and PAID_GOLD rewards add nothing to the result.
			case ERewardItemType.LimitIncreaser: {
					break;
				}
			case ERewardItemType.GIFT_GOLD: {
					// Unlike medals, this overwrites, so the last GIFT_GOLD reward wins.
					data ["rmoney"] = reward.Count;
					break;
				}
			case ERewardItemType.PAID_GOLD: {
					break;
				}
			}
		});

		// GetTreasureDrop.
		foreach (var dropItem in result.localTreasureBoxes) {
			// Every treasure drop is flagged IsNew, without any known-state check.
			var rewardItem = new CIndivisualResultRewardTreasure ();
			rewardItem.treasureDrop = dropItem;
			rewardItem.IsNew = true;
			resultData.rewardList.Add (rewardItem);
		}

		// 所持キャラクターと武器の状態の表示処理.
		List<Hashtable> remoteCharacters = new List<Hashtable> ();
		foreach (var user in result.userResultDictionary) {
			// Includes the local player and any bot whose botParentUserId is the local player.
			if (user.Key == userId || user.Value.botParentUserId == userId) {

				Hashtable user_result = new Hashtable ();
				ICharacterDef characterDef = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef (user.Value.charaId);
				// charaIcon and charaId are only set when the character definition exists.
				if (characterDef != null) { user_result ["charaIcon"] = characterDef.IconMbResPath; }
				if (characterDef != null) { user_result ["charaId"] = characterDef.Id; }
				user_result ["owner"] = user.Key == userId ? 1 : 0;

				// The weapon slots are looked up in the local player's saved data for this
				// character, including for bot entries.
				var characterData = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetCharacterData (characterDef.Id);
				// Entries lacking input or a weapon definition are skipped; each key is used as a
				// slot index.
				foreach (var pair in user.Value.localWeaponDegradationDictionary) {
					if (pair.Value.m_Input == null || pair.Value.m_WeaponDef == null) { continue; }

					Hashtable weapon = new Hashtable ();

					long weaponBelongingId = characterData.GetWeaponBelongingId ((int)pair.Key);
					IUserWeaponData weaponTemp = characterData.GetWeaponDataFromSlot ((int)pair.Key);

					weapon ["WeaponID"] = weaponBelongingId;
					weapon ["WeaponDefID"] = (long)pair.Value.m_WeaponDef.Id;
					weapon ["icon"] = pair.Value.m_WeaponDef.PicResPath;
					// If the saved slot still holds the same weapon, its saved name and level are
					// used. Otherwise the name is built from m_Level: level 3 gives ShortName+"+2"
					// and weaponLevel 2, while level 1 gives ShortName alone and weaponLevel 0.
					if (weaponTemp != null && weaponTemp.WeaponId == pair.Value.m_WeaponDef.Id) {
						weapon ["weaponName"] = weaponTemp.NameWithLevel;
						weapon ["weaponLevel"] = weaponTemp.Level;
					} else {
						int level = pair.Value.m_Input.m_Level;
						weapon ["weaponName"] = pair.Value.m_WeaponDef.ShortName + ((level > 1) ? "+" + (level - 1) : string.Empty);
						weapon ["weaponLevel"] = level - 1;
					}
					// Durability is shown as 100 minus fatigue, so a fatigue of 25 displays as 75.
					weapon ["before"] = 100 - (int)pair.Value.m_Input.m_Fatigue;
					weapon ["after"] = 100 - (int)pair.Value.m_Fatigue;
					weapon ["broken"] = pair.Value.m_Crash;

					// Each weapon is stored under its slot number as a string, such as "0".
					user_result [pair.Key.ToString ()] = weapon;
				}
				remoteCharacters.Add (user_result);
			}
		}

		// プレイヤーを一番上に表示するように並び替え.
		remoteCharacters.Sort (delegate (Hashtable a, Hashtable b) {
			// Puts owner = 1 first; non-owners compare as equal, so the order among
			// non-owners is not fixed.
			return ((int)b ["owner"]).CompareTo ((int)a ["owner"]);
		});
		data ["haves"] = remoteCharacters;

		IUserTutorialData tut = userData.GetTutorialData ();
		if (tut != null) {
			// While the tutorial is unfinished, score and baseExp are set to a fixed 40, replacing
			// any accumulated EXP reward.
			if (!tut.IsFinished (ETutorialStep.Complete)) {
				data ["tutorial"] = true;
				data ["score"] = 40;
				data ["baseExp"] = 40;
			}
		}

		resultData.resultDataTable = data;
		// Saving here persists the known flags set while the rewards were processed.
		CMonoSingleton<CSaveDataManager>.Instance.SaveUserData ();

		return resultData;
	}
}
