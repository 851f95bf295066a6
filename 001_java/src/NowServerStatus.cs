/// <summary>
/// Server states; Null is -1, and Max at 3 follows the three real states.
/// </summary>
public enum NowServerStatus
{
    Null = -1,
    Open,
    Close,
    Demo,
    Max
}
