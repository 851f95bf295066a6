/// <summary>
/// Empty request that asks for the server clock.
/// </summary>
public class CorrectionTimePacket : GamePacket
{
}
