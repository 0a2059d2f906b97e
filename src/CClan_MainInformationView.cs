/*
 * Displays clan information read-only. SetData copies the motto and the requirement, location and
 * frequency display strings into m_Data, and RefreshData writes them into Text fields. Unlike the
 * edit form, it stores the display strings rather than ids. Any missing key shows as empty text.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Pb;

/// <summary>
/// クラン閲覧情報
/// </summary>
public class CClan_MainInformationView : CClan_BaseFrame
{
    #region SERIALIZE FIELD

    /// <summary>
    /// モット-
    /// </summary>
    [SerializeField]
    private Text m_MottoText;

    /// <summary>
    /// 入会条件
    /// </summary>
    [SerializeField]
    private Text m_JoinText;

    /// <summary>
    /// 活動地域
    /// </summary>
    [SerializeField]
    private Text m_LocationText;

    /// <summary>
    /// 活動頻度
    /// </summary>
    [SerializeField]
    private Text m_FrequencyText;
    #endregion
    #region PROTECTE FIELD

    /// <summary>
    /// データ
    /// </summary>
    protected Hashtable m_Data = new Hashtable();
    #endregion

    #region OVERRIDE
    /// <summary>
    /// 開く
    /// </summary>
    public override void Open()
    {
        // Reopening redraws from the cached m_Data without needing new data.
        base.Open();

        this.RefreshData();
    }

    /// <summary>
    /// データ設定
    /// </summary>
    /// <param name="data"></param>
    public override void SetData(Hashtable data)
    {
        // A fresh table means keys absent from the new data are cleared, not kept from earlier
        // calls.
        this.m_Data = new Hashtable();

        if (data.ContainsKey("motto") == true)
        {
            this.m_Data["motto"] = data["motto"];
        }

        if (data.ContainsKey("requirement") == true)
        {
            this.m_Data["requirement"] = data["requirement"];
        }

        if (data.ContainsKey("location") == true)
        {
            this.m_Data["location"] = data["location"];
        }

        if (data.ContainsKey("frequency") == true)
        {
            this.m_Data["frequency"] = data["frequency"];
        }
        this.RefreshData();

    }
    #endregion

    #region METHOD
    /// <summary>
    /// データ更新
    /// </summary>
    public void RefreshData()
    {
        //モットー
        if (this.m_MottoText != null)
        {
            if (this.m_Data.ContainsKey("motto") == true)
            {
                // The stored value is converted with ToString, so non-string values also display.
                this.m_MottoText.text = this.m_Data["motto"].ToString();
            }
            else
            {
                this.m_MottoText.text = string.Empty;
            }
        }

        //入会条件
        if (this.m_JoinText != null)
        {
            if (this.m_Data.ContainsKey("requirement") == true)
            {
                this.m_JoinText.text = this.m_Data["requirement"].ToString();
            }
            else
            {
                this.m_JoinText.text = string.Empty;
            }
        }

        //活動地域
        if (this.m_LocationText != null)
        {
            if (this.m_Data.ContainsKey("location") == true)
            {
                this.m_LocationText.text = this.m_Data["location"].ToString();
            }
            else
            {
                this.m_LocationText.text = string.Empty;
            }
        }

        //活動頻度
        if (this.m_FrequencyText != null)
        {
            if (this.m_Data.ContainsKey("frequency") == true)
            {
                this.m_FrequencyText.text = this.m_Data["frequency"].ToString();
            }
            else
            {
                this.m_FrequencyText.text = string.Empty;
            }
        }
    }
    #endregion
}
