/* evo equip */
public class EvoRepercentPacket : GamePacket
{
	/* Equip Pack ID */
	public int equip_pack_id;
}
