//道具類型旗標
public enum eItemTypeFlags
{
    /// <summary>
    /// One bit per kind, so several kinds can be combined in one mask, e.g. Equip | Item = 5.
    /// </summary>
    Equip       = 1 << 0,
    SoulCard    = 1 << 1,
    Item        = 1 << 2,
    Partner     = 1 << 3,

    /// <summary>
    /// The value items are items of their own, named by their item id (as in
    /// Evnenia_Data_Constant.ITEMID_*); DataModule keeps their amounts through these.
    /// </summary>
    money               = 500001,
    ecoin               = 500002,
    soulStone           = 500003,
    energy              = 500004,
    spiritPower         = 500005,
    activeBoll          = 500006,
    prestige            = 500008,
    soulCardFragment    = 500024,
}
