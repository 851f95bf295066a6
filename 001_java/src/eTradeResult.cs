/// <summary>
/// The cat trader's purchase result (BuySpecialStoreProductResPacket.error_code), as the trader
/// screen reads it; the numbers are BuySpecialStoreProductPacket.ResultType's.
/// </summary>
public enum eTradeResult
{
    /// <summary>
    /// error_code is cast straight to this enum, so these values must stay equal to ResultType's.
    /// </summary>
    Success = BuySpecialStoreProductPacket.ResultType.Success,                                      //0
    SpecialStoreIsCloseFailed = BuySpecialStoreProductPacket.ResultType.OutOfTime,                  //1 the store has closed
    PeddlingNotEnoughSoul = BuySpecialStoreProductPacket.ResultType.Over_MaxBuyCount_WithOrgPay,    //2 no purchases left (the service sets the count to the maximum)
    /// <summary>
    /// This is a literal 4, not taken from ResultType; code 3 has no member, so (eTradeResult)3 is
    /// an unnamed value that matches no case.
    /// </summary>
    NotEnoughOrigSource4_Product = 4,                                                               //4 not enough of the exchange item
    NotEnoughOrigSource4_ProductAndCanGoExchange = BuySpecialStoreProductPacket.ResultType.ECoinNotEnough, //5 short, the rest can be paid in ecoin
    SpecialStoreIsChange = BuySpecialStoreProductPacket.ResultType.ItemIsOut,                       //6 the product is gone (the goods changed)
}
