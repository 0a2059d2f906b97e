/*
 * Shows one banner entry in a scrolling list. When the controller hands it data, it loads the
 * banner sprite from the stored image path and shows the ranking id, then lets the base node
 * finish its own update.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BannerScrollNode : AUIScrollNodeBase<BannerScrollNodeBase>
{
	public override void ChangeData(int dataId, BannerScrollNodeBase data)
	{
		base.ChangeData(dataId, data);
		this.UpdateData();
	}

	public void SetData(Hashtable indata)
	{
	}

	public override void UpdateData()
	{
		if (base.CacheData == null)
		{
			return;
		}
		// Unity's bool check on components skips unassigned or destroyed widgets, so a node
		// missing one widget still fills in the other.
		if (this.recordBanner)
		{
			this.recordBanner.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(base.CacheData.ImagePass);
		}
		if (this.recordCount)
		{
			this.recordCount.text = base.CacheData.RankingId.ToString();
		}
		base.UpdateData();
	}

	private int rankingId;

	[SerializeField]
	private Image recordBanner;

	[SerializeField]
	private Text recordCount;
}
