/*
 * Shows one receive-box entry with the time left to claim it and a button to claim it.
 * SetupContent lets the base class fill the shared fields, then formats the remaining time against
 * the server time. Start wires the receive button to check currency limits before asking the
 * receiving box UI to claim the entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUIListItem_ReceivingData : CUIListItem_ReceivingLogData
{
    //============================================================
    //インスペクタ設定項目
    //============================================================
    [SerializeField] private Text              m_ExpireDateRemainText;
    [SerializeField] private CUIReceivingBox   m_UI;
    [SerializeField] private Button            RecieveButton;


    //============================================================
    //メソッド
    //============================================================
    /** 受取期限表示 */
    private void SetExpireDateRemain(System.DateTime i_ExpreDate, System.DateTime i_Now)
    {
        if (m_ExpireDateRemainText == null)
        {
            return;
        }

        string result = string.Empty;

        // A MinValue now is the marker SetupContent passes when there is no data, and it takes
        // priority over every other case.
        if (i_Now == System.DateTime.MinValue)
        {
            result = "------";
        }
        else if (i_ExpreDate == System.DateTime.MinValue)
        {
            // A MinValue expiry means the entry has no deadline.
            result = "無期限";
        }
        else
        {
            // Past deadlines show as expired before any difference is taken, so diff is never
            // negative below.
            if (i_ExpreDate < i_Now)
            {
                result = "期限切れ";
            }
            else
            {
                System.TimeSpan diff = i_ExpreDate - i_Now;
                // Only the largest nonzero unit is shown, rounded down. 400 days gives 1 year,
                // exactly 365 days gives 365 days, 0 days 5 hours gives 5 hours, and anything
                // under a minute gives the within-one-minute text.
                if( 365 < diff.Days )
                {
                    int years = (diff.Days/365);
                    result = "あと" + years.ToString() + "年";
				} else
                if( 0 < diff.Days )
                {
                    result = "あと" + diff.Days.ToString() + "日";
                }
                else
                if( 0 < diff.Hours )
                {
                    result = "あと" + diff.Hours.ToString() + "時間";
                }
                else
                if( 0 < diff.Minutes )
                {
                    result = "あと" + diff.Minutes.ToString() + "分";
                }else{
                    result = "あと1分以内";
                }
            }
        }

        m_ExpireDateRemainText.text = result;
    }


    //============================================================
    // ScrollListItem<受取箱>
    //============================================================
    /** データ設定 */
    public override void SetupContent( IUserReceiveBoxData i_Data, bool i_SelectedFlag = false)
    {
        // The selected flag is always passed to the base as false, whatever the caller gave.
        base.SetupContent( i_Data, false );

        //Data設定
        if( m_UserReceiveBoxData != null )
        {
            SetExpireDateRemain(m_UserReceiveBoxData.ExpireDate, CWebRequestManager.Instance.NowTime);
        }
        else
        {
            SetExpireDateRemain(System.DateTime.MinValue, System.DateTime.MinValue);
        }

        //アイコン画像、名称などの設定は基底クラスによる
    }


    //============================================================
    //MonoBehaviourメソッド
    //============================================================

    protected override void Start()
    {
        base.Start();

        // Gold gifts are checked against RMoney and medals against GMoney. The claim is refused
        // with a warning when the balance plus the entry's count would exceed the matching
        // maximum. For example, a balance 10 below the maximum refuses a count of 11 but accepts a
        // count of 10.
        RecieveButton.onClick.AddListener( () => {
            //獲得処理
            if( this.GetResouceType() == EReceiveBoxItemType.GIFT_GOLD && CSaveDataManager.Instance.UserData.RMoney + this.GetItemCount() > GameDef.MaxRMoney )
            {
                //プレミアムギフト99,999,999G以上の場合は警告ウィンドウ (受け取れない)
                m_UI.CreateMoneyOverWarningWindow(EReceiveBoxItemType.GIFT_GOLD);
            } else
            if( this.GetResouceType() == EReceiveBoxItemType.MEDAL && CSaveDataManager.Instance.UserData.GMoney + this.GetItemCount() > GameDef.MaxGMoney )
            {
                //ギャルゲー99,999,999M以上の場合は警告ウィンドウ (受け取れない)
                m_UI.CreateMoneyOverWarningWindow(EReceiveBoxItemType.MEDAL);
            }else
            {
                m_UI.OnClick_GetClolumItem( m_UserReceiveBoxData );//普通に受け取り
            }
        } );
    }
}
