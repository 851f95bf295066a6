/// <summary>
/// [武影亂舞] asks for the top list [client -> server].
/// </summary>
public class WuYingTopListPacket : GamePacket
{
}
