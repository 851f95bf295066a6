/// <summary>
/// The friend replies GUIFriendModule handles, named for the screen. Each equals the eMsgTable code
/// FriendsResponseModule sends to DataModule for that reply.
/// </summary>
public enum MessageUISEnum
{
    Friend_list = (int)eMsgTable.eFriend,
    Friend_error = (int)eMsgTable.eFriendDelete,
    Friend_recommendList = (int)eMsgTable.eFriendSearch,
    Friend_ask_join = (int)eMsgTable.eFriendRequest,
    Friend_join_invite_code = (int)eMsgTable.eFriendEnterInviteCodeReward,
    Friend_is_friends_status = (int)eMsgTable.eFriendShareLeftTimes,
    Friend_Reward = (int)eMsgTable.eFriendShareReward,
    Friend_NewRewardDes = (int)eMsgTable.eFriendLoginReward,
    Friend_LogInFriend = (int)eMsgTable.eFriendRewardState,
    Friend_LineFriendList = (int)eMsgTable.eFriendLineFriend,
}
