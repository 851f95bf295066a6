/// <summary>
/// The values are bit flags and can be combined, for example Weapon | Useing = 9.
/// </summary>
public enum eDataTypeFlags
{
    Weapon = 1 << 0,
    Armor = 1 << 1,
    BloodJade = 1 << 2,
    Useing = 1 << 3,
    Unused = 1 << 4
}
