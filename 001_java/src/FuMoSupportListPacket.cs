using TelnoRa.Framework;

/// <summary>
/// 请求附魔玩家助战
/// </summary>
public class FuMoSupportListPacket : GamePacket
{
    /// <summary>
    /// Selects which boss the support list is requested for.
    /// </summary>
    public int bossSerialID;    //头目序号
}
