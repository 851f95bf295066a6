/// <summary>
/// Messages the friend screens send and read. Two are the codes of the same events elsewhere; the
/// two nobody in the client handles yet take codes of their own, past eMsgCode's (and clear of the
/// other blocks at 20000-20710).
/// </summary>
public enum eUIMsgCode
{
    FriendOnEndRequestFBInfo = MsgCode.FB_ShowUnInviteFriendListView,  //GUIFacebookModule: the uninvited Facebook friends are ready
    Friend_EndRequestFBPic = eMsgCode.FBFriendPicPageUpdate,           //a page of Facebook friend pictures was asked for: (int page)
    BE_Friend_ListInfoInvalidMsg = 20800,                              //the shown friend list is out of date (another list is asked for)
    GUIFriend_LineFriendData,                                          //to DataModule: the LINE friend list is wanted
}
