// Stand-in for Prime31 Etcetera's EtceteraAndroidManager: the events the native dialogs report through.
using System;
using Prime31;

public class EtceteraAndroidManager : AbstractManager
{
	/// <summary>An alert was closed with a button; the argument is that button's text.</summary>
	public static event Action<string> alertButtonClickedEvent;

	/// <summary>The full-screen web view was closed by the user.</summary>
	public static event Action webViewCancelledEvent;

	internal static void onAlertButtonClicked( string buttonText )
	{
		if( alertButtonClickedEvent != null )
			alertButtonClickedEvent( buttonText );
	}

	internal static void onWebViewCancelled()
	{
		if( webViewCancelledEvent != null )
			webViewCancelledEvent();
	}
}
