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
}
