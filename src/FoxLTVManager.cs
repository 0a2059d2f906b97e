/*
 * Sends lifetime-value events to FoxPlugin: SendLtvEvent maps an LTVPoint to an id through
 * GetLtvId, skips points with no id, and for purchases also adds currency and price parameters and
 * a purchase event.
 */
using UnityEngine;
public class FoxLTVManager : MonoBehaviour {
	public enum LTVPoint
	{
		Registor,	// 新規登録
		TutorialComp,	// チュートリアル完了
		UserLevel10,	// ユーザーレベル10
		UserLevel5,		// ユーザーレベル5
		StageClear3,	// クエスト3
		StageClear12,	// クエスト12
		Purches,		// 課金
	}
	//fox ltv action
	public static void SendLtvEvent(LTVPoint point, int value = 0){
		Debug.Log ("Send Ltv == " + point.ToString ());
		int LtvId = GetLtvId (point);
		// An id of zero, as from the default case, stops here without calling the plugin.
		if (LtvId <= 0)
			return;
		if (point != LTVPoint.Purches)
		{					
			FoxPlugin.sendLtv (LtvId);		
		}
		else
		{
			// These parameters are added before sendLtv is called; value 500 gives _price "500".
			FoxPlugin.addParameter("_currency", "JPY");
			FoxPlugin.addParameter("_price", value.ToString());					
			FoxPlugin.sendLtv(LtvId);	
			FoxPlugin.sendEventPurchase(
				type: "purchase",
				itemCategory: null,
				itemName: null,
				itemId: null,
				desc: null,
				transactionId: string.Empty,
				value: value,
				quantity:1,
				currency:"JPY");
		}
	}

	// 振り分け
	private static int GetLtvId(LTVPoint point){
		switch (point) {
		case LTVPoint.Registor:
			return 9402;
		case LTVPoint.TutorialComp:
			return 9403;
		case LTVPoint.UserLevel5:
			return 9409;
		case LTVPoint.UserLevel10:
			return 9410;
		case LTVPoint.StageClear3:
			return 9411;
		case LTVPoint.StageClear12:
			return 9412;
		case LTVPoint.Purches:
			return 9413;
		default:
			return 0;
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
