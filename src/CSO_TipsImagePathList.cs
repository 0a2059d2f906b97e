/*
 * Keeps a serialized list of tips entries, each with an id, image path and title, and reads them
 * by list position.
 */
using UnityEngine;
using System;

[CreateAssetMenu(menuName = "ScriptableObject/CSO_TipsImagePathList", fileName = "TipsImagepathList")]
public class CSO_TipsImagePathList : ScriptableObject
{	
	public bool isDefault;

	//Tipsイメージのパス
	[SerializeField]
	private System.Collections.Generic.List<TipsImage> ImageList = new System.Collections.Generic.List<TipsImage>();
	
	/// <summary>
	/// gettorとしての役割
	/// </summary>
	/// <returns>TipsImagePath</returns>
	public string GetTipsImagePath(int id){
		// id is a list index, not tipsId; a value outside 0 to GetListMax()-1 throws
		// ArgumentOutOfRangeException.
		return ImageList[id].tipsImagePath;
	}

	/// <summary>
	/// Listの要素数を返します
	/// </summary>
	public int GetListMax(){
		return ImageList.Count;
	}

	public string GetTipsTitle(int id)
	{
		return ImageList[id].titleText;
	}
	/// <summary>
	/// ListのData型
	/// </summary>
	[Serializable]
	private class TipsImage{
		public int tipsId;
		public string tipsImagePath;
		public string titleText;
	};
}
