/// <summary>
/// 请求对战奖励--FuYingRewardRes
/// </summary>
public class FuYingRewardResPacket : GamePacket
{
    /// <summary>
    /// Signed error code. rewardItem only matters when it reports success.
    /// </summary>
    public sbyte errorCode;                       // 错误码
    public Item[] rewardItem;                     // 奖励道具

    // errorCode values: 0 success, errors negative.
    public enum eErrorCode
    {
        SUCCESS = 0,
        CONDITIONS_NO_COMPLETE = -1,
        ALREADY_GET = -2,
    }
}
