/*
 * Draws one chat entry. Without a message definition it shows a placeholder with no play button;
 * otherwise it shows the message text and a play button. Owned messages hide the mask, while
 * unowned ones show it with the shop item's two prices, or -1 for both when no shop item is set.
 * setSelectStatus toggles the selection highlight.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectChatListNode : AUIScrollNodeBase<SelectChatListData>
{
	[SerializeField]
	private Text Name;

	[SerializeField]
	private Button PlayButton;

	[SerializeField]
	private GameObject MaskObject;

	[SerializeField]
	private GameObject selectObject;

	[SerializeField]
	private CUIPriceObject GoldObject;

	[SerializeField]
	private CUIPriceObject MedalObject;

	/// <summary>
	/// Repaints right after the base class stores the new data.
	/// </summary>
	public override void ChangeData(int dataId, SelectChatListData data)
	{
		base.ChangeData(dataId, data);
		UpdateData();
	}

	public override void UpdateData()
	{
		if (CacheData == null || CacheData.Def == null)
		{
			Name.text = "・・・・・・";
			PlayButton.gameObject.SetActive(false);
			CObjectExtension.ValidAction(MaskObject, delegate(GameObject obj)
			{
				obj.gameObject.SetActive(false);
			});
		}
		else
		{
			Name.text = CacheData.Def.Message;
			PlayButton.gameObject.SetActive(true);
			if (CacheData.isUserHave)
			{
				CObjectExtension.ValidAction(MaskObject, delegate(GameObject obj)
				{
					obj.gameObject.SetActive(false);
				});
			}
			else
			{
				CObjectExtension.ValidAction(MaskObject, delegate(GameObject obf)
				{
					obf.gameObject.SetActive(true);
				});
				if (CacheData.ShopDef != null)
				{
					CObjectExtension.ValidAction(GoldObject, delegate(CUIPriceObject obj)
					{
						obj.SetPrice(CacheData.ShopDef.CellingPriceRMoney);
					});
					CObjectExtension.ValidAction(MedalObject, delegate(CUIPriceObject obj)
					{
						obj.SetPrice(CacheData.ShopDef.CellingPriceGMoney);
					});
				}
				else
				{
					// Without a shop item both prices are set to -1.
					GoldObject.SetPrice(-1);
					MedalObject.SetPrice(-1);
				}
			}
		}
	}

	public void setSelectStatus(bool status)
	{
		selectObject.SetActive(status);
	}
}
