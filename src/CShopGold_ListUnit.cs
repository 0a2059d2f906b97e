/*
 * Represents one gold pack in a shop list. Set fills the unit from a Hashtable whose keys are all
 * optional. RequetBuy either shows a limit message or passes the pack's product id to the root.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

//List要素スクリプト
public class CShopGold_ListUnit : MonoBehaviour
{
	[SerializeField] private Text m_GoldNum;
	[SerializeField] private Text m_MoneyNum;

	protected CShopGold_Root m_Root;
	protected EIAPID m_ApiID;
	int m_goldCount;
	
	public void Set( System.Collections.Hashtable data )
	{
		m_Root = !data.ContainsKey("root") ? null : data["root"] as CShopGold_Root;
		// A missing "apiid" key leaves the id as EIAPID.UNKNOWN.
		m_ApiID = !data.ContainsKey("apiid") ? EIAPID.UNKNOWN : (EIAPID)data["apiid"];

		// m_goldCount is set only when the gold Text is assigned as well, so without m_GoldNum the
		// limit check below adds 0.
		if( m_GoldNum != null && data.ContainsKey("gold") )
		{
			m_goldCount = (int)data["gold"];
			m_GoldNum.text = data["gold"].ToString() + "Gold";
		}
		if( m_MoneyNum != null && data.ContainsKey("money") )
			m_MoneyNum.text = data["money"].ToString() + "円";
	}
	
	public void RequetBuy()
	{
		// Without a "root" entry the tap is ignored.
		if( m_Root == null )
			return;

		// The sum is computed as a long, so the addition cannot overflow int. Example: holding
		// 99,990,000 and buying 10,000 gives 100,000,000, which is above the 99,999,999 cap, so
		// the message opens instead of a purchase.
		if (m_goldCount + (long)CMonoSingleton<CSaveDataManager>.Instance.UserData.RMoney > 99999999)
		{
			m_Root.OpenCommonWindowOk("所持Goldの制限を超えるので購入できません。", null);
		}
		else
		{
			m_Root.RequestBuy(m_ApiID);
		}
	}
}
