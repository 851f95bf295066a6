/// <summary>
/// Flags sent as one byte (false 0, true 1), e.g. FuYingReplayPacket.seeReplay.
/// </summary>
public enum TeldatiaEnum
{
    OneFalse = 0,
    OneTrue = 1,
}
