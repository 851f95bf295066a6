/* 封魔戰 - 擊破排行榜 */
public class FuMoRepRankingListPacket : GamePacket
{
}
