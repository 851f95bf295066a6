/// <summary>
/// Game packet whose only field is a signed-byte error_code.
/// </summary>
public class ServerLoginNotificationResPacket : GamePacket 
{
	public sbyte error_code;
}
