/// <summary>
/// Achievement action codes with explicit values 1 to 14; no member is zero, so
/// default(eAchievementAction) has no name.
/// </summary>
public enum eAchievementAction 
{
    Login = 1,
    StoryTaskMain = 2,
    StoryTaskElite = 3,
    StoryTaskExten = 4,
    EnhanceEquip = 5,
    DrawCard = 6,
    EnhanceCard = 7,
    GoodEquip = 8,
    GoodCard = 9,
    WinFuMoEveryday = 10,
    WinPVPEveryday = 11,
    InviteFriend = 12,
    Billing = 13,
    LoginEveryday = 14,
}
