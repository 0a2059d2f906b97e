/*
 * Left-side shop panel for one item type. It loads shop data, packs the entries into rows of
 * multiCount for the multi-column scroll list, and plays intro and exit animations on open and
 * close. The isOpen flag is shared by the async load callbacks and the close coroutine. A load
 * result arriving after CloseList is ignored, and a close finishing after a reopen leaves the
 * panel shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopListPanel : ALeftPanel
{
	[SerializeField]
	private EShopItemType type;

	[SerializeField]
	private int multiCount;

	[SerializeField]
	private ShopMultiScrollController listController;

	[SerializeField]
	private ShopBuyController buyController;

	private List<ShopMultiScrollData> list;

	[SerializeField]
	private Animator PlayAnimator;

	bool isOpen;

	[SerializeField]
	private float closeTime = 0.6f;

	public override void OpenList()
	{
		isOpen = true;
		SingletonBase<ShopDataManager>.Instance.InitializeFromLocalDef (
			delegate {
				if (!isOpen) {
					return;
				}
				
				PlayAnimator.Play(GameDef.IntroSubSceneAnimationName);
				gameObject.SetActive (true);
				
				List<CUIShopScrollData> dataList = SingletonBase<ShopDataManager>.Instance.GetScrollDataList (type);
				// With an empty list the panel is still shown, but the scroll list is not
				// refilled.
				if (dataList.Count == 0) {
					return;
				}
				SetListData (dataList);
			},
			delegate {
				if (!isOpen) {
					return;
				}
				Debug.LogError("ショップデータ取得に失敗しました。");
				gameObject.SetActive (false);
			}
		);
	}

	public void SetListData (List<CUIShopScrollData> i_DataList)
	{
		list = new List<ShopMultiScrollData> ();
		for (int i = 0; i < i_DataList.Count; i++) 
		{
			if (i_DataList [i] == null) {
				continue;
			}
			// Entry i goes into row i / multiCount. With multiCount 3, entries 0-2 fill row 0 and
			// entry 4 lands in row 1. A skipped null entry still uses up its index, so a row can
			// hold fewer than multiCount entries. multiCount must be positive because it is the
			// divisor.
			int idx = i / multiCount;
			while (list.Count <= idx) {
				list.Add (new ShopMultiScrollData ());
			}
			list [idx].AddData (i_DataList [i]);
		}

		listController.SetDataList (list, true);
	}
	
	public override void CloseList ()
	{
		isOpen = false;
		if (gameObject.activeSelf) {
			StartCoroutine (CloseCroutine());
		}
	}
	
	IEnumerator CloseCroutine ()
	{
		PlayAnimator.Play(GameDef.ExitSubSceneAnimationName);
		yield return new WaitForSeconds(closeTime);

		// If OpenList ran during the wait, isOpen is true again and the panel stays active.
		if (!isOpen) {
			gameObject.SetActive (false);
		}
	}

	public void OnClickBuyButton(AUIShopDataNodeBase node)
	{
		CUIShopScrollData data = node.CacheData;
		// The callback ignores the buy flag, so every visible node is redrawn after the buy flow
		// ends, whether or not anything was bought.
		buyController.StartBuyAction(data,delegate(bool buy) 
		{
			this.listController.UpdateAllListNode();   
		}, true);		
	}
}
