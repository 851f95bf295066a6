/// <summary>
/// Equipment ordering keys; None is -1 and MAX equals eight, the key count.
/// </summary>
public enum Enum_Equip_Order
{
    None = -1,
    MainType,
    GetOrder,
    Quality,
    Hit,
    Critical,
    Dodge,
    Block,
    StrengthenLV,
    MAX,
}
