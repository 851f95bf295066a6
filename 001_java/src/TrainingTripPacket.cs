#region Packet - TrainingTrip

/// <summary>
/// 修行请求
/// </summary>
public class TrainingTripPacket : GamePacket
{
    /// <summary>
    /// 修行类型
    /// </summary>
    public byte trainingType;
    /// <summary>
    /// 武将的背包ID
    /// </summary>
    public int packPartnerID;
}

/// <summary>
/// 修行回应
/// </summary>
public class TrainingTripResPacket : GamePacket
{
    /// <summary>
    /// 处理结果
    /// </summary>
    public sbyte error_code;
    /// <summary>
    /// 下次开放时间
    /// </summary>
    public long nextOpenTime;
    /// <summary>
    /// 增加的经验值
    /// </summary>
    public int addExp;
    /// <summary>
    /// 奖励索引
    /// </summary>
    public int[] rewardIndex;
    /// <summary>
    /// 奖励道具
    /// </summary>
    public Item[] rewardItem;
}
#endregion
