/// <summary>
/// QualityTypeData.qualityTypeID of the soul card qualities the soul card list labels its quality
/// buttons with: the eCardQuality numbers.
/// </summary>
public enum Soul_Card_Quality
{
    D = eCardQuality.D,
    C = eCardQuality.C,
    B = eCardQuality.B,
    A = eCardQuality.A,
    S = eCardQuality.S,
}
