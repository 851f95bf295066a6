using TelnoRa.Framework;

/// <summary>
/// 请求附魔排名奖励返回
/// </summary>
public class FuMoRepRewardResPacket : GamePacket
{
    /// <summary>
    /// Zero means success; on other codes the reward arrays need not be read.
    /// </summary>
    public byte error_code; //返回码: 0 成功
    // 手动赋值
    public Equip[] equips_data;         //增加的装备
    /// <summary>
    /// These arrays are filled by hand after the response arrives rather than read from the wire.
    /// </summary>
    public Item[] items_data;                //增加的道具
}
