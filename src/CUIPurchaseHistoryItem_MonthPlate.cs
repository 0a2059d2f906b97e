/*
 * Shows a month heading for the history list and keeps the DateTime it was set up with, so callers
 * can read it back.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class CUIPurchaseHistoryItem_MonthPlate : CMonoBehaviour
{
    [SerializeField]
    Text m_DateText = null;

    /// <summary>
    /// 履歴が切り替わる日付
    /// </summary>
    DateTime m_DateTime = new DateTime();


    /// <summary>
    /// 日付を取得する関数
    /// </summary>
    public DateTime DateTime
    {
        get { return m_DateTime; }
    }


    /// <summary>
    /// 月のデータをセットする処理
    /// </summary>
    public void SetupContent(DateTime i_Date)
    {
        m_DateTime = i_Date;
        string strDate = string.Empty;

        // MinValue and MaxValue print dashes; any other date is converted to local time and shown
        // as the year, 年, the two-digit month and 月.
        if (m_DateTime == DateTime.MinValue || m_DateTime == DateTime.MaxValue)
        {
            strDate = "------";
        }
        else
        {
            DateTime toLocal = m_DateTime.ToLocalTime();
            strDate = string.Format("{0}年{1}月", toLocal.ToString("yyyy"), toLocal.ToString("MM"));
        }

        m_DateText.text = strDate;
    }
}
