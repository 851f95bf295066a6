/// <summary>
/// DataModule messages the FuMo and settings screens read, each under the code its sender uses
/// (FuMoResponseModule's numbers, MsgCode, eMsgMun, eDataPlaneSetting).
/// </summary>
public enum eGameMessage
{
    /// <summary>
    /// Values are taken from the senders' codes, not numbered here: renumbering eMsgCode or MsgCode
    /// moves these members with it, and two codes with one number make two members equal.
    /// </summary>
    ON_FUMO_BOSS_CALL = eMsgCode.FuMoPublicFinish,                      //FuMoResponseModule (111): the publish reply, (sbyte error_code)
    /// <summary>
    /// A switch over eGameMessage can't list two members of equal value, so this MsgCode-based code
    /// must differ from the eMsgCode ones here.
    /// </summary>
    ON_FUMO_BOSS_INFOPAGE_ACTIVE = MsgCode.MSG_CODE_FUMO_CLOSE_OPEN_CAMERA, //show (true) or hide (false) the 3D boss (UI_FuMo_BossOpenCamera, UI_FuMo_Challenge)
    ON_FUMO_REPORT_BTN = eMsgCode.FuMoBossInfoClose,                    //the boss's round attack info ended: close the info popup
    ON_FUMO_SINGLE_RANK = eMsgCode.FuMoSelfRaningFinish,                //FuMoResponseModule (117): the player's own ranking came
    ON_FUMO_SELF_RANK_RESET = eMsgCode.FuMoOpen,                        //FuMoService (119): the FuMo countdown target changed (reset)
    ON_FUMO_SingleRewardStatus_Received = eMsgCode.FuMoRepRewardStatusFinish, //FuMoResponseModule (113): the reward tiers' states came
    ON_FUMO_GET_REWARD = eMsgCode.FuMoRepRewardFinish,                  //FuMoResponseModule (114): a reward was claimed (fuMoRepRewardResPacket)
    SIX_FRAME_BOX_LIST_CLOSE = eMsgCode.ShowOffOver,                    //the reward box closed: show off the next item (Evnenia_Global_SixFrameReview's 269)
    OPEN_LINE_INVITE_READY = eMsgCode.BanShowOff,                       //sharing is not possible: no bound LINE account (QCommand.TopTab_DisableLineB)
    CENTER_WARINING_MSG = eMsgCode.Broadcast,                           //a server broadcast: (byte eBroadcastType, id, time)
    ReceiveID_Login_Verify = eMsgCode.ResetAccount,                     //the account reset was confirmed (eDataPlaneSetting.ReSetAccount)
}
