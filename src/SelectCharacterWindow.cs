/*
 * At start, collects every simple item under the category tab scroll and calls SetCenter on each
 * in child order, so the last one found ends centred.
 */
using UnityEngine;

public class SelectCharacterWindow : MonoBehaviour {
    [SerializeField]
    private CInfiniteScrollEx m_CategoryTabScrollEx = null;
    CInfiniteScrollExSimpleItem[] m_ScrollCategoryItems = null;
    // Use this for initialization
    void Start () {
        m_ScrollCategoryItems = m_CategoryTabScrollEx.GetComponentsInChildren<CInfiniteScrollExSimpleItem>();
        for (int i = 0; i < m_ScrollCategoryItems.Length; ++i)
        {
            m_CategoryTabScrollEx.SetCenter(m_ScrollCategoryItems[i]);
        }
    }

    // Update is called once per frame
    void Update () {
	
	}

}
