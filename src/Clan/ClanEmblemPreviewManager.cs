/*
 * Keeps the chosen background and main emblem ids and shows their sprites in the result preview
 * and in the create and change frame windows. SetIcon handles a click in the picker and sends
 * unowned paid emblems to ClanEmblemBuyManager. The SetBefore methods set up the current emblem.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Clan
{
	public class ClanEmblemPreviewManager : MonoBehaviour
	{
		[SerializeField]
		private Image resultBgEmblem;

		[SerializeField]
		private Image resultEmblem;

		[SerializeField]
		private Image createFrameWindowBgEmblem;

		[SerializeField]
		private Image createFrameWindowMainEmblem;

		[SerializeField]
		private Image changeFrameWindowMainEmblem;

		[SerializeField]
		private Image changeFrameWindowBgEmblem;

        [SerializeField]
        private Image BuyEmblem;

		[SerializeField]
		private GameObject baseBgIcon;

		[SerializeField]
		private GameObject baseEmblemIcon;

		[SerializeField]
		private ClanEmblemBuyManager BuyManager;



		[field: SerializeField]
		public int BgIconId
		{
			get;
			private set;
		}

		[field: SerializeField]
		public int MainIconId
		{
			get;
			private set;
		}

		public void SetIcon(ClanEmblemNode node)
		{
			// An unowned paid emblem opens the buy flow and returns before its id is recorded, as it
			// is not applied to the preview.
			if (node.PossessionType == 0 && node.Price != 0)
			{
                BuyEmblem.sprite = node.GetSprite();
                if(BuyManager.EmblemBuy(node))
				{
                    node.ChangeCanUse();
				}
				return;
			}
			// Type 1 is the background slot; any other type is treated as the main emblem.
			if (node.Type == 1)
			{
				this.BgIconId = node.EmblemId;
			}
			else
			{
				this.MainIconId = node.EmblemId;
			}
			// The id is already stored at this point. If the sprite is null, only a log is written
			// and no image changes.
			if (node.GetSprite() != null)
			{
				if (node.Type == 1)
				{
					this.resultBgEmblem.sprite = node.GetSprite();
					this.changeFrameWindowBgEmblem.sprite = (this.createFrameWindowBgEmblem.sprite = this.resultBgEmblem.sprite);
				}
				else
				{
					this.resultEmblem.sprite = node.GetSprite();
					this.changeFrameWindowMainEmblem.sprite = (this.createFrameWindowMainEmblem.sprite = this.resultEmblem.sprite);
				}
			}
			else
			{
				Debug.Log("NotTextureData");
			}
		}

		/// <summary>
		/// Sets only the result image, not the create or change frame images.
		/// </summary>
		public void SetBeforeMainEmblem(int inId, Sprite inMainEmblemSprite)
		{
			this.MainIconId = inId;
			this.resultEmblem.sprite = inMainEmblemSprite;
		}

		public void SetBeforeBgEmblem(int inId, Sprite inBgEmblemSprite)
		{
			this.BgIconId = inId;
			this.resultBgEmblem.sprite = inBgEmblemSprite;
		}
	}
}
