using TelnoRa.Framework;


/// <summary>
/// 请求附魔开放时间状态
/// </summary>
public class FuMoTimeStatePacket : GamePacket
{
    /// <summary>
    /// Only 0, 1 and 2 are defined.
    /// </summary>
    public byte state; //状态：0 未开始，1 开始，2 结束
}
