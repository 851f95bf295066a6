/// <summary>
/// Battle messages MemberData sends; each is the eMsgCode the stage modules handle for it.
/// </summary>
public enum GLOBALS
{
    TBattlePeek_ParterEnagyFull = (int)eMsgCode.FightingEnergyFull,
}
