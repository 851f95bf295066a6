/// <summary>
/// Bag kinds of a sold goods (SellItemPacket.type) and equip slots of a partner
/// (ChangeEquipPacket.part): the numbers of eItemType.
/// </summary>
public enum ePackType
{
    WEAPON = eItemType.Weapon,
    ARMOR = eItemType.Armor,
    ACCESSORY = eItemType.BloodJade,
    SOUL = eItemType.SoulCard,
    ITEM = eItemType.Item,
}
