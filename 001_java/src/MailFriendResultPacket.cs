/// <summary>
/// Answer to a friend mail: a result byte and the mail's serial ID.
/// </summary>
public class MailFriendResultPacket : GamePacket
{
    public byte result;
    public int mailSerialID;
}
