/// <summary>
/// Plain data class, not a GamePacket: server ID, IP, port, name, state and info.
/// </summary>
public class ServerList
{
	public int server_id;
	public string server_ip;
	public int server_port;
	public string server_name;
	public sbyte server_state;
	public sbyte server_info;
}
