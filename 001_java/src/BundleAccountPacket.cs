/// <summary>
/// Game packet pairing an account ID with a bundle_account string.
/// </summary>
public class BundleAccountPacket : GamePacket 
{
	public int account_id;
	public string bundle_account;
}
