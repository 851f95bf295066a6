/// <summary>
/// How Facebook friends were invited; GUIFacebookModule passes it with InviteFBFriendsCommand.
/// </summary>
public enum eInviteType
{
    ByFriend
}
