/// <summary>
/// [武影亂舞] asks for the battle reports [client -> server].
/// </summary>
public class WuYingReportPacket : GamePacket
{
}
