/// <summary>
/// Message codes the commands, screens and services broadcast to each other. Where the same message
/// is also sent or handled under an eMsgCode name (or its raw number), the code equals that member;
/// the others, which only this class names, have codes of their own above the eMsgCode range.
/// </summary>
public static class MsgCode
{
    // FuMo
    public const int MSG_FUMO_ENCOUNTER_SUCCESS = (int)eMsgCode.FuMoEncounterFinish;
    public const int MSG_FUMO_CHALLENGE_SUCCESS = (int)eMsgCode.FuMoChallengeFinish;
    /// <summary>Opens (true) or closes (false) the FuMo boss camera.</summary>
    public const int MSG_CODE_FUMO_CLOSE_OPEN_CAMERA = (int)eMsgCode.FuMoBoss3DCamera;
    /// <summary>Not enough of an item: offers its refill (args: int item ID, int needed, int held,
    /// string command to run after the refill), as GUIConsumedItemModule reads it.</summary>
    public const int MSG_CODE_ITEM_NOT_EOUGH = (int)eMsgCode.SHOW_CONSUMED_MSG;
    public const int MSG_FUMO_RESET_LOADING = 901;
    public const int MSG_FUMO_RESET_CLOSE_CAMERA = 902;

    // WuYing
    public const int MSG_WUYING_PLAYER_DETAIL_SUC = (int)eMsgCode.WuYingPlayerDeitalRes;

    // FuYing
    /// <summary>A FuYing notice: the server broadcast (args: byte eBroadcastType, int status, long time),
    /// whose FuYing types FuYingService reads (DataModuleConstant.FUYING_MSG_TYPE).</summary>
    public const int FUYING_MSG_INFORM = (int)eMsgCode.Broadcast;
    /// <summary>A FuYing page finished loading its views.</summary>
    public const int MESSAGE_LOAD_UI_DONE = 904;

    // Cat trade
    public const int MSG_CODE_CLOSE_CAT_TRADE_BUY_MSG = (int)eMsgCode.CatBuyMsgClosed;
    public const int MSG_CODE_CLOSE_CAT_TRADE_ERROR_MSG = (int)eMsgCode.CatErrorMessageClosed;

    // Formation
    /// <summary>Closes the formation room's advice panel.</summary>
    public const int MSG_FORMATION_CLOSE_SHOW_ADVISE = 905;

    // Guide
    /// <summary>A returning player passed the guide check; the chapter partner flow goes on.</summary>
    public const int MSG_GUI_CHAPTER_USED_PARTNER_EXCHANGE = 906;

    // Equip strengthen detail
    public const int LST_Equip_All = 907;
    public const int ST_LocalStorage = 908;

    // Facebook
    public const int FB_BindingAccount = (int)eMsgCode.FB_BindingAccount;
    public const int FB_ShowUnInviteFriendListView = 909;
}
