/// <summary>
/// Enum with one member, God, set to 0.
/// </summary>
public enum eRace
{
    God = 0,
}
