/*
 * Looks up the sprite for a reward type in a serialized table. The first matching entry is used,
 * and a missing type leaves the image unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RewardCategorySprite : MonoBehaviour
{
	[SerializeField]
	private List<SpriteSet> spriteSet;

	public void SetSprite(Image image, ERewardItemType type)
	{

		Sprite sprite = null;
		foreach(var set in spriteSet)
		{
			if(set.type == type)
			{
				sprite = set.sprite;
				break;
			}
		}

		if(sprite != null)
		{
			image.sprite = sprite;
		}

	}

	[System.Serializable]
	class SpriteSet
	{
		public ERewardItemType type;
		public Sprite sprite;
	}
}
