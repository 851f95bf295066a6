/// <summary>
/// 附英是否主动查询列表开关--Login
/// </summary>
public class FuYingLoginPacket : GamePacket
{
    public sbyte isApply;               //是否主动查询
    /// <summary>
    /// Timestamp for the next scheduled battle.
    /// </summary>
    public long nextFireTime;           //下次发射时间
    public int wagerAmount;             //下注总额
}
