/// <summary>
/// Game packet whose only field is a short InviteCount.
/// </summary>
public class InviteFBFriendsCountResPacket : GamePacket
{
	public short InviteCount;
}
