/** change playerIcon **/
public class ChangePlayerIconResPacket : GamePacket
{
 	/// <summary>
 	/// Reply to the icon change, carrying only an error code.
 	/// </summary>
 	public byte error_code;
}
