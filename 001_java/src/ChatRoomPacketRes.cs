/// <summary>
/// Same five chat fields as ChatRoomPacket, without an explicit constructor.
/// </summary>
public class ChatRoomPacketRes : GamePacket
{
	public int toUserID;
	public string fromUserID;
	public string subject;
	public string body;
	public int type;
}
