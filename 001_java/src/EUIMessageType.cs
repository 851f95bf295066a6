/// <summary>
/// 訊息框類型
/// </summary>
public enum eUIMessageType
{
    /// <summary>
    /// None is -1, so ConsumeItemMsg is 0 and TipMsg is 4; Loading is set to 5 and Max follows at
    /// 6.
    /// </summary>
    None = -1,
    ConsumeItemMsg,     //消耗道具
    NormalMsg,          //一般訊息(只顯示訊息)
    CheckMsg,           //檢查
    TipMsgWithLink,     //提示提子文字 可以有連結 
    TipMsg,             //提示提子文字 
    MsgFullDialog = ConsumeItemMsg, //消耗道具的完整訊息框 (title, content, item, command button, back)
#region 訊息框通知

    Loading = 5,
    Max,

#endregion 
}
