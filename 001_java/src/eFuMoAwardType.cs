/// <summary>
/// The state of a FuMo reward tier (FuMoRepRewardStatusResPacket.status): not reached, ready to
/// claim, claimed (the home page marks a claimed tier 2 itself).
/// </summary>
public enum eFuMoAwardType
{
    HaveNotReceived = 1,
    AlreadyGet = 2,
}
