/*
 * Builds a character GameObject for the result screen from one Hashtable row in the shape produced
 * by ResultDataLoader. InstantiatePlayerCharacter picks the local player's row out of
 * data["results"], while InstantiateFirstRankPlayerCharacter takes a row directly; both hand it to
 * CreateCharacterEvent. Outside debug mode the pawn comes from
 * CEventPlayerPawn.InstantiateEventPlayerPawn and gets its weapon asynchronously. In debug mode
 * the model, clothes and weapon are loaded straight from Resources.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ResultCharacterLoader
{
	public static GameObject InstantiatePlayerCharacter (Hashtable data, bool isDebug = false)
	{
		// デバッグ用に引数を受け付けているので.
		if (data == null) { return null; }
		// Expects data["results"] to be a List<Hashtable>, as CreateResultData stores it.
		var results = data ["results"] as List<Hashtable>;

		// ownerを持っているやつ（≒ プレイヤーキャラ）を探す.
		GameObject playerCharacter = null;
		// Only the first row carrying an "owner" key is built, and the method returns null when no
		// row has one.
		for (int i = 0; i < results.Count; i++)
		{
			// ownerではない場合は次へ.
			if (!results [i].ContainsKey ("owner")) {
				continue;
			}

			playerCharacter = CreateCharacterEvent (results [i], isDebug);
			break;
		}

		return playerCharacter;
	}

	public static GameObject InstantiateFirstRankPlayerCharacter (Hashtable firstRankPlayer, bool isDebug = false)
	{
		// デバッグ用に引数を受け付けているので.
		if (firstRankPlayer == null) { return null; }

		var character = CreateCharacterEvent (firstRankPlayer, isDebug);
		return character;
	}

	private static GameObject CreateCharacterEvent (Hashtable data, bool isDebug)
	{
		CUserCharacterData characterData = new CUserCharacterData ();
		// These casts unbox, so "chara", "tops" and "bottoms" must be present and boxed as int.
		characterData.characterId = (int)data ["chara"];
		characterData.exp = 0;
		characterData.clothesIdTops = (int)data ["tops"];
		characterData.clothesIdBottoms = (int)data ["bottoms"];
		// Missing accessory keys fall back to 0.
		characterData.clothesIdHead = data.ContainsKey ("acce0") ? (int)data ["acce0"] : 0;
		characterData.clothesIdFace = data.ContainsKey ("acce1") ? (int)data ["acce1"] : 0;
		characterData.weaponSlotCount = data.ContainsKey ("acce1") ? (int)data ["acce1"] : 0;
		characterData.weaponSlotTable = new Dictionary<int, long> ();
		characterData.chatMessageId0 = 0;
		characterData.chatMessageId1 = 0;
		characterData.chatMessageId2 = 0;

		if (!isDebug) {
		    var pawn = CEventPlayerPawn.InstantiateEventPlayerPawn (false, characterData, null, Vector3.zero, Quaternion.identity, false);
			int weaponId = 0;
			// The Hashtable indexer returns null for a missing key, so a row without "weapon" gets
			// weapon id 0.
			if (data ["weapon"] != null) {
				weaponId = (int)data ["weapon"];
			}
			pawn.SetWeaponAsync (weaponId, false);
			return pawn.gameObject;
		}

		// デバッグ処理.
        var result = Resources.Load<CEventPlayerPawn> (characterData.Def.EventModelResPath);
		var pawn2 = GameObject.Instantiate (result);
		pawn2.SetCharacterDef ((CCharacterDef)characterData.Def);

		// A clothes id of 0 means the Def's preset clothes are loaded instead; for example, tops 0
		// loads Def.PresetClothesIdTops.
		int tops = (characterData.clothesIdTops != 0) ? characterData.clothesIdTops : characterData.Def.PresetClothesIdTops;
		int bottoms = (characterData.clothesIdBottoms != 0) ? characterData.clothesIdBottoms : characterData.Def.PresetClothesIdBottoms;
		pawn2.LoadClothes (tops);
		pawn2.LoadClothes (bottoms);

		// The debug weapon comes from the static ResultSceneManager.DebugWeaponData, not from the
		// row's "weapon" value.
		CWeaponDef weaponDef = ResultSceneManager.DebugWeaponData;
		var weaponResult = Resources.Load<AGun> (weaponDef.ModelResPath);
		var weapon = GameObject.Instantiate (weaponResult);
		pawn2.SetWeapon (weapon);

		return pawn2.gameObject;
	}

}
