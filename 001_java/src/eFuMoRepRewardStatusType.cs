/// <summary>
/// Three reward states in order: Uncollect at 0, Collect at 1 and Collected at 2.
/// </summary>
public enum eFuMoRepRewardStatusType
{
    Uncollect,
    Collect,
    Collected
}
