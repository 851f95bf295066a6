/* 好友通知 */
public class FuMoFriendListResPacket : GamePacket
{
    /// <summary>
    /// Array form of FuMoBossStruct, one entry per listed boss.
    /// </summary>
    public FuMoBossStruct[] fuMoBossStruct;
}
