/// <summary>
/// A yes/no flag as the server sends it in a byte or int (isBilling, isReceive, isbilling).
/// </summary>
public enum TrueOrFalse
{
    False = 0,
    True = 1,
}

/// <summary>
/// Module messages about the store and the mail, under the eMsgCode numbers their listeners read.
/// </summary>
public enum eMessageCode
{
    /// <summary>
    /// A server broadcast about the store's buttons, payload (byte StoreBtnStatus, int bag serial,
    /// long invalid time).
    /// </summary>
    FIX_BUY_BTNUI = eMsgCode.Broadcast,
    /// <summary>A product was removed from the list.</summary>
    BUY_STORE_PRODUCTLIST_REMOVE = eMsgCode.GUIStoreUpdateProduct,
    /// <summary>A product's countdown ended and it counts as bought.</summary>
    BUY_STOREBTN_TIMEREFRESH = eMsgCode.GUIStoreUpdateProduct,
    /// <summary>A friend mail was answered (payload: sbyte error code, ePlayerToPlayerState).</summary>
    MAIL_RESPONSE_RESULT = eMsgCode.MailFriendResult,
    /// <summary>A mail was deleted (payload: error code).</summary>
    MAIL_DELETE_RESULT = eMsgCode.MailDelete,
}

/// <summary>
/// The store broadcasts (eMessageCode.FIX_BUY_BTNUI), by their eBroadcastType number.
/// </summary>
public enum StoreBtnStatus
{
    /// <summary>The daily reset: the buttons are shown again and the month card asked for.</summary>
    BtnEnd = eBroadcastType.DailyReset,
    /// <summary>A month card was bought for the player.</summary>
    BtnWeekCardStart = eBroadcastType.StoreMonthCardBuy,
    /// <summary>A first-purchase pack was bought for the player: the product counts as bought.</summary>
    BtnCountDown = eBroadcastType.StoreFristIap,
}
