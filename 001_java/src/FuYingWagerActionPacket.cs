/// <summary>
/// 请求下注动作
/// </summary>
public class FuYingWagerActionPacket : GamePacket
{
    public int fuYingBattleSerialID;          //附魔对战序列号
    /// <summary>
    /// Only used when betting on a direction. It names the registered fighting group being backed.
    /// </summary>
    public int wagerTargerFyRgID;             //只有下注方向时有效，下注的对象fuYingRegisterFightingGroupSerialID
    /// <summary>
    /// FuYingWagerActionCommand.WagerState: 1 the stake item only, 2 the items held plus ingots; also only used when betting on a direction.
    /// </summary>
    public byte payType;                      //支付方式0金币 1元宝只有for direction才有效

    public enum eWagerPayType
    {
        PAYTYPE_ECOIN = 2,
    }
}
