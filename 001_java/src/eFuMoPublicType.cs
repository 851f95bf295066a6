/// <summary>
/// Two members: Public2Friend at 0 and Public2TA at 1.
/// </summary>
public enum eFuMoPublicType
{
    Public2Friend = 0,
    Public2TA,
}
