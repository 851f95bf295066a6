/// <summary>
/// [武影亂舞] revenge fight [client -> server]; answered by WuYingStatePacket and WuYingPvPDataPacket.
/// </summary>
public class WuYingRevengePacket : GamePacket
{
    public int targetPlayerID;              //復仇對象
    public byte useCoin;                    //是否使用錢幣
}
