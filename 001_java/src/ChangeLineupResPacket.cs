/* change lineup */
public class ChangeLineupResPacket : GamePacket
{
	/// <summary>
	/// Reply to the lineup change, carrying only an error code.
	/// </summary>
	public byte error_code;
}
