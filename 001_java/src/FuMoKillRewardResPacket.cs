/* 封魔戰 - 領獎品 */
public class FuMoKillRewardResPacket : GamePacket
{
    /// <summary>
    /// wakeUpBossType as an int, then the reward Item array.
    /// </summary>
    public int wakeUpBossType;
    public Item[] items_data;
}
