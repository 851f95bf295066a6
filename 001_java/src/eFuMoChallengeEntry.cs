/// <summary>
/// Where a FuMo challenge was started from, so its OK button returns there (FuMoChallengeOKButtonLogic).
/// Values above 0 are recorded (FuMoHuntButtonLogic); the friends' forest is 1, the global one 2.
/// </summary>
public enum eFuMoChallengeEntry
{
    _FUMO_LIN = 1,
    _TD_FUMO_LIN = 2,
}
