/// <summary>
/// 请求下注动作返回
/// </summary>
public class FuYingWagerActionResPacket : GamePacket
{
    public sbyte errorCode;                   // 错误码
    public int stillNeedSupplyEcoinCount;     // 还需要下注的元宝数

    /// <summary>
    /// errorCode is an sbyte, so cast it before comparing; SUCCESS is 0 and NOT_ENOUGH_ECOIN is -1.
    /// </summary>
    public enum eErrorCode
    {
        SUCCESS = 0,
        NOT_ENOUGH_ECOIN = -1,
    }
}
