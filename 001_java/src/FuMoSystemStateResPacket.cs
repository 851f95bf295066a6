using TelnoRa.Framework;

/// <summary>
/// 请求附魔上榜状态返回
/// </summary>
public class FuMoSystemStateResPacket : GamePacket
{
    public int prestige; //声望数量
    public long nextResetTime;  //下次重置时间
    /// <summary>
    /// Decides how prestigeRankingBonus is read: 0 as a multiplier, 1 as a fixed value.
    /// </summary>
    public byte prestigeRankingBonusType;   // 声望排名加成类型 0:倍数，1：固定值
    /// <summary>
    /// In multiplier mode this is in ten-thousandths, so 15000 means 1.5 times.
    /// </summary>
    public int prestigeRankingBonus;        // 声望倍数（万分比）或 声望固定值
}
