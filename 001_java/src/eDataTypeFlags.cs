/// <summary>
/// The values are bit flags and can be combined, for example Weapon | Useing = 9.
/// </summary>
public enum eDataTypeFlags
{
    Weapon = 1 << 0,
    Armor = 1 << 1,
    BloodJade = 1 << 2,
    Useing = 1 << 3,
    Unused = 1 << 4,

    // The same bits under the names the services and screens use: the body part bits
    // (1 << equip_parts) and the source bits (on a partner, in the bag).
    Partner = Useing,
    Bag = Unused,
    OrderPartner = Useing,
    IsWearable = Unused,
    WAREHOUSE = Unused,
    INITIALIZE = Useing,
    IsWeapon = Weapon,
    IsArmor = Armor,
    IsShield = BloodJade,
    EquipNotInBA = Unused,
    EquipNotInBAIgnoreList = Unused,
    EquipNotMasterPartnerEquip = Unused,
    /// <summary>Every equipment in the bag, of every part.</summary>
    EquipInBag = Weapon | Armor | BloodJade | Unused,
    /// <summary>Every equipment, on partners or in the bag.</summary>
    Equip = Weapon | Armor | BloodJade | Useing | Unused,
    /// <summary>Soul cards: no equipment has this bit, GetEquips finds none for it.</summary>
    SoulCard = 1 << 5,
}
