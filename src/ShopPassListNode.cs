/*
 * Shows one pass with its description, icon and a button label that reflects whether it can be
 * bought. The weekly or monthly wording comes from the isWeekly inspector flag, and the button is
 * interactable only when SaleFlg is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopPassListNode : AUIScrollNodeBase<Pb.PBShopListResp.PassItem>
{
	[SerializeField]
	private Text Description;

	[SerializeField]
	private Image Icon;
	
	[SerializeField]
	private Text ButtonText;

	[SerializeField]
	private TemplateButtonController SaleButton;

	[SerializeField]
	private bool isWeekly;
	
	public override void ChangeData(int dataId,Pb.PBShopListResp.PassItem data)
	{
		base.ChangeData(dataId,data);
		UpdateData();
	}

	public override void UpdateData()
	{
		if ( CacheData == null )
		{
			return;
		}

		gameObject.SetActive (true);
		Description.text = CacheData.Description;
		CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(CacheData.IconPath,Icon, false);

		if (CacheData.SaleFlg) {
			// On sale, the label joins the period with the price. For example, a weekly pass with
			// Value 480 reads "7日間 ¥480".
			ButtonText.text = (isWeekly ? "7日間":"30日間") + " ¥" + CacheData.Value.ToString();
		}
		else
		{
			// CloseDate is read as UTC ticks. A date later than the server's NowTime shows the
			// expiry date as yyyy/MM/dd. Any other date shows the fixed other-pass label.
			DateTime closeTime = new DateTime(CacheData.CloseDate, DateTimeKind.Utc);
			if (closeTime > CMonoSingleton<CWebRequestManager>.Instance.NowTime ) {
				ButtonText.text = "有効期限 " + closeTime.ToString("yyyy/MM/dd");
			} else {
				ButtonText.text = "他パス有効中";
			}
		}
		
		SaleButton.interactable = CacheData.SaleFlg;
			
		base.UpdateData();
	}
}
