/// <summary>
/// EquipBaseData.parts / Equip.equip_parts: 0 weapon, 1 armor, 2 blood jade (the jewel), the
/// order of the part bits of eDataTypeFlags (Weapon, Armor, BloodJade).
/// </summary>
public enum eEquipBodyPart
{
    BODYPART_WEAPON = 0,
    BODYPART_ARMOR = 1,
    BODYPART_JEWEL = 2,
}
