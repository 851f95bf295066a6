/** evo equip **/
public class EvoEquipResPacket : GamePacket
{
	/* 結果成功或是失敗 */
	public sbyte result;
	/** 因失敗消失的物品量 **/
	public short recycle;
	/** 剩下可突破次數 **/
	public byte evo_chance;
}
