/// <summary>
/// Game packet holding an array of long IDs in the FacebookID field.
/// </summary>
public class InviteFBFriendsDataResPacket : GamePacket
{
	public long[] FacebookID;
}
