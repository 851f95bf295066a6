/// <summary>
/// The messages the cat trader screen (Evnenia_CatTrader_Display) reads from DataModule and sends,
/// under the eMsgCode numbers their senders use.
/// </summary>
public enum GameMsgCodeEnum
{
    CatTradeBuyCommand = eMsgCode.CatBuyItem,               //a purchase answered (ModuleMessage.OnBuySpecialStoreProduct): (byte eTradeResult, int productID, int ecoin still needed)
    CatTradeRefreshCommand = eMsgCode.CatRefreshItemList,   //the goods list came (ModuleMessage.OnRequestSpecialStore): (byte eRefreshResult[, int item used])
    CatTradeEvent = eMsgCode.CatErrorMessageClosed,         //the trade error dialog closed (CatTradeErrorMsgCloseCommand)
    BuyAnimFinished = eMsgCode.CatBuyMsgClosed,             //the purchase dialog closed (CatTradeBuyMsgCloseCommand)
    ColoseGUI = eMsgCode.MsgEnd,                            //a message dialog ended
    UpdateScheduleBulletin = eMsgCode.OpenMessageDialog,    //a message box opens over the trader
    CatTradeStartMove = eMsgCode.CatMoveIn,                 //sent: the cat has moved in (the home page hides its partners)
}
