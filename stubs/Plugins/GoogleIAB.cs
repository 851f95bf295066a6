// Stand-in for Prime31 Google IAB (Android in-app billing). There is no Play Store: billing is not
// supported, every query, purchase and consume fails (through GoogleIABManager's events), nothing is paid.
public static class GoogleIAB
{
	public const string NotAvailable = "Billing service unavailable on device.";

	/// <summary>Billing response code BILLING_UNAVAILABLE, passed with purchaseFailedEvent.</summary>
	public const int BillingUnavailable = 3;

	/// <summary>Answers billingNotSupportedEvent.</summary>
	public static void init( string publicKey )
	{
		GoogleIABManager.onBillingNotSupported( NotAvailable );
	}

	/// <summary>Answers queryInventoryFailedEvent.</summary>
	public static void queryInventory( string[] skus )
	{
		GoogleIABManager.onQueryInventoryFailed( NotAvailable );
	}

	/// <summary>Answers purchaseFailedEvent: the purchase is not made.</summary>
	public static void purchaseProduct( string sku, string developerPayload )
	{
		GoogleIABManager.onPurchaseFailed( NotAvailable, BillingUnavailable );
	}

	/// <summary>Answers consumePurchaseFailedEvent.</summary>
	public static void consumeProducts( string[] skus )
	{
		GoogleIABManager.onConsumePurchaseFailed( NotAvailable );
	}
}
