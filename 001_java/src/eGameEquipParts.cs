/// <summary>
/// Equip.equip_parts named by the stat each part gives (the equip review's label): weapon ATK,
/// armor DEF, blood jade HP, as in eEquipBodyPart.
/// </summary>
public enum eGameEquipParts
{
    ATK = eEquipBodyPart.BODYPART_WEAPON,
    DEF = eEquipBodyPart.BODYPART_ARMOR,
    HP = eEquipBodyPart.BODYPART_JEWEL,
}
