/// <summary>
/// Item quality colours by QualityTypeData.qualityTypeID: 5 is yellow (eEquipQuality.A, see
/// Evnenia_Base_Display.GetEquipQualityColor); red is the tier above it.
/// </summary>
public enum eItemQuality
{
    YELLOW = eEquipQuality.A,
    RED = 6,
}
