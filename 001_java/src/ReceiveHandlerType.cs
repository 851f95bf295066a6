/// <summary>
/// Count argument of INetworkModule.AddPacketHandler: ONETIME handles one reply.
/// </summary>
public static class ReceiveHandlerType
{
    public const int ONETIME = 1;
}
