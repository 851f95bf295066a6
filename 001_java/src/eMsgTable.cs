/// <summary>
/// Window messages of DialogModule: the ones it sends to close the tutorial pointer and the
/// loading window, and the "window out" notices that free its queues. Broadcast like eMsgCode, so
/// the values are kept clear of eMsgCode's (and of eMsgOperate's and HandledMsg's).
/// </summary>
public enum eMsgTable
{
    eTourialPointWindowClose = 20200,
    eLoadingOut,
    eLoadingWindowOut,
    eMessageWindowOut,
    eAnimaWindowOut,

    // Friend, Facebook and icon replies the response modules pass on: each is the eMsgCode the
    // listening screens and GUIFacebookModule handle.
    eFriend = eMsgCode.FriendListFinish,
    eFriendSearch = eMsgCode.FriendFindFinish,
    eFriendLineFriend = eMsgCode.LineFriendListFinish,
    eFriendRequest = eMsgCode.FriendAskToJoinFinish,
    eFriendDelete = eMsgCode.FriendDeleteFinish,
    eFriendShareReward = eMsgCode.FriendShareGiftFinish,
    eFriendLoginReward = eMsgCode.FriendLoginGiftFinish,
    eFriendEnterInviteCodeReward = eMsgCode.FriendJoinInviteCodeFinish,
    eFriendShareLeftTimes = eMsgCode.FriendShareSuccessFinish,
    eFriendRewardState = eMsgCode.FriendRewordStatusFinish,
    eInviteFBFriendsCount = eMsgCode.InviteFBFriendsCountRes,
    eInviteFBFriendsData = eMsgCode.InviteFBFriendsDataRes,
    eInviteFBFriends = eMsgCode.InviteFBFriendsRes,
    eChangePlayerIconIndex = eMsgCode.ChangeIconOK,
}
