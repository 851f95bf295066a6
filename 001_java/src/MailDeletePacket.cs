/// <summary>
/// Request to delete one mail, named by its serial ID.
/// </summary>
public class MailDeletePacket : GamePacket
{
    public int mailSerialID;
}
