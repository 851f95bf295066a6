/* evo equip */
public class EvoEquipPacket : GamePacket
{
	/* Equip Pack ID */
	public int equip_pack_id;
}
