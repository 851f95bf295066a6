/// <summary>
/// Game packet of chat fields; the constructor is empty, so every field starts at its default
/// value.
/// </summary>
public class ChatRoomPacket : GamePacket
{
	public int toUserID;
	public string fromUserID;
	public string subject;
	public string body;
	public int type;
	public ChatRoomPacket()
	{
	}
}
