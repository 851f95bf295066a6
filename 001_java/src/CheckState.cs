/// <summary>
/// Count argument of INetworkModule.AddPacketHandler: Once handles one reply.
/// </summary>
public static class CheckState
{
    public const int Once = 1;
}
