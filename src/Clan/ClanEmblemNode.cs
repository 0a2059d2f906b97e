/*
 * Holds one clan emblem choice: its type, id, sprite path, possession type and shop id, plus a
 * price looked up from the shop item definition. The copying SetData also loads the sprite and
 * decides whether the price badge shows. ChangeCanUse marks the emblem owned once it is bought.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Clan
{
	public class ClanEmblemNode : MonoBehaviour
	{
		[SerializeField]
		private Image texture;

		[SerializeField]
		private GameObject priceDisplay;

		[SerializeField]
		private Text priceText;

		public int Type
		{
			get;
			private set;
		}

		public int EmblemId
		{
			get;
			private set;
		}

		public string Path
		{
			get;
			private set;
		}

		public int PossessionType
		{
			get;
			private set;
		}

		public int ShopId
		{
			get;
			private set;
		}

		[field: SerializeField]
		public int Price
		{
			get;
			private set;
		}

		public void SetData(int inType, int inEmblemId, string inPath, int inPossessionType, int inShopId)
		{
			this.Type = inType;
			this.EmblemId = inEmblemId;
			this.Path = inPath;
			this.PossessionType = inPossessionType;
			this.ShopId = inShopId;
			// When the shop id has no definition, Price keeps its previous or serialized value.
			if (CMonoSingleton<CResourceManager>.Instance.DB.GetShopItemDef(this.ShopId) != null)
			{
				this.Price = CMonoSingleton<CResourceManager>.Instance.DB.GetShopItemDef(this.ShopId).CellingPriceRMoney;
			}
		}

		public void SetData(ClanEmblemNode indata)
		{
			this.Type = indata.Type;
			this.EmblemId = indata.EmblemId;
			this.Path = indata.Path;
			this.PossessionType = indata.PossessionType;
			this.ShopId = indata.ShopId;
			if (CMonoSingleton<CResourceManager>.Instance.DB.GetShopItemDef(this.ShopId) != null)
			{
				this.Price = CMonoSingleton<CResourceManager>.Instance.DB.GetShopItemDef(this.ShopId).CellingPriceRMoney;
			}
			this.texture.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(indata.Path);
			this.priceDisplay.SetActive(false);
			// The badge shows only when the possession type is not 1, 2 or 3 and the price is
			// nonzero. For example, type 0 at price 300 shows "300", while type 1 hides the badge.
			if (PossessionType == 1 || PossessionType == 2 || PossessionType == 3 || Price == 0)
			{
				priceDisplay.SetActive(false);
			}
			else
			{
				priceDisplay.SetActive(true);
				priceText.text = Price.ToString();
			}
		}

		public Sprite GetSprite()
		{
			return this.texture.sprite;
		}
        //購入した時に表示メソッド
        public void ChangeCanUse()
        {
            priceDisplay.SetActive(false);
            // Type 1 makes later SetIcon calls apply the emblem instead of opening the buy flow.
            PossessionType = 1;
        }
	}
}
