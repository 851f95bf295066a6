/* 封魔戰 - 國際清單下次更新時間 */
public class FuMoGlobalListNextRefreshTimePacket : GamePacket
{
}
