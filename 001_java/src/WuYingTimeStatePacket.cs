/// <summary>
/// [武影亂舞] open time state [server -> client], pushed at any time.
/// </summary>
public class WuYingTimeStatePacket : GamePacket
{
    public long time;                       //下次獎勵時間
    public byte state;                      //狀態：1 開始
}
