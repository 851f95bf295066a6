//角色來源
public enum eRoleEquipSelectedType
{
    None = -1,
    /// <summary>
    /// Weapon, Armor and BloodJade have the same values, 0 to 2, as in eItemType.
    /// </summary>
    Weapon = 0,
    Armor = 1,
    BloodJade = 2,
    All = 3,
}
