/// <summary>
/// FuMoPublicBossPacket.publicType when the public boss is asked for by the client itself rather
/// than by a player's choice (eFuMoPublicType 0 and 1): after login, to learn the boss's state.
/// The field is signed; this source takes -1, outside the public types.
/// </summary>
public enum ePublicBossInitFromType : sbyte
{
    Login = -1,
}

/// <summary>
/// Module messages AchievementService reads, under their eMsgCode numbers.
/// </summary>
public enum eDataModuleMsgCode
{
    /// <summary>Every login packet has arrived.</summary>
    eInitPlayerInfo = eMsgCode.PlayerInit,
}

/// <summary>
/// The function a server broadcast (message 184) is about, in its first slot: eBroadcastType
/// numbers.
/// </summary>
public enum eFuncBitIndex : byte
{
    Achievement = eBroadcastType.ReachAchievement,
}
