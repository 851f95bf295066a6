/// <summary>
/// PVE is 0 and is therefore the default value of an unset field.
/// </summary>
public enum FightingType
{
    PVE,
    PVP,
    FUMO,
    PVPFuYing,
    // Older names the fight code still uses: a normal fight is the PVE story fight, a boss fight
    // the FuMo boss fight.
    NORMAL = PVE,
    BOSS = FUMO,
}
