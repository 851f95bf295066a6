/// <summary>
/// Enums of the fighting replays.
/// </summary>
public static class FightingEnum
{
    /// <summary>Where a FuYing replay is asked from (FuYingReplayPacket.mode).</summary>
    public enum FYtabEnum : byte
    {
        FuYing = FuYingReplayPacket.MODE_WAGER,    //the FuYing wager list
    }
}
