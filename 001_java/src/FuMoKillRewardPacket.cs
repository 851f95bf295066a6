/* 封魔戰 - 領獎品 */
public class FuMoKillRewardPacket : GamePacket
{
    /// <summary>
    /// Serial id of the boss whose reward is claimed.
    /// </summary>
    public int bossSerialID;
}
