/// <summary>
/// Game packet whose only field is the lineMid string.
/// </summary>
public class LineFriendGiftPacket : GamePacket
{
	public string lineMid;
}
