/// <summary>
/// RequestSpecialStorePacket.orderType values the commands send (see StoreOrderType).
/// </summary>
public enum QItemType
{
    /// <summary>Opens the VIP cat trader's special shop, paid with the item given beside it
    /// (as Evnenia_CatTrader_Display sends it after the VIP cat was called).</summary>
    CatTrader_SpecialShop = 3,
}
