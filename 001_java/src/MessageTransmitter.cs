/// <summary>
/// Requests the player-info bar broadcasts to every module. No eMsgCode member stands for them, so
/// they take codes of their own, past eMsgCode's.
/// </summary>
public enum MessageTransmitter
{
    /// <summary>A limited-time chapter opened or closed: the timed data should be asked for again.</summary>
    AskRefreshTiming = 20600,
}
