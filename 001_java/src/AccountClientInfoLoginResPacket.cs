/// <summary>
/// Game packet with an account ID and name plus two ServerList arrays.
/// </summary>
public class AccountClientInfoLoginResPacket : GamePacket
{
	public int account_id;
	public string  account_name;
	public ServerList[]  serverlist;
	public ServerList[]  logined_serverlist;
}
