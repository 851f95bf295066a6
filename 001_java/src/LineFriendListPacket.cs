/// <summary>
/// Game packet carrying a string array of lineMid values.
/// </summary>
public class LineFriendListPacket : GamePacket
{
	public string[] lineMid;
}
