/*
 * Plain data holder for one tips list entry, with an index, display name, path and button-enabled
 * flag that each have their own setter.
 */
using UnityEngine;

public class SelectTipsListData 
{
	public int tipsIndex;
	public string name;
	public string path;
	public bool buttonActivate;

	public void SetIndex(int index)
	{
		tipsIndex = index;
	} 
	
	public void SetText(string inText)
	{
		name = inText;
	}
	
	public void SetPath(string inPath)
	{
		path = inPath;
	}

	public void ButtonActivate(bool inFlg)
	{
		buttonActivate = inFlg;
	}
}
