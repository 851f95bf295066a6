// Stand-in for the PartyTrack SDK (Adways install/event tracking): there is no tracking service, every call does nothing.
public static class Partytrack
{
	public static void start( int appId, string appKey )
	{
	}

	public static void sendEvent( int eventId )
	{
	}

	public static void sendPayment( string itemName, int itemNum, string itemPriceCurrency, double itemPrice )
	{
	}
}
