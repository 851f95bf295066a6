// Stand-in for Prime31 Google IAB's GoogleIABManager: the billing events. GoogleIAB raises only the
// failure ones; a purchase succeeds only through TestHook_RaisePurchaseSucceeded, called by a test.
using System;
using System.Collections.Generic;
using Prime31;

#pragma warning disable 0067 // the success events are raised only by a device (or a test hook)
public class GoogleIABManager : AbstractManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void onBillingNotSupported( string error )
	{
		if( billingNotSupportedEvent != null )
			billingNotSupportedEvent( error );
	}

	internal static void onQueryInventoryFailed( string error )
	{
		if( queryInventoryFailedEvent != null )
			queryInventoryFailedEvent( error );
	}

	internal static void onPurchaseFailed( string error, int response )
	{
		if( purchaseFailedEvent != null )
			purchaseFailedEvent( error, response );
	}

	internal static void onConsumePurchaseFailed( string error )
	{
		if( consumePurchaseFailedEvent != null )
			consumePurchaseFailedEvent( error );
	}

	/// <summary>
	/// For tests only: raises purchaseSucceededEvent with the given purchase. Nothing in the stand-in
	/// or the game calls it, so the program itself never sees a paid purchase.
	/// </summary>
	public static void TestHook_RaisePurchaseSucceeded( GooglePurchase purchase )
	{
		if( purchaseSucceededEvent != null )
			purchaseSucceededEvent( purchase );
	}
}
