/*
 * Builds the tips list from an image-path asset and shows the chosen tip's image. Start makes one
 * dataList entry per asset index and hands the list to the controller. ClickTipsNode keeps a
 * single selection: it disables the chosen row's button, re-enables the previous one and loads the
 * image into tipsVew. PickImage and UnPickImage move tipsPosition between two parents, and
 * PickImage also eases it into place.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TipsViewManager : MonoBehaviour {

	[SerializeField]
	TipsListContoroller contoroller;

	[SerializeField]
	Image tipsVew;
	[SerializeField]
	GameObject originePosition;
	[SerializeField]
	GameObject targetPosition;
	[SerializeField]
	GameObject tipsPosition;
	[SerializeField]
	Button tipsButton;

	List<SelectTipsListData> dataList;
	SelectTipsListData selectData;
	CSO_TipsImagePathList imageList;

    void Start()
    {
		imageList = new CSO_TipsImagePathList ();
		imageList = CResourceManager.Instance.Load<CSO_TipsImagePathList> ("ScriptableObjects/TipsImagePathList/TipsImagepathList");
		dataList = new List<SelectTipsListData> ();
		for (int i = 0; i < imageList.GetListMax (); i++) 
		{
			SelectTipsListData item = new SelectTipsListData ();
			item.SetIndex (i);
			item.SetText (imageList.GetTipsTitle (i));
			item.ButtonActivate (true);
			item.SetPath (imageList.GetTipsImagePath (i));
			dataList.Add (item);
		}
		// The image starts fully transparent so nothing shows before a tip is clicked;
		// ClickTipsNode makes it opaque.
		tipsVew.color = new Color (1f, 1f, 1f, 0f);
		contoroller.SetDataList (dataList, false);
    }
		
	public void ClickTipsNode(SelectTipsListData data)
	{
		if (selectData != null)
			selectData.ButtonActivate (true);
		selectData = data;
		selectData.ButtonActivate (false);
		string path = imageList.GetTipsImagePath (data.tipsIndex);
		CResourceManager.Instance.SetSpriteAsync (path,tipsVew,false);
		tipsVew.color = new Color (1f, 1f, 1f, 1f);
		// Refreshes every row so the button states changed above show on screen.
		contoroller.UpdateAllListNode ();
	}

	public void PickImage()
	{
		tipsButton.interactable = true;
		tipsPosition.transform.SetParent (targetPosition.transform);
		StartCoroutine (MovePosition ());
	}
	public void UnPickImage()
	{
		StopCoroutine (MovePosition ());
		tipsButton.interactable = false;
		tipsPosition.transform.SetParent (originePosition.transform);
		tipsPosition.transform.localPosition = new Vector3 (0f, 0f, 0f);
		tipsPosition.transform.localScale = new Vector3 (1f, 1f, 1f);

	}

	IEnumerator MovePosition()
	{
		// Each frame moves position and scale toward zero and one by the fraction
		// Time.deltaTime*20, about a third of the remaining gap at 60 fps. The loop ends once x is
		// 10 or less, and then both values are snapped exactly.
		while (tipsPosition.transform.localPosition.x > 10f) {
			tipsPosition.transform.localPosition = Vector3.Lerp (tipsPosition.transform.localPosition, 
				new Vector3 (0f, 0f, 0f), Time.deltaTime * 20);
			tipsPosition.transform.localScale = Vector3.Lerp (tipsPosition.transform.localScale, 
				new Vector3 (1f, 1f, 1f), Time.deltaTime * 20);
			yield return null;
		}
		tipsPosition.transform.localPosition = new Vector3 (0f, 0f, 0f);
		tipsPosition.transform.localScale = new Vector3 (1f, 1f, 1f);
		yield return null;
	}
}
