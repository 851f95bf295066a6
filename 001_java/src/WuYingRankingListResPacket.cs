/// <summary>
/// [武影亂舞] ranking list [server -> client], answer to WuYingRankingListPacket.
/// </summary>
public class WuYingRankingListResPacket : GamePacket
{
    public int selfRanking;                 //自己的排名
    public RankingStruct[] rankingStruct;   //排行榜
}
