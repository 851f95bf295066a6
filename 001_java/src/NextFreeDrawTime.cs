/// <summary>
/// An empty request answered with today's remaining free normal draws and the next free normal and
/// advanced draw times.
/// </summary>
public class NextFreeDrawTimeRequestPacket : GamePacket
{
}

public class NextFreeDrawTimeResPacket : GamePacket
{
	/*今日剩余免费抽普通卡次数*/
	public byte normalFreeDrawRemainCount;
	/*下一次免费抽普通卡的时间*/
	public long normalFreeDrawNextTime;
	/*下一次免费抽进阶卡的时间*/
	public long ultimateFreeDrawNextTime;
}
