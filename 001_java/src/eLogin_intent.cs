//登入用途
public enum eLogin_intent : sbyte
{
    /// <summary>
    /// The backing type is sbyte, so every value must stay between -128 and 127.
    /// </summary>
    none = 0,
    developer = 1,
    appleReview = 2,
    chinaOfficialReview = 3,
    releaseForPlayer = 4,
    routineTestAsRelease = 5,
    newFutureTest = 6,
    demo = 7,
}
