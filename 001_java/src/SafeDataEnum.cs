/// <summary>
/// SafeManager keys of the colosseum screens, by name (ToString()).
/// </summary>
public enum SafeDataEnum
{
    ColosseumSelectTarget,      //the player chosen to challenge (set by ColosseumDetailBtnLogic)
    ColosseumPayType,           //how the challenge is paid (byte, read by ColosseumSendFightingTarget)
    ColosseumRankUpgrade,       //the rank went up in the last challenge
}
