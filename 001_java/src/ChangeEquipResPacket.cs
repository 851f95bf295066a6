/* change equip */
public class ChangeEquipResPacket : GamePacket
{
		/// <summary>
		/// Reply to the equip change; error_code is unsigned here.
		/// </summary>
		public byte error_code;
}
