// Stand-in for Prime31 Etcetera (Android): native alerts, e-mail composer, web views, local notifications.
// There is no device: nothing is shown or scheduled, and each dialog answers at once the way a
// dismissed one would (through EtceteraAndroidManager's events).
using UnityEngine;

public static class EtceteraAndroid
{
	private static int _lastNotificationId = 0;

	/// <summary>A one-button alert is dismissed with its only button: alertButtonClickedEvent(positiveButton).</summary>
	public static void showAlert( string title, string message, string positiveButton )
	{
		EtceteraAndroidManager.onAlertButtonClicked( positiveButton );
	}

	/// <summary>A two-button alert is dismissed with its negative button: alertButtonClickedEvent(negativeButton).</summary>
	public static void showAlert( string title, string message, string positiveButton, string negativeButton )
	{
		EtceteraAndroidManager.onAlertButtonClicked( negativeButton );
	}

	/// <summary>No mail app: nothing opens (the plugin reports nothing back for the composer).</summary>
	public static void showEmailComposer( string toAddress, string subject, string text, bool isHTML )
	{
	}

	/// <summary>The full-screen web view is closed at once: webViewCancelledEvent.</summary>
	public static void showWebView( string url )
	{
		EtceteraAndroidManager.onWebViewCancelled();
	}

	/// <summary>The address the inline web view shows; null while none is open.</summary>
	public static string inlineWebViewUrl { get; private set; }

	/// <summary>The inline web view stays until inlineWebViewClose, and raises no event.</summary>
	public static void inlineWebViewShow( string url, int x, int y, int width, int height )
	{
		inlineWebViewUrl = url;
	}

	public static void inlineWebViewSetUrl( string url )
	{
		inlineWebViewUrl = url;
	}

	public static void inlineWebViewClose()
	{
		inlineWebViewUrl = null;
	}

	/// <summary>The native web view object: none without a device.</summary>
	public static AndroidJavaObject getWebViewObject()
	{
		return null;
	}

	/// <summary>Display density factor (1 = mdpi); callers divide pixel sizes by it.</summary>
	public static int getScreenDensity()
	{
		return 1;
	}

	/// <summary>Nothing is scheduled; returns the notification id, requestCode or a new one when it is -1.</summary>
	public static int scheduleNotification( long secondsFromNow, string title, string subtitle, string tickerText, string extraData, int requestCode )
	{
		if( requestCode != -1 )
			return requestCode;
		return ++_lastNotificationId;
	}

	public static void cancelNotification( int notificationId )
	{
	}
}
