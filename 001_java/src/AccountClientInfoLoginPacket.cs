/// <summary>
/// Game packet carrying an account string, login intent, version and platform type.
/// </summary>
public class AccountClientInfoLoginPacket : GamePacket
{
		public string account;
		public sbyte login_intent;
		public string version;
		public sbyte channel_platform_type;
}
