/// <summary>
/// Game packet whose only field is an unsigned byte errorCode.
/// </summary>
public class LineFriendGiftPacketRes : GamePacket
{
	public byte errorCode;
}
