/// <summary>
/// The tab buttons of the equip strengthen title; the click handler reads each value back as an
/// eRoleEquipSelectedType.
/// </summary>
public enum eRoleSelectedType
{
    Weapon = eRoleEquipSelectedType.Weapon,
    Armour = eRoleEquipSelectedType.Armor,
    Jade = eRoleEquipSelectedType.BloodJade,
    All = eRoleEquipSelectedType.All,
}
