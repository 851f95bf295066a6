// Stand-in for Prime31 Social's FacebookAndroid (Facebook sign-in and dialogs on Android). There is no
// Facebook app or account: no session ever opens, sign-in and dialogs fail (through FacebookManager's events).
using System.Collections.Generic;

public static class FacebookAndroid
{
	public const string NotSignedIn = "Not signed in to Facebook.";

	public static void init()
	{
	}

	/// <summary>Always false: not signed in.</summary>
	public static bool isSessionValid()
	{
		return false;
	}

	/// <summary>Answers loginFailedEvent.</summary>
	public static void loginWithReadPermissions( string[] permissions )
	{
		FacebookManager.onLoginFailed( NotSignedIn );
	}

	public static void logout()
	{
	}

	/// <summary>Web dialogs ("feed", "apprequests", ...) answer dialogFailedEvent.</summary>
	public static void showDialog( string dialogType, Dictionary<string, string> parameters )
	{
		FacebookManager.onDialogFailed( NotSignedIn );
	}
}
