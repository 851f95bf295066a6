/// <summary>
/// FuMoChallengeResPacket.winLose when the challenge is refused; negative, apart from the fight
/// outcomes of eFuMoChallengeType.
/// </summary>
public enum eFuMoChallengeErrorCode
{
    _ITEM_NOT_ENOUGH = -1,
    _FUMO_ALLREADY_DEAD = -2,
}
