/// <summary>
/// Count argument of INetworkModule.AddPacketHandler: SINGLE handles one reply.
/// </summary>
public static class PacketCopyNumber
{
    public const int SINGLE = 1;
}
