/* 封魔戰 - 好友邀請碰面 */
public class FuMoEncounterResPacket : GamePacket
{
    /// <summary>
    /// Wraps a single FuMoBossStruct, the same shape as the init packet.
    /// </summary>
    public FuMoBossStruct fuMoBossStruct;
}
