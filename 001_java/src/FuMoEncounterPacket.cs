/* 封魔戰 - 好友邀請碰面 */
public class FuMoEncounterPacket : GamePacket
{
    /// <summary>
    /// Serial id of the boss shared by a friend.
    /// </summary>
    public int bossSerialID;
}
