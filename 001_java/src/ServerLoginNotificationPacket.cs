/// <summary>
/// Game packet pairing an account ID with a server ID.
/// </summary>
public class ServerLoginNotificationPacket : GamePacket 
{
	public int account_id;
	public int  server_id;
}
