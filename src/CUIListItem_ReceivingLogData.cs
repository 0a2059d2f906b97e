/*
 * Fills one receive-box row from a user receive-box record. The first item of the record sets the
 * title, and its type and count are kept for the GetResouceType and GetItemCount accessors. The
 * record's message and receive date fill the other texts. SetupContent drives the private setters
 * and then SetItemIcon, which loads a sprite through the resource manager singleton. Each setter
 * returns without effect when its serialized UI reference is unassigned, so a prefab may leave out
 * any text or the icon. A null record clears the texts and shows the date placeholder.
 */
using System;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

/// <summary>
/// 受信箱ログデータ表示用 UIリストアイテム基底クラス.
/// </summary>
public class CUIListItem_ReceivingLogData : CMonoBehaviour
{
    /*===== Variables: Serialized In Unity =====*/

    [SerializeField] private Text m_TitleText = null;    /* タイトルテキスト  */
    /// <summary>
    /// Serialized UI references; each setter below checks its own reference and skips the update
    /// when it is unassigned.
    /// </summary>
    [SerializeField] private Text m_MessageText = null;  /* メッセージテキスト  */
    [SerializeField] private Text m_ReceiveDateText = null;  /* 受信日時テキスト  */
    [SerializeField] private Image m_ItemIcon = null;  /* 受信内容アイテムアイコン  */


    /*===== Variables: Initialize Before Runtime =====*/

    /** ユーザー受信箱情報データ.  */
    protected IUserReceiveBoxData m_UserReceiveBoxData = null;

    /// <summary>
    /// Type and count of the first item from the last recorded SetTitle call; before any call they
    /// hold the enum's zero value and 0.
    /// </summary>
    private EReceiveBoxItemType m_ResoruceType;
    private int m_Count;

    /*===== Properties =====*/

    /** ユーザー受信箱情報データ.  */
    public IUserReceiveBoxData UserReceiveBoxData
    {
        get { return m_UserReceiveBoxData; }
    }
    /** 通貨の種別 */
    public EReceiveBoxItemType GetResouceType() { return m_ResoruceType; }

    /** 通貨の数 */
    public int GetItemCount() { return m_Count; }

    /*===== Functions: Set Value to UI =====*/

    /// <summary>
    /// タイトルテキストをセットする.
    /// </summary>
    /// <param name="i_Title">タイトル.</param>
    /// <param name="i_ItemType">通貨の種類</param>
    /// <param name="i_ItemNum">通貨の数</param>
    private void SetTitle(EReceiveBoxItemType i_ItemType, string i_Title, int i_ItemNum)
    {

        // Returning here also skips recording the type and count below, so the accessors keep
        // whatever an earlier call stored.
        if (m_TitleText == null)
        {
            return;
        }

        // Every item's type and count are recorded, so a reused row keeps no earlier item's for the
        // cap check. MEDAL and GIFT_GOLD titles never show a count.
        m_ResoruceType = i_ItemType;
        m_Count = i_ItemNum;
        switch(i_ItemType)
        {
            case EReceiveBoxItemType.MEDAL:
            case EReceiveBoxItemType.GIFT_GOLD:
                m_TitleText.text = i_Title;
                break;
            default:
                // Example: title "Potion" with count 3 gives "Potion × 3"; a count of 0 or below,
                // including the Unknown fallback passed by SetupContent, shows the bare title.
                if (0 < i_ItemNum)
                {
                    m_TitleText.text = string.Format("{0} × {1}", i_Title, i_ItemNum.ToString());
                }
                else
                {
                    m_TitleText.text = i_Title;
                }
                break;
        }
    }

    /// <summary>
    /// メッセージテキストをセットする.
    /// </summary>
    /// <param name="i_Message">メッセージ.</param>
    private void SetMessage(string i_Message)
    {

        if (m_MessageText == null)
        {
            return;
        }

        m_MessageText.text = i_Message;
    }

    /// <summary>
    /// 受信日時テキストをセットする.
    /// </summary>
    /// <param name="i_Date">受取日時.</param>
    private void SetReceiveDate(DateTime i_Date)
    {
        if (m_ReceiveDateText == null)
        {
            return;
        }

			string dataString = string.Empty;
			// DateTime.MinValue and MaxValue both mean no date; SetupContent passes MinValue for a
			// null record so the row shows the dashes.
			if (i_Date == DateTime.MinValue || i_Date == DateTime.MaxValue) {
				dataString = "------";
			} else {
				// ToLocalTime converts from UTC for a Utc or Unspecified kind and leaves a Local
				// value as is; hour and minute are zero-padded to two digits but year, month and
				// day are not, so 9:05 shows as 09時05分.
				DateTime date = i_Date.ToLocalTime();
				dataString = date.Year.ToString() + "年" + date.Month.ToString() + "月" + date.Day.ToString() + "日 " + date.Hour.ToString("D2") + "時" + date.Minute.ToString("D2") + "分";
			}
			
        m_ReceiveDateText.text = dataString;
    }

    public void SetItemIcon(string i_IconResPath, float i_Rot_z = 0f)
    {
        if (m_ItemIcon == null ||
            i_IconResPath == null)
        {
            return;
        }

        // A null path never reaches this load; when the load gives no sprite the icon is hidden
        // rather than left showing the previous sprite.
        Sprite sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(i_IconResPath);
        if (sprite != null)
        {
            m_ItemIcon.gameObject.SetActive(true);
            m_ItemIcon.sprite = sprite;
            // Rotation is set on every successful load, so a row reused after a weapon returns to
            // 0 degrees unless a new angle is passed.
            m_ItemIcon.transform.localRotation = Quaternion.Euler(0f, 0f, i_Rot_z);
        }
        else
        {
            m_ItemIcon.gameObject.SetActive(false);
        }
    }

    /*===== Functions =====*/

    /// <summary>
    /// コンテンツをセットアップする.
    /// </summary>
    /// <param name="i_Data">ユーザー受信箱情報データ.</param>
    /// <param name="i_SelectedFlag">選択フラグ.</param>
    public virtual void SetupContent(IUserReceiveBoxData i_Data, bool i_SelectedFlag = false)
    {

        m_UserReceiveBoxData = i_Data;
        if (m_UserReceiveBoxData != null)
        {
            // Only the first item of the record drives the title and icon; any further items are
            // not shown by this row.
            IReceiveBoxItem receiveBoxItem = m_UserReceiveBoxData.GetItem(0);
            if( receiveBoxItem != null )
            {
                SetTitle(receiveBoxItem.ItemType, m_UserReceiveBoxData.Title, receiveBoxItem.Count);
            }
            else
            {
                // With no item, the Unknown type and count 0 fall into SetTitle's default branch
                // and show the title without a count.
                SetTitle(EReceiveBoxItemType.Unknown, m_UserReceiveBoxData.Title, 0);
            }

            SetMessage(m_UserReceiveBoxData.Message);
            SetReceiveDate(m_UserReceiveBoxData.ReceiveDate);
            if (receiveBoxItem != null)
            {
        	// The cast converts by numeric value, so each receive-box item type used here must
        	// share its number with the matching reward item type; weapon icons are turned 30
        	// degrees clockwise through the -30 z angle.
        	string spritePath = RewardUtility.GetSpritIconPath((ERewardItemType)receiveBoxItem.ItemType, receiveBoxItem.ItemId);
        	float rot = (receiveBoxItem.ItemType == EReceiveBoxItemType.WEAPON) ? -30f : 0;
            SetItemIcon(spritePath, rot);
            }
        }
        else
        {
            // The null-record branch resets the texts and the stored type and count; the icon is
            // not touched here.
            SetTitle(EReceiveBoxItemType.Unknown, string.Empty, 0);
            SetMessage(string.Empty);
            SetReceiveDate(DateTime.MinValue);
        }
    }

    // Use this for initialization
    protected virtual void Start ()
    {

	}	
}
