/// <summary>
/// Same field layout as AccountClientInfoLoginResPacket: account ID, name and two server lists.
/// </summary>
public class AccountLoginResPacket : GamePacket
{
	public int account_id;
	public string account_name;
	public ServerList[] serverlist;
	public ServerList[] logined_serverlist;
}
