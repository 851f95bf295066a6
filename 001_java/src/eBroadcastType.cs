/// <summary>
/// These values are server broadcast codes and must match the server.
/// </summary>
public enum eBroadcastType
{
    FuMoFriend = 0,                 //伏魔有好友出現了
    WuYingOpenOrClose = 1,          //無窮開啟或關閉了
    FuMoOpenOrClose = 2,            //伏魔功啟或關閉了
    FuMoSelf = 3,                   //伏魔有自己出現了
    ReachAchievement = 4,           //XXXXXX成就達成資訊
    RecoverPower = 5,               //體力回復                                 
    WuYingHaveNewReport = 6,        //無盡戰區有新的戰報
    DailyReset = 7,                 //天命關卡與挑戰，商城購買內容更新
    MailNumberOfUnread = 8,         //未讀郵件數量
    StoreProductListVersionChange = 9, //商品列表有所變換
    FuYingRestartTime = 10,         //天命戰記重啟時間
    FuYingBattleListUpdate = 11,    //天命戰記戰會清單更新
    TianMingLvUpDate = 12,          //天命戰記等級提升換其文字顯示
    FuYingNewSeason = 13,			//天命戰記新賽季開始
    CloseServer = 14,				//伺服器關閉
    ComboSkillOpenSection = 15,		//有兩個組合技卡片已經達到開謝技能的需求
    StoreMonthCardBuy = 16,         //後台強制購買到月卡
    StoreFristIap = 17,             //後台強制購買禮包
    IsOpenReplay = 18,              // 是否是同意播放或觀看他人戰鬥

    // Not server codes: the module messages HomePageService sends and reads under these names,
    // numbered as the eMsgCode members the screens handle.
    UPDATAFUNCTIONEXCLAMATIO = eMsgCode.UpdateHomePageMessageCount, // a function badge changed
    UPDATEEXCLAMATIONINFO = eMsgCode.Broadcast,     // a server broadcast: (byte type, int id, long time)
    SAMSUNG_FINISH = eMsgCode.SamsungFinished,      // (error_code)
    TEACHINGTIP_CAST = eMsgCode.TeachingTips,       // (byte sub function, bool on)
    DOWNLOAD_FINISH = eMsgCode.ProductsLeadUpdate,  // the products lead icon is downloaded
    BANNER_DOWNLOAD = eMsgCode.ActivityBannerUpdate,
}
