/*
 * Opens the purchase history detail view on start: finds the CUIPurchaseHistoryDetail on the same
 * GameObject once, caches it, shows it and asks it to load its data.
 */
using UnityEngine;
using UnityEngine.UI;
using Pb;

public class CUIPurchaseHistory : CMonoBehaviour
{
    private CUIPurchaseHistoryDetail m_Detail;

    private CUIPurchaseHistoryDetail DetailPage
    {
        get
        {
            if (m_Detail == null)
            {
                m_Detail = this.gameObject.GetComponent<CUIPurchaseHistoryDetail>();
            }
            return m_Detail;
        }
    }

    void Start()
    { 
        this.DetailPage.SetVisible(true);
        this.DetailPage.GetDataToSet();
    }
    void Update()
    {
    }
}
