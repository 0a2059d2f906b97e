/*
 * A scroll-list row for one tips entry. Clicking it passes the row's cached data to the manager,
 * and ChangeData refreshes the button's enabled state and label from that data.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipsListNodeData : AUIScrollNodeBase<SelectTipsListData>
{

    public TipsListNodeData() {}


// ■ SerializeFieldメンバ変数
// UI
	[SerializeField]
	private TipsViewManager manager;
	[SerializeField]
	private Button selectButton;
	[SerializeField]
	private Text tipsText;

    void Start()
    {
		selectButton.onClick.AddListener(() =>
		{
			manager.ClickTipsNode(CacheData);
		});
    }

// ■ 関数
	public override void ChangeData (int dataId, SelectTipsListData data)
	{
		base.ChangeData(dataId, data);
		UpdateData();
	}
	public override void UpdateData ()
	{
		// Rows without data keep their previous state and skip the base refresh.
		if (CacheData == null) {
			return;
		}
		if (selectButton != null) 
		{
			selectButton.enabled = CacheData.buttonActivate;
		}
		if (selectButton != null) {
			tipsText.text = CacheData.name;
		}

		base.UpdateData ();
	}

}
