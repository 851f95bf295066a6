/// <summary>
/// Game packet holding an array of LineFriendStruct records in the LinefriendStruct field.
/// </summary>
public class LineFriendListPacketRes :GamePacket
{
	public LineFriendStruct[] LinefriendStruct;
}
