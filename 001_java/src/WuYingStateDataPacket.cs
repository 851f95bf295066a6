/// <summary>
/// [武影亂舞] asks for the challenge state [client -> server]; answered by WuYingStatePacket.
/// </summary>
public class WuYingStateDataPacket : GamePacket
{
}
