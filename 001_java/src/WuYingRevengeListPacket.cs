/// <summary>
/// [武影亂舞] asks for the revenge list [client -> server].
/// </summary>
public class WuYingRevengeListPacket : GamePacket
{
}
