/// <summary>
/// Game packet holding an account string and a signed-byte identity value.
/// </summary>
public class AccountLoginPacket : GamePacket
{
	public string account;
	public sbyte identity;
}
