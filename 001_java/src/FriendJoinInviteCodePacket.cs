/* Enter Invite Code */

public class FriendJoinInviteCodePacket : GamePacket
{
	/* friend code */
	public string inviteCode;
}
