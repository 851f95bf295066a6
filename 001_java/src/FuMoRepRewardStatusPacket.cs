using TelnoRa.Framework;

/// <summary>
/// 请求附魔排名奖励状态
/// </summary>
public class FuMoRepRewardStatusPacket : GamePacket
{
   
}
