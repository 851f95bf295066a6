/// <summary>
/// 战报开关协议返回
/// </summary>
public class FightingRpSwitchResPacket : GamePacket
{
    /// <summary>
    /// Nonzero means the replay may be viewed.
    /// </summary>
    public byte isCanSee;//是否可见
}
