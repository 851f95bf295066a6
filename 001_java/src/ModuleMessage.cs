/// <summary>
/// Message codes the services send and read through DataModule. Each is the code of the same
/// message elsewhere (eMsgCode, or the reply code PacketResponseModule sends), so the screens that
/// listen under those names receive them.
/// </summary>
public static class ModuleMessage
{
    /// <summary>Every login packet has arrived (LoginModule sends PlayerInit).</summary>
    public const int login_response = (int)eMsgCode.PlayerInit;

    /// <summary>Payload (error_code[, addExp, study formation, its id, level-up formation, its id]).</summary>
    public const int formation_add_exp_response = (int)eMsgCode.FormationAddExp;

    /// <summary>Payload (error_code[, formation id]).</summary>
    public const int equip_formation_response = (int)eMsgCode.FormationEquip;

    /// <summary>The free repercent (refresh) counts were reset.</summary>
    public const int On_RefreshCostsUpdate = (int)eMsgCode.RefreshFreeRepercentAmount;

    /// <summary>The chapter limit list reply, payload (ChapterLimitListRequestResPacket).</summary>
    public const int OnChapterLimitListRequestResHandle = (int)GAME_LOGIC_MESSAGE.CHAPTER_LIMIT_LIST_REQUEST;

    /// <summary>DeadlineService has rebuilt the day's chapter limits.</summary>
    public const int OnDeadlineSetDataHandle = (int)eMsgCode.ChapterLimitListRequestReady;

    /// <summary>A server broadcast, payload (type, id, time); DailyReset is one type.</summary>
    public const int OnWSServerDailyReset = (int)eMsgCode.Broadcast;

    /// <summary>The cat trader's list came, payload (errorCode[, useItemID]).</summary>
    public const int OnRequestSpecialStore = (int)eMsgCode.CatRefreshItemList;

    /// <summary>A cat trader purchase answered, payload (error_code, productID, stillNeedSupplyECoinCount).</summary>
    public const int OnBuySpecialStoreProduct = (int)eMsgCode.CatBuyItem;

    /// <summary>The cat trader's dialog closed.</summary>
    public const int OnCatTradeDialogClose = (int)eMsgCode.CatCloseDialog;

    /// <summary>
    /// An anniversary reward was received, payload (day). No eMsgCode names it and nothing in the
    /// client sends it yet, so it takes a code of its own, past eMsgCode's.
    /// </summary>
    public const int anniversary_receive_response = 10001;
}
