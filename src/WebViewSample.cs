/*
 * Creates a WebViewObject on a new GameObject at start, logs its messages, loads url with fixed
 * margins and shows it; closing only hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class WebViewSample : MonoBehaviour {

	WebViewObject webViewObject;
	
	public string url;

	void Start () 
	{
		webViewObject = (new GameObject("WebViewObject")).AddComponent<WebViewObject>();
		webViewObject.Init((msg) =>
		{
			Debug.Log(msg);
		});

		webViewObject.LoadURL(url);
		webViewObject.SetMargins(50, 50, 50, 100);
		webViewObject.SetVisibility(true);
	}

	void Update () 
    {

	}


	public void OnClick_Close()
	{
		webViewObject.SetVisibility(false);
	}
}
