/// <summary>
/// [武影亂舞] revenge list [server -> client].
/// </summary>
public class WuYingRevengeListResPacket : GamePacket
{
    public int selfRanking;                 //自己的排名
    public RankingStruct[] rankingStruct;   //可復仇的玩家
}
