/// <summary>
/// 请求对战奖励
/// </summary>
public class FuYingRewardPacket : GamePacket
{
    /// <summary>
    /// The battle whose reward is being claimed.
    /// </summary>
    public int fuYingBattleSerialID;          //附魔对战序列号
}
