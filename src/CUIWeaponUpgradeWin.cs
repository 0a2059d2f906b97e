/*
 * Builds a window whose scrolling content is a set of rows cloned from a hidden template, and
 * gives it a fresh set each time it opens. OpenWithData destroys the rows made earlier and scrolls
 * the content back to the top before opening. SetParentItem creates one row and records it in
 * m_AddItemList so that the next OpenWithData can destroy it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CUIWeaponUpgradeWin : AUIMessageWin
{
	#region exposed members
	[SerializeField] private RectTransform m_List1Parent;

    [SerializeField] private RectTransform m_List2Parent;

    [SerializeField] private RectTransform m_ItemBase;

    [SerializeField] private RectTransform m_ContentRect;
	#endregion

	#region private members
	private List<RectTransform> m_AddItemList;
	#endregion

	#region Mono
	protected override void Awake()
	{
		base.Awake();
		m_AddItemList = new List<RectTransform>();
	}
	#endregion

	#region exposed methods
	public void OpenWithData(IWeaponReinforceData i_RainforceData, List<WeaponMaterialColumn> i_MaterialDataList)
	{
        // The template stays hidden so that only its clones appear. Instantiate copies this
        // inactive state, which is why SetParentItem activates each clone.
        m_ItemBase.gameObject.SetActive(false);

		m_AddItemList.ForEach(obj => {
			Destroy(obj.gameObject);
		});

        m_AddItemList = new List<RectTransform>();
		m_ContentRect.anchoredPosition = Vector3.zero;

		foreach (WeaponMaterialColumn weapCol in i_MaterialDataList)
		{
		}
		Open(null);
	}
	#endregion

	/// <summary>
	/// パラメタリストのテンプレートを設定
	/// </summary>
	private void SetParentItem(RectTransform Parent, CUIMaterialScrollData data)
	{
		var newObj = Instantiate(m_ItemBase);
		newObj.SetParent(Parent, false);
		newObj.name = data.MaterialId.ToString();

		var materialScroll = newObj.GetComponent< CUIMaterialScrollNode>();
        materialScroll.ChangeData(data.MaterialId, data);

		newObj.gameObject.SetActive(true);
		// Tracking the clone here is what lets OpenWithData remove it on the next open.
		m_AddItemList.Add(newObj);
	}
}
