/*
 * Fills one character's weapon durability rows from a hashtable keyed "charaIcon", "charaId" and
 * "Slot0" onward, up to MaxWeaponSlotCount. It also reports whether any slot is near broken (0 <
 * after < 50) or broken (after <= 0).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class WeaponDeteriorationDetail : MonoBehaviour
{
	[SerializeField]
	private List<WeaponDamageStatus> statusList;
	[SerializeField]
	private Image characterImage;

	// 耐久限界かどうか。
	public bool HasNearBrokenWeapon { get; private set; }
	// 故障したかどうか。
	public bool HasBrokenWeapon { get; private set; }

	private int setCharaId;

	/// <summary>
	/// 耐久度値についてdataは以下の条件を満たす。
	/// afterが50未満であり、かつ0よりも大きい ⇒ 次回出撃不可
	/// afterが50以上 ⇒ 次回出撃可能
	/// afterが0 ⇒ 破壊されている
	/// </summary>
	public void SetData(Hashtable characterWeaponData)
	{
		// Without "charaIcon" the call changes nothing, including both flags.
		if (!characterWeaponData.ContainsKey("charaIcon"))
			return;

		// Only HasNearBrokenWeapon is reset per call; once HasBrokenWeapon becomes true it stays
		// true.
		HasNearBrokenWeapon = false;

		// キャラの画像を表示する
		var charaIcon = (string)characterWeaponData["charaIcon"];
		CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(charaIcon, characterImage);
        if(characterWeaponData.ContainsKey ("charaId")){
            // Without "charaId" the previous setCharaId is kept.
            setCharaId = (int)characterWeaponData ["charaId"];
        }

		// Slots without data are hidden; statusList needs at least MaxWeaponSlotCount entries.
		for (int i = 0; i < CUserCharacterData.MaxWeaponSlotCount; i++)
		{
			string slotKey = "Slot" + i;
			if (!characterWeaponData.Contains(slotKey))
			{
				statusList[i].gameObject.SetActive(false);
				continue;
			}

			var slotData = (Hashtable)characterWeaponData[slotKey];
			statusList[i].SetDetails(slotData, setCharaId, i);

			// E.g. after 30 sets the near-broken flag, and after 0 sets only the broken flag.
			int after = (int)slotData["after"];
			// 0より大きく、50未満
			HasNearBrokenWeapon = (HasNearBrokenWeapon || (50 > after && after > 0));
			// どっか0になった
			HasBrokenWeapon = (HasBrokenWeapon || (after <= 0));
		}
	}
}
