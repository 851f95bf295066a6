/** change playerIcon **/
public class ChangePlayerIconPacket : GamePacket
{
 	/// <summary>
 	/// Id of the new player icon to use.
 	/// </summary>
 	public int playerIconID;
}
