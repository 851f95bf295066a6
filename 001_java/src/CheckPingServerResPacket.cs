/// <summary>
/// Game packet declaring no fields of its own, like CheckPingServerPacket.
/// </summary>
public class CheckPingServerResPacket : GamePacket
{
}
