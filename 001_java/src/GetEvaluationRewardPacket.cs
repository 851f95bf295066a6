using TelnoRa.Framework;
	
//请求领取评价奖励
public class GetEvaluationRewardPacket : GamePacket
{

}
