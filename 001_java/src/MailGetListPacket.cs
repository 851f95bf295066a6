/// <summary>
/// Request for the mail list of one mail type, given as a byte.
/// </summary>
public class MailGetListPacket : GamePacket
{
    public byte mailType;
}
