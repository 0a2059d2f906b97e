/*
 * Sets one gacha button's sprites, text and interactability from a machine id looked up in
 * GachaDataManager; the read-only properties expose what was set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Pb;
using UnityEngine.UI;

public class GachaButton : MonoBehaviour {

	//表示する画像
	[SerializeField]
	List<GachaButtonSpriteSet> spriteSets;

	//表示するテキスト
	[SerializeField]
	Text ButtonText;


	//背景占める画像/アセットバンドル
	[SerializeField]
	Image BaseImage;

	[SerializeField]
	Image OverlayImage;
	
	[Serializable]
	public class GachaButtonSpriteSet
	{
		public PBGachaMachineResp.GachaPriceType type;
		public Sprite BaseSprite;
		public Sprite HighLightSprite;
		public Sprite coinSprite;
	}
	
	[SerializeField]
	private Image coinImage;

	public List<GachaButtonSpriteSet> SpriteSets
	{
		get{
			return this.spriteSets;
		}
	}

	//テスト用
	public string ButtonTextMessage
	{
		get{
			return ButtonText.text;
		}
	}

	public Sprite baseImageSprite
	{
		get{
			return BaseImage.sprite;
		}
	}

	public Sprite CoinIconSprite
	{
		get{
			return coinImage.sprite;
		}
	}

	public Sprite OverlayImageSprite
	{
		get{
			return OverlayImage.sprite;
		}
	}

	/// <summary>
	/// ガチャマシンIdから必要なデータを設定する
	/// </summary>
	/// <param name="machineId">Machine identifier.</param>
	public void SetData(int machineId)
	{
		// An unknown machine id hides the button; otherwise the button is shown, but it is
		// clickable only when HaveNeedRunMachine allows that machine.
		var data = SingletonBase<GachaDataManager>.Instance.GetGachaMachineData(machineId);

		if(data == null)
		{
			this.gameObject.SetActive(false);
			return;
		}
		
		this.SingleGachaButton.interactable = SingletonBase<GachaDataManager>.Instance.HaveNeedRunMachine(machineId);
		
		this.gameObject.SetActive(true);

		// Every sprite set with a matching price type is applied, so the last match wins; with no
		// match, the previous sprites stay.
		foreach(var spriteSet in this.spriteSets)
		{
			if(spriteSet.type == data.PriceType)
			{
				BaseImage.sprite = spriteSet.BaseSprite;
				OverlayImage.sprite = spriteSet.HighLightSprite;
				coinImage.sprite  = spriteSet.coinSprite;
			}
		}

		string text = string.Empty;

		{
			// For 10 rotations at a price of 300 in gold, the text is "10回", a line break, then
			// "300Gold"; a price type not listed below gets no suffix.
			text = data.Rotate.ToString()+"回" + "\n"+data.Price.ToString();

			switch (data.PriceType)
			{
				case PBGachaMachineResp.GachaPriceType.GOLD: text += "Gold"; break;
				case PBGachaMachineResp.GachaPriceType.MEDAL: text += "Medal"; break;
				case PBGachaMachineResp.GachaPriceType.TICKET: text += "枚消費"; break;
			}
		}
		
		ButtonText.text = text;
	}


	[SerializeField]
	private TemplateButtonController SingleGachaButton;

}
