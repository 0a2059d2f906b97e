// Stand-in for the web view plugins (gree unity-webview WebViewObject, Donuts.WebView): a view that opens nothing
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public void Init(Action<string> cb) { }
	public void LoadURL(string url) { }
	public void SetMargins(int left, int top, int right, int bottom) { }
	public void SetVisibility(bool v) { }
}

namespace Donuts
{
	public class WebView
	{
		static WebView s_Instance;

		public static WebView Instance { get { return s_Instance ?? (s_Instance = new WebView()); } }

		// Called with a key and a value when the page reports; never here
		public event Action<string, string> callback;

		public void Initialize() { }
		public void SetMargins(int left, int top, int right, int bottom) { }
		public void Open(string url) { }
		public void Release() { }
	}
}
