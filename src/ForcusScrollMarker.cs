using UnityEngine;

/// <summary>
/// One page marker whose highlight child is shown while that page is selected.
/// </summary>
public class ForcusScrollMarker : MonoBehaviour {
	[SerializeField]
	private GameObject Select;

	/// <summary>
	/// 選択中の表示切り替え
	/// </summary>
	/// <param name="select">If set to <c>true</c> select.</param>
	public void IsSelect(bool select)
	{
		Select.SetActive (select);
	}
}
