using TelnoRa.Framework;

//请求领取评价奖励返回
public class GetEvaluationRewardResPacket : GamePacket
{
    /// <summary>
    /// Code 4 also means success, with the result returned.
    /// </summary>
    public byte error_code; //返回码: 0 成功  1 已领取过，无法继续领取 2 获取时间在 发送协议时间的 24小时内（可能时间不符合要求） 3 ，领取失败，请重新提交  4已获取成功，返回结果
    
    public Item[] items; //奖励
}
