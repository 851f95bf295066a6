/// <summary>
/// The pay type the cat trader screen sends with a purchase (CatTradeBuyCommand, then
/// BuySpecialStoreProductPacket.payType); the numbers are PayType's.
/// </summary>
public enum eTradeType
{
    BuySituationDisplayedTradeButtonTwo = PayType.Org_Type,  //pay with the product's own exchange item
}
