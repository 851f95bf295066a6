/* ench equip */
public class EnchEquipPacket : GamePacket
{
		/* Equip Pack ID */
		public int equip_pack_id;
}
