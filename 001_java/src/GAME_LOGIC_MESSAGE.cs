/// <summary>
/// Messages the response modules send to DataModule after applying a reply. The screens and
/// services listening on DataModule read them as eMsgCode numbers, so each is the eMsgCode member
/// of the same event; a message no eMsgCode member stands for has a code of its own, past them.
/// </summary>
public enum GAME_LOGIC_MESSAGE
{
    PARTNER_GIFT = eMsgCode.PartnerGiftForSkill,
    PARTNER_EXPGIFT = eMsgCode.PartnerGiftForExp,
    WUYING_PLAYER_DEITAL = eMsgCode.WuYingPlayerDeitalRes,
    WUYING_CHALLENGE = eMsgCode.WuYingChallengeRes,
    WUYING_RANKING_LIST = eMsgCode.WuYingRankingReady,
    WUYING_REVENGE_LIST = eMsgCode.WuYingRevengeReady,
    WUYING_TOP_LIST = eMsgCode.WuYingTopReady,
    WUYING_CHALLENGE_SUCCESS = eMsgCode.WuYingUpdateRankingList,
    WUYING_REPORT = eMsgCode.WuYingUpdateReportFinish,
    WUYING_PACKET = eMsgCode.WuYingChallengeState,
    ENCH_EQUIP = eMsgCode.EnchEquipRes,
    ENCH_EQUIP_FAIL = eMsgCode.EnchEquipError,
    EVO_EQUIP = eMsgCode.EvoEquipRes,
    EVO_REPERCENT = eMsgCode.EvoRepercentRes,
    GET_TIANMING_CHAPTER_PROGRESS = eMsgCode.TianMingProgressChapterReady,
    GET_TIANMING_SECTION_PROGRESS = eMsgCode.TianMingProgressSectionReady,
    CHANGE_LINEUP = eMsgCode.ChangeLineupRes,
    SELL_ITEM = eMsgCode.SellItemRes,
    CHANGE_EQUIP = eMsgCode.ChangeEquipRes,
    HOME_PAGE_VERSION_REQUEST = eMsgCode.ActivityBannerUpdate,
    PRODUCTS_LEAD_REQUEST = eMsgCode.ProductsLeadUpdate,
    REQUEST_SPECIALSTORE_COST_ECOIN = eMsgCode.RequestSpecialStoreCostCoin,
    CATCOIN_IS_NULL_FUNCCANTU = eMsgCode.RequestSpecialStoreCostCoinVipLaking,
    TIMING_GET_ACTION = eMsgCode.ActivityForActBouns,
    LINE_SHOWOFF = eMsgCode.ShowOffResPacketReceive,
    NEW_GUIDE_REDCOUNT_UPDATE = eMsgCode.UpdateHomePageMessageCount,

    // DeadlineService reads the chapter limit reply under this code and answers with
    // eMsgCode.ChapterLimitListRequestReady, so the two must differ.
    CHAPTER_LIMIT_LIST_REQUEST = 20500,
}
