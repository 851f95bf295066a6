/* 封魔戰 - 挑戰 */
public class FuMoChallengeResPacket : GamePacket
{
    /// <summary>
    /// winLose is a signed byte; damage, bossID, bossLv and bossPreBlood follow the items.
    /// </summary>
    public sbyte winLose;
    public int battleNumber;
    public int exp;
    /* 取代ability */
    public Item[] items;
    public int damage;
    public int bossID;
    public int bossLv;
    public int bossPreBlood;
}
