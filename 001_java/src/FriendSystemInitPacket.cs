/* friend system init */

public class FriendSystemInitPacket : GamePacket
{
	/* Invite Code */
	public string selfInviteCode;
	/* Good Friend Name */
	public string goodFriendName;
	/* Good Friend Invite Code */
	public string goodFriendInviteCode;
}
