/*
 * Builds the table of named client commands that other modules run by key, and gives those
 * commands access to shared services. Start first looks up the network module by name and stores
 * it. It then registers one command object per key in the inherited commandSystem. Each command is
 * built with this module as its argument, so it can reach the network module, the shared data
 * center and AddModule through the ILogicCommandRegisterModule methods at the end.
 * GetNetworkModule returns null until Start has run, because Start is the only place that sets the
 * field.
 */
using UnityEngine;

public class LogicCommandRegisterModule : LogicBaseModule,
    ILogicCommandRegisterModule
{
    /// <summary>
    /// Assigned only in Start. The value returned by FindModule is cast directly, so a null result
    /// leaves this field null. A module registered under that name that does not implement
    /// INetworkModule makes the cast throw instead.
    /// </summary>
    private INetworkModule mNetworkModule;

    public LogicCommandRegisterModule()
        : base()
    {
    }

    #region TeldatiaModule Interface
    /// <summary>
    /// Every entry is added in one pass, so no command can be executed by key before this method
    /// has run. The keys are what callers must pass to commandSystem.Execute. Most keys come from
    /// typeof(...).ToString(). A few are written as literal strings and must be called by exactly
    /// that text.
    /// </summary>
    private void Start()
    {
        // LogicModule puts a network module into the manager before it adds this module, and it
        // looks it up under this same name. That ordering lets this lookup find a module when
        // Start runs.
        mNetworkModule = (INetworkModule)TeldatiaModuleManager.Instance.FindModule("NetworkModule");

        #region init command system
        // typeof(X).ToString() yields the type's full name, including any namespace. A caller must
        // therefore build the key the same way, as LogicModule does with
        // typeof(BackToGameSelect).ToString(), rather than typing a short name by hand.
        commandSystem.Add(typeof(CheckProductsLeadCommand).ToString(), new CheckProductsLeadCommand(this));//檢查商品強制更新

        // 佈署功能
        commandSystem.Add("SellItem", new SellItem(this));
        // The SellItem, ChangeEquip, EnchEquip, EvoEquip and EvoRepercent entries use literal
        // keys. These match their type-name form only while the classes sit in the global
        // namespace. Moving a class into a namespace changes typeof-based keys but not these.
        commandSystem.Add("ChangeEquip", new ChangeEquip(this));
        // Literal and typeof keys live in the same table. If a literal ever equals another
        // command's full type name, the two entries share one key.
        commandSystem.Add(typeof(ChangeLineupCommand).ToString(), new ChangeLineupCommand(this));

        // 夥伴的禮物
        commandSystem.Add(typeof(PartnerGiftCommand).ToString(), new PartnerGiftCommand(this));

        // 裝備功能
        commandSystem.Add("EnchEquip", new EnchEquip(this));

        // 進化功能
        commandSystem.Add("EvoEquip", new EvoEquip(this));

        // 進化卡片成功率
        commandSystem.Add("EvoRepercent", new EvoRepercent(this));

        // 武英殿列表
        commandSystem.Add(typeof(WuYingRankingList).ToString(), new WuYingRankingList(this));

        // 武英殿復仇列表
        commandSystem.Add(typeof(WuYingRevengeList).ToString(), new WuYingRevengeList(this));

        // 武英殿Top10
        commandSystem.Add(typeof(WuYingTopList).ToString(), new WuYingTopList(this));

        // 武英殿對手角色詳細資訊
        commandSystem.Add(typeof(WuYingPlayerDeital).ToString(), new WuYingPlayerDeital(this));

        // 武英殿挑戰對手
        commandSystem.Add(typeof(WuYingChallenge).ToString(), new WuYingChallenge(this));

        // 武英殿復仇對手
        commandSystem.Add(typeof(WuYingRevenge).ToString(), new WuYingRevenge(this));

        // 武英殿回報對戰結果
        commandSystem.Add(typeof(WuYingReportCommand).ToString(), new WuYingReportCommand(this));

        // 武英殿重置挑戰次數
        commandSystem.Add(typeof(WuYingResetChallengeAmount).ToString(), new WuYingResetChallengeAmount(this));

        // 命魂卡抽卡
        commandSystem.Add(typeof(DrawSoulCardCommand).ToString(), new DrawSoulCardCommand(this));

        // 命魂卡道具抽卡
        commandSystem.Add(typeof(DrawSoulCardWithItemCommand).ToString(), new DrawSoulCardWithItemCommand(this));

        // 命魂卡賣出
        commandSystem.Add(typeof(SellSoulCardCommand).ToString(), new SellSoulCardCommand(this));

        // 命魂卡啟用
        commandSystem.Add(typeof(ActivateSoulCommand).ToString(), new ActivateSoulCommand(this));

        // 命魂卡覺醒
        commandSystem.Add(typeof(WakeupSoulCardCommand).ToString(), new WakeupSoulCardCommand(this));

        // 劇情系統請求資料
        commandSystem.Add(typeof(GetSectionProgressByChapterIDCommand).ToString(), new GetSectionProgressByChapterIDCommand(this));

        // 劇情系統取章節進度
        commandSystem.Add(typeof(GetChapterProgressByStoryIDCommand).ToString(), new GetChapterProgressByStoryIDCommand(this));

        // 天命功能 升級
        commandSystem.Add(typeof(TianMingLvUpDateCommand).ToString(), new TianMingLvUpDateCommand(this));

        // 章節資訊特殊情況
        commandSystem.Add(typeof(ChapterLimitListRequestCommand).ToString(), new ChapterLimitListRequestCommand(this));

        // 封魔錄戰鬥請求
        commandSystem.Add(typeof(FuMoChallengeCommand).ToString(), new FuMoChallengeCommand(this));

        // 封魔錄遭遇請求
        commandSystem.Add(typeof(FuMoEncounterCommand).ToString(), new FuMoEncounterCommand(this));

        // 封魔錄好友名單請求
        commandSystem.Add(typeof(FuMoFriendListCommand).ToString(), new FuMoFriendListCommand(this));

        // 封魔錄全服名單請求
        commandSystem.Add(typeof(FuMoGlobalListCommand).ToString(), new FuMoGlobalListCommand(this));

        // 封魔錄擊殺獎勵結算
        commandSystem.Add(typeof(FuMoKillRewardCommand).ToString(), new FuMoKillRewardCommand(this));

        // 封魔錄世界BOSS戰請求
        commandSystem.Add(typeof(FuMoPublicBossCommand).ToString(), new FuMoPublicBossCommand(this));

        // 封魔錄排行榜請求
        commandSystem.Add(typeof(FuMoRepRankingListCommand).ToString(), new FuMoRepRankingListCommand(this));

        // 封魔錄聲望獎金領取
        commandSystem.Add(typeof(FuMoRepRewardCommand).ToString(), new FuMoRepRewardCommand(this));

        // 封魔錄聲望獎勵開放與否
        commandSystem.Add(typeof(FuMoRepRewardStatusCommand).ToString(), new FuMoRepRewardStatusCommand(this));

        // 封魔錄支援名單
        commandSystem.Add(typeof(FuMoSupportListCommand).ToString(), new FuMoSupportListCommand(this));

        // 封魔錄自己封魔錄排行榜名次
        commandSystem.Add(typeof(FuMoSelfRaningCommand).ToString(), new FuMoSelfRaningCommand(this));

        // 封魔錄聲望TOP10名單
        commandSystem.Add(typeof(FuMoRepTop10Command).ToString(), new FuMoRepTop10Command(this));

        // 封魔錄排行榜下次刷新時間
        commandSystem.Add(typeof(FuMoGlobalListNextRefreshTimeCommand).ToString(), new FuMoGlobalListNextRefreshTimeCommand(this));

        // 背包功能 使用背包
        commandSystem.Add(typeof(BagUseItemCommand).ToString(), new BagUseItemCommand(this));

        // 背包功能 擴充背包
        commandSystem.Add(typeof(ExtendPackSpaceCommand).ToString(), new ExtendPackSpaceCommand(this));

        // 命魂卡功能 更換中的命魂卡
        commandSystem.Add(typeof(ChangeSoulCardRequestCommand).ToString(), new ChangeSoulCardRequestCommand(this)); // 請求所有的命魂卡

        // 命魂卡功能 裝備命魂卡
        commandSystem.Add(typeof(ChangeSoulCardEquiptCommand).ToString(), new ChangeSoulCardEquiptCommand(this)); // 裝備命魂卡

        // 背包功能 賣出裝備
        commandSystem.Add(typeof(BagSellEquipCommand).ToString(), new BagSellEquipCommand(this));

        // 請求信件列表
        commandSystem.Add(typeof(MailGetListCommand).ToString(), new MailGetListCommand(this));

        // 請求打開包裹
        commandSystem.Add(typeof(MailOpenParcelCommand).ToString(), new MailOpenParcelCommand(this));

        // 請求未讀信件
        commandSystem.Add(typeof(MailNumberOfUnreadCommand).ToString(), new MailNumberOfUnreadCommand(this));

        // 處理朋友請求
        commandSystem.Add(typeof(MailFriendResultCommand).ToString(), new MailFriendResultCommand(this));

        // 刪除信件
        commandSystem.Add(typeof(MailDeleteCommand).ToString(), new MailDeleteCommand(this));

        // 取得朋友列表
        commandSystem.Add(typeof(FriendsListCommand).ToString(), new FriendsListCommand(this));

        // 刪除朋友
        commandSystem.Add(typeof(FriendsDeleteCommand).ToString(), new FriendsDeleteCommand(this));

        // 搜尋朋友
        commandSystem.Add(typeof(FriendsFindCommand).ToString(), new FriendsFindCommand(this));

        // 發送AskToJoin
        commandSystem.Add(typeof(FriendsAskToJoinCommand).ToString(), new FriendsAskToJoinCommand(this));

        // 送出好友分享獎勵
        commandSystem.Add(typeof(FriendSharedRewardCommand).ToString(), new FriendSharedRewardCommand(this));

        // 送出友誼登入獎勵
        commandSystem.Add(typeof(FriendLoginRewardCommand).ToString(), new FriendLoginRewardCommand(this));

        // 輸入好友邀請碼
        commandSystem.Add(typeof(FriendJoinInviteCodeCommand).ToString(), new FriendJoinInviteCodeCommand(this));

        // 送出Line分享獎勵
        commandSystem.Add(typeof(FriendsShareSuccessCommand).ToString(), new FriendsShareSuccessCommand(this));

        // 檢查朋友邀請獎勵
        commandSystem.Add(typeof(FriendsRewordStatusCommand).ToString(), new FriendsRewordStatusCommand(this));

        // 邀請FB好友數量
        commandSystem.Add(typeof(InviteFBFriendsCountCommand).ToString(), new InviteFBFriendsCountCommand(this));

        // 邀請FB好友資料
        commandSystem.Add(typeof(InviteFBFriendsDataCommand).ToString(), new InviteFBFriendsDataCommand(this));

        // 邀請FB好友
        commandSystem.Add(typeof(InviteFBFriendsCommand).ToString(), new InviteFBFriendsCommand(this));

        // 取得Line好友列表
        commandSystem.Add(typeof(LineFriendsListCommand).ToString(), new LineFriendsListCommand(this));

        // 劇情戰鬥結果
        commandSystem.Add(typeof(PVEStoryResultCommand).ToString(), new PVEStoryResultCommand(this));

        // 請求變更玩家頭像
        commandSystem.Add(typeof(ChangePlayerIconCommand).ToString(), new ChangePlayerIconCommand(this));

        // 請求領取登入獎勵
        commandSystem.Add(typeof(ReciveLoginBonusCommand).ToString(), new ReciveLoginBonusCommand(this));

        // 請求目前的商店商品表版本號
        commandSystem.Add(typeof(StoreProductListVersionCommand).ToString(), new StoreProductListVersionCommand(this));

        // 請求目前的商店商品表
        commandSystem.Add(typeof(StoreProductListCommand).ToString(), new StoreProductListCommand(this));

        // 購買商品
        commandSystem.Add(typeof(PurchaseProductCommand).ToString(), new PurchaseProductCommand(this));

        // 儲值序號輸入
        commandSystem.Add(typeof(EnterStoreSerialNumberCommand).ToString(), new EnterStoreSerialNumberCommand(this));

        // 月卡功能 取得月卡資訊
        commandSystem.Add(typeof(GetMonthCardDeitalCommand).ToString(), new GetMonthCardDeitalCommand(this));

        // 月卡功能 請求購買月卡
        commandSystem.Add(typeof(GetMonthCardProductCommand).ToString(), new GetMonthCardProductCommand(this));

        // 月卡功能 請求是否有月卡
        commandSystem.Add(typeof(GetMonthCardStateCommand).ToString(), new GetMonthCardStateCommand(this));

        // 成就系統 可追蹤清單
        commandSystem.Add(typeof(AchievementFollowedListCommand).ToString(), new AchievementFollowedListCommand(this));

        // 成就系統 要求戰鬥相關項目
        commandSystem.Add(typeof(AchievementAboutBattleCommand).ToString(), new AchievementAboutBattleCommand(this));

        // 命魂卡 分享夥伴獎勵
        commandSystem.Add(typeof(SoulCardSharedRewardCommand).ToString(), new SoulCardSharedRewardCommand(this));

        // 成就系統 要求獎勵
        commandSystem.Add(typeof(AchievementRewardCommand).ToString(), new AchievementRewardCommand(this));

        // 更換名稱
        commandSystem.Add(typeof(ChangeNameCommand).ToString(), new ChangeNameCommand(this));

        // 設定玩家名稱
        commandSystem.Add(typeof(SetUserNameCommand).ToString(), new SetUserNameCommand(this));

        // 更換新手教學步驟
        commandSystem.Add(typeof(SetTeachingProgressCommand).ToString(), new SetTeachingProgressCommand(this));

        // 檢查視窗Banner版本
        commandSystem.Add(typeof(CheckHomePageBannerVersionCommand).ToString(), new CheckHomePageBannerVersionCommand(this));

        // 好評獎勵
        commandSystem.Add(typeof(GetEvaluationRewardCommand).ToString(), new GetEvaluationRewardCommand(this));

        // 招財貓交易 購買
        commandSystem.Add(typeof(CatTradeBuyCommand).ToString(), new CatTradeBuyCommand(this));

        // 招財貓交易 更新
        commandSystem.Add(typeof(CatTradeRefreshCommand).ToString(), new CatTradeRefreshCommand(this));

        // Request Special Store Cost Coin
        commandSystem.Add(typeof(RequestSpecialStoreCostCoinCommand).ToString(), new RequestSpecialStoreCostCoinCommand(this));

        // Trainingtrip Request
        commandSystem.Add(typeof(TrainingTripRequestCommand).ToString(), new TrainingTripRequestCommand(this));

        // Trainingtrip Training
        commandSystem.Add(typeof(TrainingTrip_TrainingCommand).ToString(), new TrainingTrip_TrainingCommand(this));

        // The ping command is registered like the others. Whatever it sends goes through the
        // network module that the command reads back from GetNetworkModule.
        commandSystem.Add(typeof(CheckPingCommand).ToString(), new CheckPingCommand(this));

        // Formation 修練
        commandSystem.Add(typeof(FormationStudyCommand).ToString(), new FormationStudyCommand(this));

        // Formation 交換陣形
        commandSystem.Add(typeof(FormationExchangeCommand).ToString(), new FormationExchangeCommand(this));

        // Guide
        commandSystem.Add(typeof(GameFunctionTutorialFinishedCommand).ToString(), new GameFunctionTutorialFinishedCommand(this));

        // Fu Ying
        commandSystem.Add(typeof(FuYingSelfListCommand).ToString(), new FuYingSelfListCommand(this));
        // The FuYing commands are listed here one after another. Adding a new FuYing command means
        // a new Add line with its own type-name key.
        commandSystem.Add(typeof(FuYingRewardCommand).ToString(), new FuYingRewardCommand(this));
        commandSystem.Add(typeof(FuYingChallengeApplyCommand).ToString(), new FuYingChallengeApplyCommand(this));

        // General Game Error
        commandSystem.Add(typeof(GameErrorCommand).ToString(), new GameErrorCommand(this));

        //  Fu Ying Wager
        commandSystem.Add(typeof(FuYingWagerListCommand).ToString(), new FuYingWagerListCommand(this));
        // The wager commands follow the same pattern. Each type appears once, so each type-name
        // key is added once.
        commandSystem.Add(typeof(FuYingWagerActionCommand).ToString(), new FuYingWagerActionCommand(this));
        commandSystem.Add(typeof(FuYingWagerPlayerDetailCommand).ToString(), new FuYingWagerPlayerDetailCommand(this));

        // 排程取得耐力
        commandSystem.Add(typeof(TimingGetActionPointCommand).ToString(), new TimingGetActionPointCommand(this));
        // 取得下次可免費抽卡時間
        commandSystem.Add(typeof(NextFreeDrawTimeRequestCMD).ToString(), new NextFreeDrawTimeRequestCMD(this));
        // 分享到 Line
        commandSystem.Add(typeof(LineShowOffCommand).ToString(), new LineShowOffCommand(this));
        #endregion init command system
    }
    #endregion

    #region ILogicCommandRegisterModule Interface

    /// <summary>
    /// Returns the reference cached in Start rather than querying the module manager again. A
    /// command that calls this before Start gets null.
    /// </summary>
    public INetworkModule GetNetworkModule()
    {
        // Returning the field avoids a name lookup on every command call. It also means a network
        // module replaced in the manager later is not seen here.
        return mNetworkModule;
    }

    /// <summary>
    /// Hands commands the inherited dataCenter. Registered commands and the LogicModule callbacks
    /// that write fields such as serverTime then work on the same data object.
    /// </summary>
    public IDataForLogic GetDataCenter()
    {
        return dataCenter;
    }

    /// <summary>
    /// The new modifier hides the base AddModule rather than overriding it. Calls made through a
    /// LogicBaseModule reference reach the base version. Only calls through this type or its
    /// interface come here.
    /// </summary>
    public new T AddModule<T>() where T : LogicBaseModule
    {
        // The as cast returns null instead of throwing when the base call's result is not a T.
        // Callers should check for null.
        return base.AddModule<T>() as T;
    }

    #endregion
}
