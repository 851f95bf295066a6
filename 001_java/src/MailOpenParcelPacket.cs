/// <summary>
/// Request to open the parcel attached to one mail, named by serial ID.
/// </summary>
public class MailOpenParcelPacket : GamePacket
{
    public int mailSerialID;
}
