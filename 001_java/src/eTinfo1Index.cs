/// <summary>
/// The option buttons with a red badge, in the order of the menu (Evnenia_Global_Menu), then the two
/// bonus buttons outside it.
/// </summary>
public enum eTinfo1Index
{
    Activity,
    Store,
    Friend,
    Mail,
    Item,
    Setting,
    AccountSet,
    FBFans,
    Achievement,
    ActivityBonus,
}
