/// <summary>
/// Game packet whose only field is an unsigned byte errorCode, like the gift reply.
/// </summary>
public class LineFriendInvitePacketRes : GamePacket
{
	public byte errorCode;
}
