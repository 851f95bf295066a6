/// <summary>
/// Property ids of the equipment and soul-card property slots (PropertyTypeData.propertyTypeID)
/// that Partner sums: the ids of PropertyTypeDefine (HIT 1 .. CRIT 4 as in ePropertyType and
/// EquipItemProxy, ATT_APM_PLUS 18, DAMAGE_REDUCTION 19).
/// </summary>
public enum SoulCardPropertyType
{
    Hit = 1,
    Dodge = 2,
    Block = 3,
    Crit = 4,
    AttackIncrease = 18,
    DamageReduce = 19,
}
