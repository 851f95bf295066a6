using TelnoRa.Framework;

/// <summary>
/// 请求附魔排名奖励状态返回
/// </summary>
public class FuMoRepRewardStatusResPacket : GamePacket
{
    //状态
    public byte[] status;
}
