/// <summary>
/// FuMoChallengeResPacket.winLose when the fight goes ahead: the fight's outcome for the player, 0 a
/// win and 1 a loss (FuMoBossStageModule reads 0 as the win). Errors are eFuMoChallengeErrorCode.
/// </summary>
public enum eFuMoChallengeType
{
    _FIRST_ATTACK = 0,
    _OTHER_ATTACK = 1,
}
