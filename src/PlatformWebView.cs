/*
 * Shows a native web view over the screen area of this UI element. A URL is stored first, with a
 * player_id query appended from the saved user data. Enabling the component opens the stored URL
 * with margins taken from the element's screen rectangle. Disabling releases the view.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlatformWebView : UIBehaviour
{
	Donuts.WebView webview;
	string m_url;

	public string URL{set{SetURLWithKey(value,"?");}}
	
	public void SetURLWithKey( string url, string key )
	{
		string playerIdString = string.Empty;
		if (CSaveDataManager.Instance != null && string.IsNullOrEmpty(key) == false)
        {
            CUserData userData = CSaveDataManager.Instance.UserData;

            // If GetLongUserId yields 42 and the key is "?", the stored URL becomes
            // url?player_id=42. A missing user gives player_id=0. Without a save manager, or with
            // an empty key, only url plus key is stored.
            playerIdString =  "player_id=" + (userData == null ? 0 : (int)CNetworkManager.GetLongUserId(userData.UserId)).ToString();
        }

		m_url = url + key + playerIdString;
	}

	public void SetDefaultURL()
	{
		URL = CWebSocketManager.Instance.WebViewTopURL;
	}

	public void SetHelpURL()
	{
		URL = CWebSocketManager.Instance.WebViewHelpURL;
	}

	public void SetURL( string url )
	{
		URL = url;
	}

	protected override void Start ()
	{
		base.Start ();
	}

	protected void OpenURL( string i_URL )
	{
		
		Canvas canvas = GetComponentInParent<Canvas>();
		if( canvas == null )
		{
			return;
		}

		Vector3[] calcCorners = new Vector3[4];
		GetComponent<RectTransform>().GetWorldCorners(calcCorners);

		Vector3[] tlbr = new Vector3[2];
		RenderMode mode = canvas.renderMode;

		switch(mode)
		{
		case RenderMode.ScreenSpaceOverlay:
			// World corners come in the order bottom-left, top-left, top-right, bottom-right, so
			// indices 0 and 2 give the bottom-left and top-right screen points. All three render
			// modes convert the same way.
			tlbr[0] = RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, calcCorners[0]);
			tlbr[1] = RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, calcCorners[2]);
			break;
		case RenderMode.ScreenSpaceCamera:
			tlbr[0] = RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, calcCorners[0]);
			tlbr[1] = RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, calcCorners[2]);
			break;
		case RenderMode.WorldSpace:
			tlbr[0] = RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, calcCorners[0]);
			tlbr[1] = RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, calcCorners[2]);
			break;
		}
	
		// plugin settings
		webview = Donuts.WebView.Instance;
		webview.Initialize();
		webview.callback += onRecieved;

		float screenRateInv = 1.0f / CUIManager.ScreenRate;

		// ビューサイズの設定
		webview.SetMargins((int)(tlbr[0].x * screenRateInv) , (int)((Screen.height - (int)tlbr[1].y) * screenRateInv), (int)((Screen.width - (int)tlbr[1].x) * screenRateInv), (int)(tlbr[0].y * screenRateInv)  );
		webview.Open( m_url );
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();

		// The URL must already be set when the component is enabled. Setting it later has no
		// effect until ReloadURL or the next enable.
		OpenURL(m_url);
	}

	protected override void OnDisable ()
	{
		if (webview != null)
		{
			webview.callback -= onRecieved;
			webview.Release();
		}

        base.OnDisable ();
	}

    /// <summary>
    /// 現在設定されているWebビューのURLで再読み込みします。
    /// </summary>
	public void ReloadURL()
	{
		if(webview != null)
		{
			webview.Open( m_url );
		}
	}

	void onRecieved( string key, string value )
	{

	}	
}
