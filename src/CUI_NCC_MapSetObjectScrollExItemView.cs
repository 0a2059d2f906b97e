/*
 * Feeds a reusable scroll list of placed map objects, using 16 recycled rows, a row count taken
 * from the CUI_MapDataSmall given to Set, and one label per row.
 */
using UnityEngine;

/// <summary>
/// マイマップ設置オブジェクト一覧リストの制御本体
/// </summary>
public class CUI_NCC_MapSetObjectScrollExItemView : MonoBehaviour, IScrollExItemView {

	private CUI_MapDataSmall m_UI;

	// Use this for initialization
	void Start () 
	{
	}

	/// <summary>
	/// 再利用アイテム総数
	/// </summary>
	public int GetReuseItemLen()
	{
		return 16;
	}

	/// <summary>
	/// 再利用アイテムを含めた最大の数
	/// </summary>
	public int GetMaxItemLen()
	{
		return this.m_UI.GetNowScrollDataCount();
	}

	public void Set(CUI_MapDataSmall i_UI)
	{
		this.m_UI = i_UI;
	}

	CResourceManager ResMan { get { return CMonoSingleton<CResourceManager>.Instance; } }

	public void OnUpdateItem(int index, RectTransform item)
	{
		if (index < GetMaxItemLen())
		{
			CUserMapInfo.SBasemapPlaceData temp = this.m_UI.GetScrollItemData( index );
			IFieldObjectDef objectDef = ResMan.DB.GetFieldObjectDef(temp.id);
			var setMapObjectItem = item.GetComponent<CUI_NCC_MapSetObjectItem>();
            // The label is the name, ' x ' and the count padded to two digits, so 5 becomes '05'
            // and 123 stays '123'.
            setMapObjectItem.Set(string.Format("{0} x {1}", objectDef.Name, (temp.count).ToString("D2")));
        }
	}
}
