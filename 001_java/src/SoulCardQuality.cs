/// <summary>
/// The two top soul card qualities (QualityTypeData.qualityTypeID of a soul card), as eCardQuality
/// A and S: the ones shared when won. A legend card can still be woken up; a supreme one is the last.
/// </summary>
public enum SoulCardQuality
{
    FireSpirit = eCardQuality.A,
    HolyGhost = eCardQuality.S,
    Legend = FireSpirit,
    Supreme = HolyGhost,
}
