/*
 * Builds a row of markers by cloning BaseItem under Root and keeps one of them highlighted.
 * SetCount must run before Select, since it creates the list that Select walks.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;

public class ForcusScrollMarkerList : MonoBehaviour {
	[SerializeField]
	Transform Root;
	[SerializeField]
	GameObject BaseItem;


	List<ForcusScrollMarker> markerList;
	int nowSelectIndex;

	/// <summary>
	/// 個数を設定する
	/// </summary>
	/// <param name="cnt">Content.</param>
	public void SetCount(int cnt)
	{
		nowSelectIndex = 0;

		markerList = new List<ForcusScrollMarker> ();

		for(var i = 0 ; i < cnt ; i++)
		{
			var item = GameObject.Instantiate (BaseItem);
			item.name = i.ToString();
			item.transform.SetParent (Root);
			item.transform.localScale = new Vector3(1,1,1);
			item.transform.localPosition = Vector3.zero;
			item.gameObject.SetActive(true);
			var com =item.GetComponent<ForcusScrollMarker>();
			com.IsSelect(i  == nowSelectIndex);
			markerList.Add(com);
		}
	}

	/// <summary>
	/// 指定したindexを選択状態にする
	/// </summary>
	/// <param name="index">Index.</param>
	public void Select(int index)
	{
		// Choosing the index already selected returns early. An index outside the list leaves
		// every marker unhighlighted.
		if (nowSelectIndex == index)
			return;
		
		nowSelectIndex = index;
		for(var i = 0 ; i < markerList.Count ; i++)
		{
			markerList[i].IsSelect(i == nowSelectIndex);
		}
	}
}
