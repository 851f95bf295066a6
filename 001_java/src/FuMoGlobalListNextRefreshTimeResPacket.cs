/* 封魔戰 - 國際清單下次更新時間 */
public class FuMoGlobalListNextRefreshTimeResPacket : GamePacket
{
    /// <summary>
    /// The only field is a long nextRefreshTime, which is also sent in FuMoGlobalListResPacket.
    /// </summary>
    public long nextRefreshTime;
}
