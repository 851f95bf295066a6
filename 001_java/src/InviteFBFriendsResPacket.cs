/// <summary>
/// Signed-byte ErrorCode plus a single Item, not an array as elsewhere.
/// </summary>
public class InviteFBFriendsResPacket : GamePacket
{
	public sbyte ErrorCode;
	public Item items_data;
}
