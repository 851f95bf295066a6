public class DrawSoulCardWithItemPacket : GamePacket
{
	public byte index;/*0号 或1号或2号*/
	/// <summary>
	/// Which of the three slots is drawn, and from which pool.
	/// </summary>
	public byte type;/*卡池类型 0普通卡   1进阶卡*/
}
