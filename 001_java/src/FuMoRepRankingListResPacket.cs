/* 封魔戰 - 擊破排行榜 */
public class FuMoRepRankingListResPacket : GamePacket
{
    /// <summary>
    /// Array of FuMoRankingStruct rows for the ranking list.
    /// </summary>
    public FuMoRankingStruct[] fuMoRankingStruct;
}
