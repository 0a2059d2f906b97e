/*
 * Spreads a list of item Hashtables over a fixed array of thumbnails. Each used slot gets its
 * data, a rarity background and a click handler that reports the item type and id, and the unused
 * slots are hidden.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CGacha_ThumbnailBinder : MonoBehaviour {

	[SerializeField] private CGacha_Thumbnail[] m_Thumbnail = new CGacha_Thumbnail[1];
	[SerializeField] private GameObject unUsedFlash;

	public void SetThumbnail(List<Hashtable> list,UnityAction<int,int> action=null) {
		int idx;
		// Stops at the shorter of the list and the array, so entries beyond the array are never
		// shown.
		for(idx = 0; idx < list.Count && idx < m_Thumbnail.Length; ++idx) {
			if(m_Thumbnail[idx] != null) {
					m_Thumbnail[idx].gameObject.SetActive(true);
					m_Thumbnail[idx].SetData(list[idx]);
					// Each entry needs int "rare", "item_id" and "type" keys. The rarity is
					// clamped into the background list: with four backgrounds, rare 7 uses index
					// 3.
					var rarity = (int)list[idx]["rare"];
					rarity = Mathf.Clamp(rarity, 0, thumbnailRarityBackgroundImage.Count - 1);

					var sprite = thumbnailRarityBackgroundImage[rarity];
					m_Thumbnail[idx].SetBackground(sprite.normal, sprite.pressed);

					// クリック時のデータを出力
					int id = (int)list[idx]["item_id"];
					int itemType = (int)list[idx]["type"];
					// Removing the old listeners first stops repeated calls from stacking click
					// handlers.
					m_Thumbnail[idx].Button.onClick.RemoveAllListeners();
					m_Thumbnail[idx].Button.onClick.AddListener(() => {
						if(action != null) {
							action(itemType,id);
						}
					});
			}
		}

		// idx continues from the first loop, so only the slots left unfilled are hidden.
		for(; idx < m_Thumbnail.Length; ++idx) {
			if(m_Thumbnail[idx] != null) {
					m_Thumbnail[idx].gameObject.SetActive(false);
			}
		}

		if(unUsedFlash != null) {
			// The flash shows only when more than 10 entries are given.
			unUsedFlash.SetActive(list.Count > 10);
		}
	}

	[System.Serializable]
	class ThunbnailBackgroundSprite {

		public Sprite normal;
		public Sprite pressed;
	}

	[SerializeField] private List<ThunbnailBackgroundSprite> thumbnailRarityBackgroundImage = new List<ThunbnailBackgroundSprite>();
}
