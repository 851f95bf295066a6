/// <summary>
/// Equip quality (QualityTypeData.qualityTypeID of an equip), named by grade as eEquipQuality F..A:
/// white, white, green, blue, purple and gold.
/// </summary>
public enum CardQuality
{
    EqualSoul = eEquipQuality.F,
    FireSoul = eEquipQuality.E,
    WindSoul = eEquipQuality.D,
    WaterSoul = eEquipQuality.C,
    FireSpirit = eEquipQuality.B,
    HolyGhost = eEquipQuality.A,
}
