/// <summary>
/// The equip slot a tab of the role equip title shows: each is also the partner's pack_equip_id
/// slot and the index of its button in the title's object list.
/// </summary>
public enum eEquipSortType
{
    None = eRoleEquipSelectedType.None,
    Weapon = eRoleEquipSelectedType.Weapon,
    Armor = eRoleEquipSelectedType.Armor,
    Shield = eRoleEquipSelectedType.BloodJade,   //the blood jade slot
}
