/// <summary>
/// Bonus kinds numbered 0 to 2, with Null at -1 before them.
/// </summary>
public enum eFriendBonus
{
    Null = -1,
    ShareReward,
    InviteCodeReward,
    OneByOneShareCode
}
