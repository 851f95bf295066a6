//灵魂页面
public enum eSoulPageType
{
    None = -1,
    DrawCard = 0,
    EquipSoulCard = 1,
    StrengthenSoulCard = 2,
    SellSoulCard = 3,
    ComboPreview = 4,
    /// <summary>
    /// MAX (5) equals the number of pages from DrawCard to ComboPreview.
    /// </summary>
    MAX = 5,
}
