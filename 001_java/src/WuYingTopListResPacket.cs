/// <summary>
/// [武影亂舞] top list [server -> client].
/// </summary>
public class WuYingTopListResPacket : GamePacket
{
    public RankingStruct[] rankingStruct;   //排行榜
}
