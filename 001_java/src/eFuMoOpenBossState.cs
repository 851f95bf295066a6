/// <summary>
/// FuMoPublicBossPacket.publicType the boss info page sends when the owner publishes the boss: to
/// every player (eFuMoPublicType.Public2TA; UI_FuMo_PublicBoss2Friend sends Public2Friend).
/// </summary>
public enum eFuMoOpenBossState : sbyte
{
    Announce = eFuMoPublicType.Public2TA,
}
