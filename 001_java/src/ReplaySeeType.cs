/// <summary>
/// Declares two enums: seeing a replay or not, and two replay kinds.
/// </summary>
public enum ReplaySeeType
{
    NoSeeReplay,
    YesSeeReplay
}


public enum ReplayType
{
    FuYingreplay,
    PVPreplay
}
