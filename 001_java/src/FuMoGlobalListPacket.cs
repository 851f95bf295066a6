/* 封魔戰 - 國際清單 */
public class FuMoGlobalListPacket : GamePacket
{
    /// <summary>
    /// List filter state, as an unsigned code.
    /// </summary>
    public byte state;
}
