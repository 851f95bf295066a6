/// <summary>
/// Game packet pairing an account ID with a change_account string.
/// </summary>
public class ChangeAccountPacket : GamePacket 
{
	public int account_id;
	public string change_account;
}
