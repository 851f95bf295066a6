/*
 * GUI commands reach a lazily created WebBrowser singleton, which shows or closes an
 * EtceteraAndroid inline web view only when ChinaUSE.isUseWebView is set. OpenBrowser sizes the
 * view from the screen width, the requested height and the screen density, and centres it on a
 * game object's screen position.
 */
using UnityEngine;

public class CloseWebBrowser : GUICommandBase
{
	public CloseWebBrowser(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
	{
	}
	
	/// <summary>
	/// Ignores iArgs and closes through the shared WebBrowser instance.
	/// </summary>
	public override void Execute(params object[] iArgs)
	{
		WebBrowser.Instance.CloseBrowser();
	}
}

public class WebBrowser
{
	static WebBrowser _Instance = null;
	public static WebBrowser Instance
	{
		get
		{
			if (_Instance == null)
				_Instance = new WebBrowser();
			return _Instance;
		}
	}
	
	public void OpenBrowser(GameObject o, string url, Vector2 webSize, System.Action webViewCancelledEvent = null)
	{
		// With web views turned off, the cancel callback runs immediately and nothing is shown.
		if (!ChinaUSE.isUseWebView)
		{
			if (webViewCancelledEvent != null)
				webViewCancelledEvent();
			return;
		}
		
		if (webViewCancelledEvent != null)
			EtceteraAndroidManager.webViewCancelledEvent += webViewCancelledEvent;
		
		int densityDpi = EtceteraAndroid.getScreenDensity();
		float webWidth = (float)Screen.width / densityDpi;
		float webHeight = webSize.y * TeldatiaGUIManager.Instance.GetScreenRate().y / densityDpi;
		
		Vector3 objPosion = TeldatiaGUIManager.Instance.GetMainCamera().WorldToScreenPoint(o.transform.position);
		
		// Centre minus half the width: object at x 540, density 2 and screen width 1080 give 270 -
		// 270 = 0.
		float posX = Mathf.Abs(objPosion.x) / densityDpi - (webWidth / 2);
		// Screen points count up from the bottom, so y is flipped to measure from the top before
		// centring.
		float posY = Mathf.Abs((Screen.height - objPosion.y)) / densityDpi - (webHeight / 2);
		
		EtceteraAndroid.inlineWebViewShow(url, (int)posX, (int)posY, (int)webWidth, (int)webHeight);
		EtceteraAndroid.inlineWebViewSetUrl(url);
	}
	
	public void CloseBrowser()
	{
		Debug.Log("CloseBrowser");
		if (!ChinaUSE.isUseWebView)return;
		EtceteraAndroid.getWebViewObject();
		EtceteraAndroid.inlineWebViewClose(); // close Webview and free memory
	}
}
