public enum eOtherSettings
{
    /// <summary>
    /// Values start at 0 and count up until an explicit value resets the count.
    /// </summary>
    GIFT_ECOINS_COST,           /// 贈予魔力1夥伴的價格
    MEX_MOMENTUM,               /// 夥伴的基本最大氣勢
    GOOD_FRIEND_LOGIN_REWARD,   /// 贈予友情獎勵
    SHARE_REWARD,               /// 分享的獎勵
    MAX_SHARE_REWARD_TIMES,     /// 每天最多領取的次數分享獎勵
    MAX_FRIEND_LOGIN_REWARD_TIMES,/// 每天最多領取的次數友情獎勵
    MAX_PLAYER_ENERGY,          /// 體力上限
    MAX_SPIRIT_POWER,           /// 精神力上限
    WUYING_WINNER_ACTIVE_BOLL,  /// 五英首勝主動獎勵: 最小亂數值:min / 最大亂數值:max / 每次亂數值增減:minimum / 首勝機率:rate / id:ID
    WUYING_LOSER_ACTIVE_BOLL,   /// 五英首敗主動獎勵: 最小亂數值:min / 最大亂數值:max / 每次亂數值增減:minimum / 首勝機率:rate / id:ID
    /// 付魔貼文 START
    FB_POST_CARD_LIMIT,         /// 每天最多分享次數
    FB_POST_CARD_REWARD,        /// 每張付魔貼文有可能發生掉承和奬勵
    /// 付魔貼文 END

    MAX_FRIEND_AMOUNT,          /// 好友人數上限
    RESET_LEVEL_LIMIT,
    HAVE_MAIL_LIMIT,
    /// <summary>
    /// The explicit value 16 sets this entry and the count goes on from it: INVATE_FRIEND_LIMIT is
    /// 17 and SPECIAL_STORE_ITEM_LIMIT is 18.
    /// </summary>
    SAMSUNG_ECOIN_AMOUNT = 16,       //Samsung獎勵

    INVATE_FRIEND_LIMIT,        // 被邀請回邀請奬勵次數上限  2014/05/08
    SPECIAL_STORE_ITEM_LIMIT,   //特別商城物品儎存數量

    /// <summary>
    /// This entry follows at 19, so RESET_FUMO_GLOBAL_LIST_USE_ECOIN is 20.
    /// </summary>
    RECORVER_ENERGY_TIME,       // 每多久會恢復體力
    RESET_FUMO_GLOBAL_LIST_USE_ECOIN,   //付魔重置大眾傷害排行榜需要耗費魔力
    /// <summary>
    /// 五英挑戦上限下注限制
    /// </summary>
    FUYING_WAGER_AMOUNT = 22,
    FUYING_START_WAGER_TIME,

    CHANGE_NAME_ECOINS_COST = 26,//改名花費
    /// <summary>
    /// TIANMING_LVLDFCT_HARD follows at 32 and TIANMING_LVLDFCT_NORM at 33.
    /// </summary>
    CATTRADER_REFLASH_AFFINITY = 31,//招財貓刷新好感度次數

    TIANMING_LVLDFCT_HARD,//天命關卡區域
    TIANMING_LVLDFCT_NORM,//天命關卡區域

    LEVELUP_RECORVE_ENERGY = 35,//等級升級回復體力


    /// <summary>
    /// CHAT_ROOM_COST_NUM becomes 38; after 42, MONTHCARD_DAILY_ECOIN is 43 and
    /// CHAT_ROOM_NEED_LEVEL is 44.
    /// </summary>
    CHAT_ROOM_FREE_CUONT = 37,           //聊天室 前XX次免費發言
    CHAT_ROOM_COST_NUM,             //聊天室 花費X個魔力發一次言

    HOME_CAT_VIP_CONST = 42,                 //招財貓VIP花費ECOIN

    MONTHCARD_DAILY_ECOIN,              //月卡每天獲得的ECOIN
    CHAT_ROOM_NEED_LEVEL,               //聊天室 等級要求

    /// <summary>
    /// Both values are set explicitly, with a gap at 49, so neither depends on the entries above.
    /// </summary>
    LINE_SEND_GIFT_DAILY_NUM = 48, //line朋友贈送禮物的執行次數
    LINE_GET_GIFT_DAILY_NUM = 50, //line朋友領取禮物的執行次數
}
