// Stand-in for Prime31 Social's FacebookManager: the events of Facebook sign-in and dialogs. Without an
// account only the failure events are raised.
using System;
using Prime31;

#pragma warning disable 0067 // the success events are raised only by a device (or a test hook)
public class FacebookManager : AbstractManager
{
	public static event Action sessionOpenedEvent;
	public static event Action<string> loginFailedEvent;

	/// <summary>A dialog finished; the argument is its result URL (e.g. "fbconnect://success?post_id=...").</summary>
	public static event Action<string> dialogCompletedWithUrlEvent;
	public static event Action<string> dialogFailedEvent;

	internal static void onLoginFailed( string error )
	{
		if( loginFailedEvent != null )
			loginFailedEvent( error );
	}

	internal static void onDialogFailed( string error )
	{
		if( dialogFailedEvent != null )
			dialogFailedEvent( error );
	}
}
