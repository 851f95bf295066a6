/// <summary>
/// Count argument of INetworkModule.AddPacketHandler for server pushes that may come at any time:
/// LOW keeps the handler for good (-1) and out of the reply timeout.
/// </summary>
public static class ListenerPriority
{
    public const int LOW = -1;
}
