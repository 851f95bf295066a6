using TelnoRa.Framework;

/// <summary>
/// 请求附魔玩家助战返回
/// </summary>
public class FuMoSupportListResPacket : GamePacket
{
    /// <summary>
    /// One entry per player offering support for the requested boss.
    /// </summary>
    public FuMoSupportStruct[] fuMoSupportStruct; // 玩家助战信息
}
