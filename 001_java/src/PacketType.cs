/// <summary>
/// Names every message code as a 16-bit short, so any value must fit within -32768 to 32767; the
/// highest here is 22013. Codes are grouped by feature in blocks of a thousand: account codes from
/// 0 to 10, login and initial state from 1001, then one block per feature from 2001 upward. Each
/// member carries an explicit value, so line order decides no number, and several members are
/// listed out of numeric order. Most requests have a response one code higher, but the exceptions
/// noted below mean any pairing has to be read from the numbers.
/// </summary>
public enum PacketType : short
{

    //PC
    GamePacket = 0,			//N/A
    /// <summary>
    /// By name, AccountLoginPacket 1 pairs with AccountLoginResPacket at 10, and
    /// AccountClientInfoLoginPacket 9 pairs with AccountClientInfoLoginResPacket at 2. Codes 3 to 8
    /// run as odd request and even response, and every number from 0 to 10 is taken.
    /// </summary>
    AccountLoginPacket = 1,	//帳號登入要求
    AccountLoginResPacket = 10,//帳號登入要求
    ServerLoginNotificationPacket = 3,//收到目前狀態是否查詢關閉
    ServerLoginNotificationResPacket = 4,//收到目前狀態是否查詢關閉之回應
    BundleAccountPacket = 5,			//添加帳號
    BundleAccountResPacket = 6,			//添加帳號之回應
    ChangeAccountPacket = 7,			//切換帳號
    ChangeAccountResPacket = 8,			//切換帳號之回應
    AccountClientInfoLoginPacket = 9,	//本地的帳密登入
    AccountClientInfoLoginResPacket = 2,//本地的帳密登入之回應
    //PC

    //PS
    LoginPacket = 1001,                 //登入要求
    /// <summary>
    /// Apart from the pairs 1022/1023, 1024/1025 and 1026/1027, each code in this block stands
    /// alone. 1030 and 1033 carry response names with no request member beside them.
    /// </summary>
    LoginFailedPacket = 1002,           //登入失敗
    PlayerInitPacket = 1003,            //玩家基本資料
    EquipInitPacket = 1004,             //裝備資料
    SoulCardInitPacket = 1005,          //魂卡資料
    ItemInitPacket = 1006,              //道具資料
    PartnerInitPacket = 1007,           //夥伴的所有資料
    LineupInitPacket = 1008,            //陣形資訊
    WuYingReportInitPacket = 1009,      //最近五條戰報
    WuYingStatePacket = 1010,			//無盡戰區狀態
    DrawSoulCardStatePacket = 1011,     //所剩時間
    HomePageFunctionInitPacket = 1012,  //新功能旗標
    GameFunctionInitPacket = 1013,      //遊戲功能初始化旗標
    TianMingInitPacket = 1014,          //天命戰記初始化
    FuMoBossInitPacket = 1015,          //伏魔世界Boss資料
    RecoveryConnectionPacket = 1016,    //會有此封包就是發生的斷線
    FriendSystemInitPacket = 1017,      //好友系統初始化資訊
    LoginBounsPacket = 1018,            //登入獎勵
    ReceiveLoginBounsPacket = 1019,     //獎勵已被領取
    WuYingTimeStatePacket = 1020,       //無盡戰區時間狀態
    FuMoTimeStatePacket = 1021,         //伏魔時間狀態
    SetUserNamePacket = 1022,           //玩家改名
    SetUserNameResPacket = 1023,        //玩家改名之回應
    SetTeachingProgressPacket = 1024,   //強制教學之進度設定
    SetTeachingProgressResPacket = 1025,//強制教學之進度設定之回應
	ReSetAccountPacket = 1026,//因log被登出,所以要重新error切換帳戶的狀態
    ReSetAccountResPacket = 1027,
    /// <summary>
    /// No member holds 1028; casting 1028 to PacketType still succeeds in C# and gives an unnamed
    /// value, for which Enum.IsDefined returns false.
    /// </summary>
    FormationInitPacket = 1029,
    GameFunctionResPacket = 1030,
	GameErrorPacket=1031,
	FuYingLoginPacket = 1032,
	FightingRpSwitchResPacket=1033,   //判斷是否看新戰鬥系統的播放
    //PS

    StoryRequestPacket = 2001,          //天命戰記
    /// <summary>
    /// Several names here, such as StoryResponsePacket, StoryResultRequestResPacket and
    /// StoryMulitRequestResPacket, are also the packet classes that ITianMingService holds as
    /// properties.
    /// </summary>
    StoryResponsePacket = 2002,
    NextBattleRequestPacket = 2003,
    /// <summary>
    /// 2003 to 2005 stand alone. From 2006 the parity flips: each request is on an even code and
    /// its response on the next odd one, as in 2006/2007, 2008/2009 and 2010/2011.
    /// </summary>
    PVEDataPacket = 2004,
    StageResultPacket = 2005,
    StoryResultRequestPacket = 2006,	//進入挑戰章節
    StoryResultRequestResPacket = 2007,
    ChapterLimitListRequestPacket = 2008,	//章節章節列表
    ChapterLimitListRequestResPacket = 2009,
    StoryMulitRequestPacket = 2010,
    StoryMulitRequestResPacket = 2011,

    ChangeEquipPacket = 3001,			//C/S:更換裝備
    SellItemPacket = 3002,				//C/S:出售裝備
    ChangeLineupPacket = 3003,			//C/S:更換陣形
    UseItemPacket = 3004,				//C/S:使用道具
    PartnerGiftPacket = 3005,			//C/S:魂與情誼
    PartnerGiftResPacket = 3006,
    /// <summary>
    /// The responses to 3001 to 3004 sit at 3007 to 3010 in a different order. ChangeLineupPacket
    /// 3003 comes before UseItemPacket 3004, yet UseItemResPacket is 3009 and ChangeLineupResPacket
    /// is 3010.
    /// </summary>
    ChangeEquipResPacket = 3007,
    SellItemResPacket = 3008,
    UseItemResPacket = 3009,
    ChangeLineupResPacket = 3010,
    ChangePlayerIconPacket = 3011,      //C/S:變更玩家頭像
    ChangePlayerIconResPacket = 3012,
    RequestSpecialStorePacket = 3013,	//C/S:
    RequestSpecialStoreResPacket = 3014,
    BuySpecialStoreProductPacket = 3015,//C/S:
    BuySpecialStoreProductResPacket = 3016,
    RequestTrainingTripStatePacket = 3017, //請求修道狀態
    RequestTrainingTripStateResPacket = 3018,
    TrainingTripPacket = 3019,			//請求開始修道
    TrainingTripResPacket = 3020,
    TimingGetActionPointPacket = 3021,	//每十分鐘回復一次AP
    TimingGetActionPointResPacket = 3022,
    ChatRoomPacket = 3023,
    /// <summary>
    /// This response and GetProductsLeadRewardRes at 3030 drop the usual ResPacket suffix, as do
    /// 11022, 11024, 11026, 14018 and 14020, so a search for ResPacket alone misses them.
    /// </summary>
    ChatRoomPacketRes = 3024,
	RequestSpecialStoreCostCoinPacket = 3025,
	RequestSpecialStoreCostCoinResPacket = 3026,
    ProductsLeadPacket = 3027,
    ProductsLeadResPacket = 3028,
    GetProductsLeadReward = 3029,
    GetProductsLeadRewardRes = 3030,

    EnchEquipPacket = 4001,             //C/S:裝備強化
    EnchEquipResPacket = 4002,
    EvoEquipPacket = 4003,              //C/S:裝備蛻變
    EvoEquipResPacket = 4004,
    EvoRepercentPacket = 4005,          //C/S:洗鍊
    EvoRepercentResPacket = 4006,

    WuYingRankingListPacket = 5001,     //C/S:無盡戰區排行榜
    WuYingRankingListResPacket = 5002,
    WuYingRevengeListPacket = 5003,     //C/S:無盡戰區復仇列表
    WuYingRevengeListResPacket = 5004,
    WuYingPlayerDeitalPacket = 5005,    //C/S:無盡戰區挑戰資訊
    WuYingPlayerDeitalResPacket = 5006,
    WuYingChallengePacket = 5007,       //C/S:無盡戰區挑戰要求
    WuYingRevengePacket = 5008,			//C/S:無盡戰區復仇要求
    /// <summary>
    /// Two requests, challenge at 5007 and revenge at 5008, come before this single response name
    /// at 5009. The report pair that follows flips to an even request at 5010 and an odd response
    /// at 5011.
    /// </summary>
    WuYingChallengeResPacket = 5009,
    WuYingReportPacket = 5010,			//C/S:無盡戰區戰報
    WuYingReportResPacket = 5011,
    /// <summary>
    /// 5012, like 5015, has no response member in this block; its name matches the packet class
    /// that IWuYingService holds.
    /// </summary>
    WuYingPvPDataPacket = 5012,			//PVP戰役初始化
    WuYingTopListPacket = 5013,			//排行榜前10名
    WuYingTopListResPacket = 5014,
	WuYingStateDataPacket = 5015,		//啟動或關閉PVP

    DrawSoulCardPacket = 6001,          //C/S:魂卡抽取
    DrawSoulCardResPacket = 6002,
    /// <summary>
    /// 6003 and 6010 have no response members, and no member holds 6019 or 6020, so the block
    /// resumes at 6021.
    /// </summary>
    DrawSoulCardWithItemPacket = 6003,  //C/S:卡片卷使用
    ActivateSoulCardPacket = 6004,      //C/S:魂卡啟動
    ActivateSoulCardResPacket = 6005,
    WakeupSoulCardPacket = 6006,
    WakeupSoulCardResPacket = 6007,
    SellSoulCardPacket = 6008,          //C/S:魂卡賣卡
    SellSoulCardResPacket = 6009,
    CollectSoulCardAmountPacket = 6010, //總魂卡碎塊/組合技碎塊
    CollectSoulCardListPacket = 6011,
    CollectSoulCardListResPacket = 6012,
    CollectComboSkillListPacket = 6013,
    CollectComboSkillListResPacket = 6014,
    ChangeSoulCardRequestPacket = 6015,
    ChangeSoulCardRequestResPacket = 6016,
    ChangeSoulCardPacket = 6017,
    ChangeSoulCardResPacket = 6018,
    NextFreeDrawTimeRequestPacket = 6021,
    NextFreeDrawTimeResPacket = 6022,
    ActivateNumericalValueSavePacket = 6023,
    ActivateNumericalValueSaveResPacket = 6024,

    ChangeComboSkillPacket = 7001,      // 魂卡 - 標記連段組合
    ChangeComboSkillResPacket = 7002,

    GetSectionProgressByChapterIDPacket = 8001, // 關卡一開始進入時授權
    /// <summary>
    /// The response names at 8002 and 8004 match the packet classes that ITianMingService takes in
    /// its progress Add and Get methods.
    /// </summary>
    GetSectionProgressByChapterIDResPacket = 8002,
    GetChapterProgressByStoryIDPacket = 8003,//取得目前在哪個章節
    GetChapterProgressByStoryIDResPacket = 8004,

    GetStoryState = 8005,               //開啟天命戰記選單

    ExtendPackSpacePacket = 9001,       // 擴展包裹
    ExtendPackSpaceResPacket = 9002,

    FuMoEncounterPacket = 10001,        // 伏魔世界遇上人物
    FuMoEncounterResPacket = 10002,
    FuMoSystemStatePacket = 10003,      // 伏魔世界 - 判斷系統狀態
    FuMoSystemStateResPacket = 10004,
    FuMoSupportListPacket = 10005,      // 伏魔世界 - 判斷清單-助陣
    FuMoSupportListResPacket = 10006,
    FuMoFriendListPacket = 10007,       // 伏魔世界 - 判斷清單-好友
    FuMoFriendListResPacket = 10008,
    FuMoGlobalListPacket = 10009,       // 伏魔世界 - 判斷清單-全區
    FuMoGlobalListResPacket = 10010,
    FuMoKillRewardPacket = 10011,       // 伏魔世界 - 挑戰獎勵
    FuMoKillRewardResPacket = 10012,
    FuMoPublicBossPacket = 10013,       // 伏魔世界 - 擊殺BOSS時公佈資料
    FuMoPublicBossResPacket = 10014,
    FuMoRepRankingListPacket = 10015,   // 伏魔世界 - 排行名次列表
    FuMoRepRankingListResPacket = 10016,
    FuMoRepRewardStatusPacket = 10017,  // 伏魔世界 - 獎勵狀態查詢
    FuMoRepRewardStatusResPacket = 10018,
    FuMoRepRewardPacket = 10019,        // 伏魔世界 - 領取獎勵
    FuMoRepRewardResPacket = 10020,
    FuMoChallengePacket = 10021,        // 伏魔世界 - 確認挑戰
    FuMoChallengeResPacket = 10022,
    FuMoSelfRaningPacket = 10023,       // 伏魔世界 - 自己的聲望
    FuMoSelfRaningResPacket = 10024,
    FuMoRepTop10Packet = 10025,         // 伏魔世界 - 聲望前十
    FuMoRepTop10ResPacket = 10026,
    FuMoGlobalListNextRefreshTimePacket = 10027,// 伏魔世界 - 全地區列表下一次刷新時間是多少
    FuMoGlobalListNextRefreshTimeResPacket = 10028,

    FriendListPacket = 11001,           // 好友擴充 - 取得好友
    FriendListResPacket = 11002,
    FriendFindPacket = 11003,           // 好友擴充 - 尋找好友
    FriendFindResPacket = 11004,
    FriendAskToJoinPacket = 11005,      // 好友擴充 - 邀請好友
    FriendAskToJoinResPacket = 11006,
    FriendDeletePacket = 11007,         // 好友擴充 - 刪除好友
    FriendDeleteResPacket = 11008,
    FriendSharedRewardPacket = 11009,   // 好友擴充 - 請求分享獎勵
    FriendSharedRewardResPacket = 11010,
    FriendLoginRewardPacket = 11011,    // 好友擴充 - 登入獎勵
    FriendLoginRewardResPacket = 11012,
    FriendJoinInviteCodePacket = 11013, // 好友擴充 - 輸入好友邀請代碼
    FriendJoinInviteCodeResPacket = 11014,
    FriendShareSuccessPacket = 11015,   // 好友擴充 - 判斷是否有分享成功
    FriendShareSuccessResPacket = 11016,
    FriendRewordStatePacket = 11017,    // 好友擴充 - 判斷獎勵狀態
    FriendRewordStateResPacket = 11018,

    SoulCardShardRewardPacket = 11019,  // 好友贈予的魂卡碎片體力值
    SoulCardShardRewardResPacket = 11020,
    LineFriendListPacket = 11021,
    LineFriendListPacketRes = 11022,
    LineFriendInvitePacket =11023,
    LineFriendInvitePacketRes =11024,
    LineFriendGiftPacket = 11025,
    LineFriendGiftPacketRes = 11026,

    MailGetListPacket = 12001,          // 取得信箱
    MailGetListResPacket = 12002,
    MailFriendResultPacket = 12003,     // 操作信箱
    MailFriendResultResPacket = 12004,
    MailOpenParcelPacket = 12005,       // 領取信箱附件
    MailOpenParcelResPacket = 12006,
    MailDeletePacket = 12007,           // 刪除郵件
    MailDeleteResPacket = 12008,
    MailNumberOfUnreadPacket = 12009,   // 未讀數量
    MailNumberOfUnreadResPacket = 12010,

    CorrectionTimePacket = 13001,       // 校正時間
    CorrectionTimeResPacket = 13002,
    MarqueesInfoPacket = 13003,         // 跑馬燈

    StoreProductListVersionPacket = 14001,  //請求商品列表版本號
    StoreProductListVersionResPacket = 14002,
    StoreProductListPacket = 14003,         //請求商品列表
    StoreProductListResPacket = 14004,
    PurchaseProductPacket = 14005,          //請求購買商品
    PurchaseProductResPacket = 14006,
    EnterStoreSerialNumberPacket = 14007,   //請求輸入商店序號
    EnterStoreSerialNumberResPacket = 14008,
    /// <summary>
    /// No member holds 14009 or 14010, so the month card pairs begin at 14011.
    /// </summary>
    GetMonthCardDeitalPacket = 14011,
    GetMonthCardDeitalResPacket = 14012,
    GetMonthCardProductPacket = 14013,
    GetMonthCardProductResPacket = 14014,
    GetMonthCardStatePacket = 14015,        // 月卡
    GetMonthCardStateResPacket = 14016,
    HamiGiftCheckPacket = 14017,
    HamiGiftCheckPacketRes = 14018,
    HamiCheckOverPacket = 14019,
    HamiCheckOverPacketRes = 14020,

    /// <summary>
    /// 15001 is the only code in its block and has no response member.
    /// </summary>
    BroadcastPacket = 15001,					//廣播訊息

    AchievementFollowedListPacket = 16001,      //功績資訊的同步
    AchievementFollowedListResPacket = 16002,	
    LineShowOffPacket = 16005,                  //LINE炫耀
    LineShowOffResPacket = 16006,
    /// <summary>
    /// 17001 sits between 16006 and 16003 in line order. The 16xxx values run 16001, 16002, 16005,
    /// 16006, 16003, 16004, so check all of them before adding a new one.
    /// </summary>
    AchievementAboutBattlePacket = 17001,       // 功績達成進行同步
    AchievementRewardPacket = 16003,            // 功績獎勵領取
    AchievementRewardResPacket = 16004,

    InviteFBFriendsCountPacket     = 18001,
    InviteFBFriendsCountResPacket  = 18002,
    InviteFBFriendsDataPacket      = 18003,
    InviteFBFriendsDataResPacket   = 18004,
    InviteFBFriendsPacket          = 18005,
    InviteFBFriendsResPacket       = 18006,
    CheckHomePageBannerVersionPacket = 19001,   //Bennar已經不再使用此封包了,但還是必須個客戶端作回應
    CheckHomePageBannerVersionResPacket = 19002,//Bennar已經不再使用此封包了,但還是必須個客戶端作回應
	GetEvaluationRewardPacket = 19003,
    GetEvaluationRewardResPacket = 19004,
	CheckFunctionStatePacket = 19005,
    CheckFunctionStateResPacket = 19006,

    /// <summary>
    /// This block has no member at 20001 or 20002 and starts at 20003.
    /// </summary>
    CheckPingServerPacket = 20003,//詢問是斷線是因為自己wifi或網路方面有問題
    CheckPingServerResPacket = 20004,

    FormationStudyPacket = 21001,	
    FormationStudyResPacket = 21002,
    FormationEquipPacket = 21003,
    FormationEquipResPacket = 21004,

    /// <summary>
    /// 22013 comes first in line order but is the block's highest value, so after 22012 the next
    /// free code is 22014.
    /// </summary>
    FightingReplay = 22013,
    FuYingReplayPacket = 22001,
    FuYingReplayResPacket = 22002,
    FuYingChallengeApplyPacket = 22003,
    FuYingChallengeApplyResPacket = 22004,
    FuYingSelfListPacket = 22005,
    FuYingSelfListResPacket = 22006,
    FuYingRewardPacket = 22007,
    FuYingRewardResPacket = 22008,
    FuYingWagerListPacket = 22009,
    FuYingWagerListResPacket = 22010,
    FuYingWagerActionPacket = 22011,
    FuYingWagerActionResPacket = 22012

}
