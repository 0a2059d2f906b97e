/*
 * Top-level shop window that switches between category panels. Start hides both category lists,
 * resets the gold list and loads shop data. On success, Init shows the top list and opens Gold; on
 * failure, a dialog returns to the home scene. OpenTopCategory opens the panel whose category
 * matches and closes the others. It also wraps the message window in OK and OK/Cancel helpers tied
 * to back history.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShopTopWindow : MonoBehaviour 
{
	public enum ShopCategory
	{
		Gold,
		Shop,
		Clan,
		Ticket,
		Weapon,
		Item,
		Map,
	}

	[SerializeField]
	private ShopCategoryList categoryList;

	[SerializeField]
	private ShopCategoryList subCategoryList;

	[SerializeField]
	private List<ListPanelSet> shopPanelList;

	[SerializeField]
	private CUICmnMessageWin m_CommonWindow;

	/// <summary>
	/// Always a real panel category, never Shop, because choosing Shop switches this value to
	/// Weapon.
	/// </summary>
	ShopCategory nowOpenCategory;
	ShopCategory prevOpenCategory;

	[Serializable]
	public class ListPanelSet
	{
		public ShopCategory category;
		public ALeftPanel ShopListPanel;
	}
	
	void Start() 
	{
        subCategoryList.gameObject.SetActive(false);
        categoryList.gameObject.SetActive(false);

        SingletonBase<ShopDataManager>.Instance.ResetGoldList();
        SingletonBase<ShopDataManager>.Instance.InitializeFromLocalDef(InitializeSuccess, InitializeFailed);
	}

	public void InitializeSuccess() {
		Init ();
	}

	public void InitializeFailed() {
		OpenCommonWindowOk("サーバエラー","通信状態の良いところでやり直してください", delegate {
			HomeSceneManager.instance.returnToHomeScene (0.3f);
		});
	}


	public void Init()
	{
        subCategoryList.SetActive(false);
		categoryList.SetActive(true);
		OpenTopCategory(ShopCategory.Gold);
	}

	public void CloseSubCategory()
	{
		Init ();
	}

	private static System.Action dis;

	public void OnClickShopTopCategory(ShopCategoryListNode node)
	{
		if (node.NodeCategory == nowOpenCategory) {
			return;
		}

		OpenTopCategory (node.NodeCategory);

	}
	
	public void OpenTopCategory (ShopCategory openCategory)
	{
		// Choosing Shop records the current category, jumps to Weapon on the sub-category list,
		// and adds a back action that restores the top list and prevOpenCategory.
		if (openCategory == ShopCategory.Shop) {
			prevOpenCategory = nowOpenCategory;
            nowOpenCategory = ShopCategory.Weapon;
			categoryList.SetActive(false);
            subCategoryList.SetActive(true);

			BackHistoryManager.Instance.AddAction (() => {
				categoryList.SetActive(true);
                subCategoryList.SetActive(false);
				OpenTopCategory(prevOpenCategory);
			});
		} else {
			nowOpenCategory = openCategory;
		}
		
		categoryList.PickUpNode (nowOpenCategory);
		subCategoryList.PickUpNode (nowOpenCategory);
		// A set with no panel is skipped. All other panels either open or close, so at most one
		// category's panels stay open.
		foreach(ListPanelSet setPanel in shopPanelList) {
			if ( setPanel.ShopListPanel == null ) {
				continue;
			}
			if ( setPanel.category == nowOpenCategory ) {
				setPanel.ShopListPanel.OpenList ();
			} else {
				setPanel.ShopListPanel.CloseList ();
			}
		}
	}

	public void OpenCommonWindowOk(string title, string message, System.Action okCallback)
	{
		OpenCommonWindowInternal(title, message, CUICmnMessageWin.EButtonSet.Ok, (buttonId) => {
			okCallback();
		});
	}
	
	public void OpenCommonWindowOkCancel(string title, string message, System.Action yesCallback, System.Action noCallback)
	{
		OpenCommonWindowInternal(title, message, CUICmnMessageWin.EButtonSet.OkCancel, (buttonId) => {
			
			// Button id 0 counts as OK; any other id counts as cancel.
			if (buttonId == 0) {
				yesCallback();
			} else {
				noCallback();
			}
		});
	}

	protected void OpenCommonWindowInternal(string title, string message, CUICmnMessageWin.EButtonSet buttonset, System.Action<System.Int32> callback)
	{
		m_CommonWindow.IsVisible = true;
		m_CommonWindow.TitleText = title;
		m_CommonWindow.SetMessageText(0, message);
		m_CommonWindow.SetMessageText(1, string.Empty);
		
		m_CommonWindow.ButtonSet = buttonset;
		
		// A button press removes the back-history entry added below, then runs the callback once
		// the close animation finishes.
		m_CommonWindow.OnButtonClickCallback = (buttonId) => {
			BackHistoryManager.Instance.PopAction();
			m_CommonWindow.Close(()=>{
				callback(buttonId);
				m_CommonWindow.IsVisible = false;
			});
		};
		m_CommonWindow.Open(null, -1f, null);
		
		// Going back counts as OK (id 0) for an OK-only window and as cancel (id 1) for any other
		// button set.
		BackHistoryManager.Instance.AddAction(() => {
			m_CommonWindow.Close(()=>{
				callback(buttonset == CUICmnMessageWin.EButtonSet.Ok ? 0 : 1);
				m_CommonWindow.IsVisible = false;
			});
		});
	}
}
