/// <summary>
/// The function a player review is opened from (the eSubFunction Evnenia_Global_PlayerReview reads).
/// </summary>
public enum eFunctionName
{
    N7 = eSubFunction.WuYing,   //the WuYing ranking: the review offers a challenge
}
