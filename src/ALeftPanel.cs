using UnityEngine;

/// <summary>
/// ショップ画面左側のリストパネルの基底: the top window opens one list and closes the others
/// </summary>
public abstract class ALeftPanel : MonoBehaviour
{
	public abstract void OpenList();

	public abstract void CloseList();
}
