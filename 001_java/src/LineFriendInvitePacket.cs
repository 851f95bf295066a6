/// <summary>
/// Game packet whose only field is the lineMid string, like LineFriendGiftPacket.
/// </summary>
public class LineFriendInvitePacket : GamePacket
{
	public string lineMid;
}
