/// <summary>
/// PVE is 0 and is therefore the default value of an unset field.
/// </summary>
public enum FightingType
{
    PVE,
    PVP,
    FUMO,
    PVPFuYing,
}
