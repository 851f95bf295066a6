/// <summary>
/// Null is -1 and Max is a count sentinel.
/// </summary>
public enum eFriendListType
{
    Null = -1,
    Check,      //檢閱
    Friend = Check, //好友列表: the friend list is the one shown for checking
    Delete,     //刪除
    Search,     //搜查
    Recommend,  //推薦好友
    Invite,     //可邀請
    LineFriend,
    Max
}
