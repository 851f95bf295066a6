/*
 * GUI command that unpacks a GameObject, a URL and a Vector2 size from its arguments and opens the
 * shared WebBrowser without a cancel callback.
 */
using UnityEngine;

public class OpenWebBrowser : GUICommandBase
{
	public OpenWebBrowser(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
	{
	}
	
	public override void Execute(params object[] iArgs)
	{
		GameObject _Obj = iArgs[0] as GameObject;
		string _url = iArgs[1].ToString();
		Vector2 _webSize = (Vector2)iArgs[2];
		
		WebBrowser.Instance.OpenBrowser(_Obj, _url, _webSize);
	}
}
