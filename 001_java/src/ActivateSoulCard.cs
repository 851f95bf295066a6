/// <summary>
/// A request naming a card pack ID, with 0/1 flags for coin use and for locking each stat, and a
/// reply with the new HP, ATK and DEF.
/// </summary>
public class ActivateSoulCardPacket : GamePacket
{
    //灵魂卡唯一ID
	public int cardPackID;
    //使用E币刷新0/1
	public byte useECoin;
    //锁定血量属性0/1
	public byte lockHP;
    //锁定攻击属性0/1
	public byte lockATK;
    //锁定防御属性0/1
	public byte lockDEF;
}

public class ActivateSoulCardResPacket : GamePacket
{
	public int newHP;
	public int newATK;
	public int newDEF;
}
