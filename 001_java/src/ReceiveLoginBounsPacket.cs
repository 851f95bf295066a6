/// <summary>
/// A packet that declares no fields of its own, only an explicit empty constructor.
/// </summary>
public class ReceiveLoginBounsPacket : GamePacket
{
    public ReceiveLoginBounsPacket()
    {
    }
}
