/*
 * Holds the item box category set in the inspector for one category button and exposes it
 * read-only.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemBoxCategoryListNode : MonoBehaviour {

    [SerializeField]
    private ItemBoxTopWindow.ItemBoxCategory nodeCategory;

    public ItemBoxTopWindow.ItemBoxCategory NodeCategory {
        get {
            return nodeCategory;
        }
    }

}
