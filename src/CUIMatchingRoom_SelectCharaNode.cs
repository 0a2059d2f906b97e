/*
 * Fills one selectable character entry in a matching room and decides whether it can be chosen.
 * SetData must run first. It stores the character id and type from the master definition, shows
 * the name, level, class icon and weapon icon, and wires the button callback. UpdateData then uses
 * that stored id and type. It shows the overlay when the type is already in the used list or the
 * saved character is being reinforced. It finally enables the button only while the inactive
 * overlay is hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CUIMatchingRoom_SelectCharaNode : MonoBehaviour
{
	[SerializeField]
	private Image m_CharaImage;
	[SerializeField]
	private Image m_ClassImage;
	[SerializeField]
	private Image m_WeaponImage;
	[SerializeField]
	private Text m_CharaNemeText;
	[SerializeField]
	private Text m_StaminaText;
	[SerializeField]
	private Text m_ReasonText;
	[SerializeField]
	private GameObject m_inactiveObj;
	[SerializeField]
	private Button m_ListButton;

	private int m_nCharaId;
	private ECharacter CharacterType;

	public void SetData(
		int i_nCharaID,
		EWeaponType i_weaponType,
		List<int> i_UsedCharaIdList,
		UnityAction callback)
	{
		var masterData = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(i_nCharaID);
		var userData = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetCharacterData(i_nCharaID);

		// When no definition exists for the id, nothing is stored or shown, so m_nCharaId and
		// CharacterType keep their earlier values.
		if (masterData != null)
		{
			m_nCharaId = i_nCharaID;
			CharacterType = masterData.CharaType;
			//Lvを付けているので、計算結果に1を足して表示するように
			m_CharaNemeText.text = masterData.Name + "  Lv." + (masterData.CalcLevel(userData != null ? userData.Exp : 0) + 1).ToString();

			m_ClassImage.sprite = IconPool.instance.classIconDetails[masterData.Class];
			m_WeaponImage.sprite = IconPool.instance.weaponIcon[i_weaponType];

			CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(masterData.IconMbResPath, m_CharaImage);
			// Clearing listeners first means a reused node replaces its callback instead of
			// stacking several.
			m_ListButton.onClick.RemoveAllListeners();
			m_ListButton.onClick.AddListener(callback);
		}
	}

	public void UpdateData(List<ECharacter> i_UsedCharaIdList, bool isOwn)
	{
		var storyDef = CMonoSingleton<CResourceManager>.Instance.DB.GetDef<CStoryDef>(CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.storyId);
		// The stamina text is written only for a non-own entry with a story definition; otherwise
		// the reason text and overlay are reset.
		if (storyDef != null && !isOwn)
		{
			m_StaminaText.text = storyDef.BotAddStamina.ToString();
		}
		else
		{
			m_ReasonText.text = string.Empty;
			m_inactiveObj.SetActive(false);
		}

		// The else branch hides the overlay again, and the reinforce check below can still turn it
		// back on.
		if (i_UsedCharaIdList != null && i_UsedCharaIdList.Contains(CharacterType))
		{
			m_ReasonText.text = "キャラクターは重複して連れて行けません";
			m_inactiveObj.SetActive(true);
		}
		else
		{
			m_inactiveObj.SetActive(false);
		}

		var userCharaData = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetCharacterData(m_nCharaId);

		// 強化中のchara
		if (userCharaData != null)
		{
			var state = userCharaData.CheckReinforceState(CMonoSingleton<CWebRequestManager>.Instance.NowTime);
			// Any state other than None blocks the entry and overwrites the duplicate reason text.
			if (state != EReinforceState.None)
			{
				m_ReasonText.text = "強化中のキャラクターは連れて行けません";
				m_inactiveObj.SetActive(true);
			}
		}

		// リストボタンの非活性条件
		m_ListButton.interactable = !m_inactiveObj.gameObject.activeInHierarchy;
	}
}
