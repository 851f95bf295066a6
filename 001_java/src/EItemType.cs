//道具類型
public enum eItemType
{
    /// <summary>
    /// Values run from 0 to 6 with no gaps and no end marker.
    /// </summary>
    Weapon = 0,
    Armor = 1,
    BloodJade = 2,
    SoulCard = 3,
    Item = 4,
    Formation = 5,
    Pet = 6,
}
