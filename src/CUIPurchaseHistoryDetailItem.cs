/*
 * Fills one history row's date, kind, item and price texts from a server medal, gold or free-gold
 * record. Every SetupContent and SetupContentGetHistory overload sends the record through
 * SetUpComon for the date, name and price. Most overloads then add a kind label from KindText
 * using the record's item id, while a null record blanks the row instead. The HistoryItem enum
 * supplies the item ids that KindText turns into labels.
 */
using UnityEngine;
using UnityEngine.UI;


public class CUIPurchaseHistoryDetailItem : CMonoBehaviour
{
    /// <summary>
    /// 各種テキスト
    /// </summary>
    [SerializeField]
    Text m_DateText = null;
    [SerializeField]
    Text m_KindText = null;
    [SerializeField]
    Text m_ItemText = null;
    [SerializeField]
    Text m_PriceText = null;



    /// <summary>
    /// Shared by every overload: writes the date, item name and price, skipping any text field that
    /// is not assigned; i_UnitStr is appended after the price and defaults to nothing.
    /// </summary>
    void SetUpComon(long i_RecordDate, string i_Name, int i_Price, string i_UnitStr = "")
    {
        // 履歴データを入れる
        System.DateTime dt = new System.DateTime(i_RecordDate, System.DateTimeKind.Utc);

        string strDate = string.Empty;

        // 0 ticks equals MinValue, which is how null records end up showing dashes instead of a
        // date.
        if (dt == System.DateTime.MinValue || dt == System.DateTime.MaxValue)
        {
            strDate = "------";
        }
        else
        {
            System.DateTime toLocal = dt.ToLocalTime();
            // The date is shown in local time in year.month.day form, with month and day padded to
            // two digits.
            strDate = string.Format("{0}.{1}.{2}", toLocal.ToString("yyyy"), toLocal.ToString("MM"), toLocal.ToString("dd"));
        }
        
        if(m_DateText != null)
            m_DateText.text = strDate;   // 年月日

         if (m_ItemText != null)
            m_ItemText.text = i_Name;    // 内容

        // Prices are shown without a sign, so a price of -300 and one of 300 both print as 300.
        if (i_Price < 0)
        {
            i_Price = -i_Price;
        }
        if (m_PriceText != null)
            m_PriceText.text = i_Price.ToString() + i_UnitStr; // 値段
    }



    /// <summary>
    /// Turns a record's item id into its label; ids outside the listed cases, including any beyond
    /// RADIO_CHAT, give an empty string.
    /// </summary>
    public string KindText(int inHistoryItem)
    {
        switch (inHistoryItem)
        {
            case (int)HistoryItem.OPEN_TREASURE_BOX        : return "トレジャー";
            case (int)HistoryItem.GACHA                    : return "ガチャ";
            case (int)HistoryItem.BUY_GOLD                 : return "Gold購入";
            case (int)HistoryItem.SHOP                     : return "ショップ";
            case (int)HistoryItem.RECEIVE_BOX              : return "受け取りボックス";
            case (int)HistoryItem.DEBUG                    : return "デバッグ";
            case (int)HistoryItem.BATTLE_RESULT            : return "任務";
            case (int)HistoryItem.REWARD                   : return "リワード";
            case (int)HistoryItem.CHARACTER_REINFORCE      : return "キャラ強化";
            case (int)HistoryItem.CREATE_CLAN              : return "クラン作成";
            case (int)HistoryItem.WEAPON_REINFORCE         : return "武器強化";
            case (int)HistoryItem.CHARACTER_SPEED_REINFORCE: return "キャラ時短強化";
            case (int)HistoryItem.CHARACTER_SPEED_REINFORCE_IMMEDIATE: return "キャラ即時強化";
            case (int)HistoryItem.RESPAWN                  : return "リスポ－ン";
            case (int)HistoryItem.NAME_CHANGE              : return "名前変更";
            case (int)HistoryItem.WEAPON_SPEED_REPAIR      : return "時短修理";
            case (int)HistoryItem.WEAPON_SPEED_REPAIR_IMMEDIATE : return "即時修理";
            case (int)HistoryItem.NEW_PLAYER               : return "チュートリアル完了";
            case (int)HistoryItem.ADMIN                    : return "管理画面";
            case (int)HistoryItem.WEAPON_REPAIR            : return "武器修理";
            case (int)HistoryItem.STAMINA_RECOVERY         : return "エナジー回復";

            case (int)HistoryItem.RADIO_CHAT               : return "ラジオチャット";
            default                                        : return string.Empty;
        }
    }

    /// <summary>
    /// 履歴データの詳細
    /// </summary>
    public void SetupContent(Pb.PBPlayerBalanceHistoryListResp.Medal i_Param)
    {
        // A null record blanks every text and prints dashes for the date.
        if (i_Param == null)
        {
            SetUpComon(0, string.Empty, 0, string.Empty);
            if (m_KindText != null)
                m_KindText.text = string.Empty;
            if (m_ItemText != null)
                m_ItemText.text = string.Empty;
            return;
        }

        SetUpComon(i_Param.RecordDate, i_Param.Description, i_Param.Price, string.Empty);

        if (m_KindText != null) 
            m_KindText.text = KindText(i_Param.MedalItem);

        // Id 4 is HistoryItem.RECEIVE_BOX; for it, the item text is set to Description again after
        // SetUpComon.
        if (i_Param.MedalItem == 4)
        {
            if (m_ItemText != null)
                m_ItemText.text = i_Param.Description;    // 内容 
        }
    }

    /// <summary>
    /// Same steps as the medal SetupContent; the scroll view calls this one for the GETMEDAL tab.
    /// </summary>
    public void SetupContentGetHistory(Pb.PBPlayerBalanceHistoryListResp.Medal i_Param)
    {

        if (i_Param == null)
        {
            SetUpComon(0, string.Empty, 0, string.Empty);
            m_KindText.text = string.Empty;
            m_ItemText.text = string.Empty;
            return;
        }

        SetUpComon(i_Param.RecordDate, i_Param.Description, i_Param.Price, string.Empty);

        m_KindText.text = KindText(i_Param.MedalItem);

        if (i_Param.MedalItem == 4)
        {
            m_ItemText.text = i_Param.Description;    // 内容 
        }
    }




    /// <summary>
    /// 履歴データの詳細
    /// </summary>
    public void SetupContent(Pb.PBPlayerBalanceHistoryListResp.Gold i_Param)
    {

        // Gold records take the kind label from GoldItem; otherwise the row is filled the same way
        // as for medals.
        if (i_Param == null)
        {
            SetUpComon(0, string.Empty, 0, string.Empty);
            m_KindText.text = string.Empty;
            m_ItemText.text = string.Empty;
            return;
        }

        SetUpComon(i_Param.RecordDate, i_Param.Description, i_Param.Price,"");
        m_KindText.text = KindText(i_Param.GoldItem);

        if (i_Param.GoldItem == 4)
        {
            m_ItemText.text = i_Param.Description;    // 内容 
        }
    }



    /// <summary>
    /// 履歴データの詳細
    /// </summary>
    public void SetupContentGetHistory(Pb.PBPlayerBalanceHistoryListResp.Gold i_Param)
    {

        // Same steps as the gold SetupContent; the scroll view calls this one for the GETGOLD tab.
        if (i_Param == null)
        {
            SetUpComon(0, string.Empty, 0, string.Empty);
            m_KindText.text = string.Empty;
            m_ItemText.text = string.Empty;
            return;
        }

        SetUpComon(i_Param.RecordDate, i_Param.Description, i_Param.Price, "");
        m_KindText.text = KindText(i_Param.GoldItem);

        if (i_Param.GoldItem == 4)
        {
            m_ItemText.text = i_Param.Description;    // 内容 
        }
    }



    /// <summary>
    /// 履歴データの詳細
    /// </summary>
    public void SetupContentGetHistory(Pb.PBPlayerBalanceHistoryListResp.FreeGold i_Param)
    {
        // Free-gold rows write no kind label, so m_KindText keeps its previous content; the item
        // text is set empty.
        if (i_Param == null)
        {
            SetUpComon(0, string.Empty, 0, string.Empty);
            return;
        }
        // The date shown is LimitDate rather than a record date, and no unit is appended to the
        // price.
        SetUpComon(i_Param.LimitDate, string.Empty, i_Param.Price);
    }




    /// <summary>
    /// Item ids sent by the server in GoldItem and MedalItem; the numbers must match KindText's
    /// cases and the literal 4 checked by the setup methods.
    /// </summary>
    enum HistoryItem
    {
        OPEN_TREASURE_BOX    = 0,  //トレジャー購入
        GACHA                = 1,  //ガチャ購入
        BUY_GOLD             = 2,  //Gold直接購入
        SHOP                 = 3,  //ショップ購入
        RECEIVE_BOX          = 4,  //受け取りボックス
        DEBUG                = 5,  //デバッグ
        BATTLE_RESULT        = 6,  //任務
        REWARD               = 7,  //リワード
        CHARACTER_REINFORCE  = 8,  //キャラ強化
        CREATE_CLAN          = 9,  //クラン作成
        WEAPON_REINFORCE     = 10, //武器強化
        CHARACTER_SPEED_REINFORCE = 11, //キャラ時短強化
        CHARACTER_SPEED_REINFORCE_IMMEDIATE = 12, //キャラ即時強化
        RESPAWN              = 13, //リスポ－ン
        NAME_CHANGE          = 14, //名前変更
        WEAPON_SPEED_REPAIR  = 15, //時短修理
        WEAPON_SPEED_REPAIR_IMMEDIATE = 16, //即時修理
        NEW_PLAYER           = 17, // チュートリアル完了
        ADMIN                = 18, // 管理画面
        WEAPON_REPAIR        = 19, // 武器修理
        STAMINA_RECOVERY     = 20, // スタミナ回復

        RADIO_CHAT = 21, //ラジオチャット
    }
}
