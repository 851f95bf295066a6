/* 封魔戰 - 國際清單 */
public class FuMoGlobalListResPacket : GamePacket
{
    /// <summary>
    /// Pairs the next refresh time with an array of FuMoBossStruct entries.
    /// </summary>
    public long nextRefreshTime;
    public FuMoBossStruct[] fuMoBossStruct;
}
