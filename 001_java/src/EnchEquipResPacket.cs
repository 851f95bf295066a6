/* ench equip */
public class EnchEquipResPacket : GamePacket
{
	/// <summary>
	/// Signed change in value after enchanting.
	/// </summary>
	public sbyte add_value;	
}
