/// <summary>
/// QualityTypeData.qualityTypeID of the soul card qualities (the collection's quality tabs and
/// their labels): the eCardQuality numbers, ALL being no quality.
/// </summary>
public enum eQualityTypeId
{
    ALL = eCardQuality.All,
    D = eCardQuality.D,
    C = eCardQuality.C,
    B = eCardQuality.B,
    A = eCardQuality.A,
    S = eCardQuality.S,
}
