using TelnoRa.Framework;

/// <summary>
/// 请求附魔排名奖励
/// </summary>
public class FuMoRepRewardPacket : GamePacket
{
    /// <summary>
    /// Index of the ranking reward tier being claimed.
    /// </summary>
    public int index; // 奖励索引
}
