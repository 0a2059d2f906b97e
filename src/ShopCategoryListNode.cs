/*
 * Holds one category entry; ShopCategoryList compares NodeCategory with the chosen category and
 * calls SetPickUp to show or hide PickUpObject.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ショップのカテゴリリストに表示するノード
/// </summary>
public class ShopCategoryListNode : MonoBehaviour
{
    public ShopTopWindow.ShopCategory NodeCategory
    {
        get { return this.nodeCategory; }
    }


    [SerializeField]
    private ShopTopWindow.ShopCategory nodeCategory;

    [SerializeField] GameObject PickUpObject = null;

    public void SetPickUp(bool isPickUp)
    {
        PickUpObject.SetActive(isPickUp);
    }
}
