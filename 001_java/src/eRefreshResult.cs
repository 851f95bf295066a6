/// <summary>
/// The cat trader's goods-list result (RequestSpecialStoreResPacket.errorCode, a byte), as the
/// trader screen reads it after a refresh; failures use the purchase result's numbers.
/// </summary>
public enum eRefreshResult
{
    Success = 0,
    SpecialStoreIsCloseFailed = 1,  //no goods any more: the store has closed
    NotEnoughItem = 4,              //not enough of the refresh item (payload: its item id, 0 for ecoin)
    SpecialStoreIsChange = 6,       //the store changed while refreshing
}
