/// <summary>
/// The cat trader's well-known item ids: ECoin (500002, which ItemService turns into ECoin) and
/// the refresh pill (500110, the item CatTradeService.SendTestPacket refreshes with).
/// </summary>
public static class GameItemList
{
    public const int Item_ECoin = 500002;
    public const int Pill_AllCatTraderRefresh = 500110;
}

/// <summary>
/// RequestSpecialStorePacket.orderType: 1 refreshes the open trader (Evnenia_CatTrader_Display
/// sends 1 with the refresh value); 0 and 3 open it.
/// </summary>
public enum StoreOrderType
{
    Refresh_Type = 1,
}

/// <summary>
/// BuySpecialStoreProductPacket.payType: pay with what the product asks for, or make up what is
/// short with ECoin.
/// </summary>
public enum PayType
{
    Org_Type = 0,
    SupplyPay_Type = 1,
}
