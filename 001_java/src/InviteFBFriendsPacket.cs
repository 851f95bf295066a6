/// <summary>
/// Game packet sending a long ID array in the same FacebookID field shape.
/// </summary>
public class InviteFBFriendsPacket : GamePacket
{
	public long[] FacebookID;
}
