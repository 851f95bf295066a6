/* evo equip */
public class EvoRepercentResPacket : GamePacket
{
	/// <summary>
	/// Signed percent given back after the reroll.
	/// </summary>
	public sbyte percent;
}
