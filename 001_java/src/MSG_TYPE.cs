/// <summary>
/// Messages the story chapter list reads and sends, under the eMsgCode numbers their senders and
/// receivers use.
/// </summary>
public enum MSG_TYPE
{
    CHAPTER_LIST = eMsgCode.TianMingProgressChapterReady,           //the chapter progress came
    ACTIVITY_CHAPTER_LIST = eMsgCode.TianMingActivityChapterListReady, //the activity chapters came
    SERVER_BROADCAST = eMsgCode.Broadcast,                          //a server broadcast (payload: byte eBroadcastType, ...)
    PAGE_CHANGE_VIEW = eMsgCode.TianMingBrushPage,                  //the story page changes (payload: bool)
}
