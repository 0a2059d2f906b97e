/*
 * Generic shop panel: SetData shows the name and starts an asynchronous icon load, while the
 * id-based overload does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUIShopProductNodeOther : MonoBehaviour, IUIShopProductNodeBase
{
	[SerializeField]
	private Text ItemName;

	[SerializeField]
	private Image ItemImage;

	public void SetData(CUIShopScrollData data)
	{
		this.ItemName.text = data.Name;
		CResourceManager.Instance.SetSpriteAsync(data.IconResPath, ItemImage);
	}

    public void SetData(int itemType, int itemId) { }
}
