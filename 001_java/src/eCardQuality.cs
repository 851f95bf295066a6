/// <summary>
/// The grades rise from D at 1 to S at 5. All is 0 and means no filter. E is -1.
/// </summary>
public enum eCardQuality
{
    E = -1,
    All = 0,
    NULL = All,     //no quality chosen: the base of the quality buttons' values
    D = 1,
    C = 2,
    B = 3,
    A = 4,
    S = 5
}
