/* 封魔戰 - 挑戰 */
public class FuMoChallengePacket : GamePacket
{
    /// <summary>
    /// Serial id of the boss instance being fought.
    /// </summary>
    public int bossSerialID;
}
