/// <summary>
/// A draw request naming a pool index and a coin flag. The reply returns a draw type, the items, a
/// status byte per card, the soul cards and the next free-draw time.
/// </summary>
public class DrawSoulCardPacket : GamePacket
{
	public byte index;/*0号 或1号或2号*/
	public byte useECoin;/*0/1*/
}

public class DrawSoulCardResPacket : GamePacket
{
	public sbyte type;/*0为普通抽卡，1为进阶抽卡,2为免费普通抽卡,3为免费进阶抽卡*/

	public Item[] Items;
	
	public byte[] status;/*0新卡， 1已拥有*/
	
	public SoulCard[] soulCards;

    public long nextTimeOfFreedDraw;

}
