/// <summary>
/// Three stage kinds, PVP, PVE and BOSS, take the implicit values 0 to 2.
/// </summary>
public enum eStageType
{
    PVP,
    PVE,
    BOSS,
}
