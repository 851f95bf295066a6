/// <summary>
/// Soul card ordering keys; None is -1 and Max equals eight, the key count.
/// </summary>
public enum Enum_SoulCard_Order
{
    None = -1,
    InHand,
    ID,
    Hp,
    Atk,
    Def,
    MaxHp,
    MaxAtk,
    MaxDef,
    Max,
}
