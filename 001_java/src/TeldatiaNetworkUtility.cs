/// <summary>
/// Count arguments of INetworkModule.AddPacketHandler (-1 keeps the handler for good).
/// </summary>
public static class TeldatiaNetworkUtility
{
    /// <summary>
    /// Registered in Execute just before each request is sent: one reply per request.
    /// </summary>
    public const int PersistentReceiveEvent = 1;
    /// <summary>
    /// Registered once (in a constructor) for replies that may come at any time: kept for good.
    /// </summary>
    public const int AdditionalCommonReceiveEvent = -1;
}
