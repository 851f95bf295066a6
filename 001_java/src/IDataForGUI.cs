using System;
using System.Collections.Generic;

/// <summary>
/// The single entry point screens use for game state: the individual services, then shortcut
/// members that overlap them.
/// </summary>
public interface IDataForGUI
{
    IEquipService equipService { get; }
    IEnchService enchService { get; }
    ISoulCardService soulCardService { get; }
    IItemService itemService { get; }
    IPartnerService partnerService { get; }
    IBattleService battleService { get; }
    IWuYingService wuYingService { get; }
    ITianMingService tianMingService { get; }
    IHomePageService homePageService { get; }
    IFuMoService fuMoService { get; }
    IBagService bagService { get; }
    IMailService mailService { get; }
    IFriendsService friendsService { get; }
    INpcService npcService { get; }
    IVIPService vipService { get; }    
    IPlayerService playerService { get; }
    IStoreService storeService { get; }
    IAchievementService achievementService { get; }
    IConsumedItemService consumedItemService { get; }
    IGuideService guideService { get; }
    IFunctionStateService functionStateService { get; }
    ICatTraderService catTraderService { get; }
    IDeadlineService deadlineService { get; }
    IFormationService formationService { get; }
    IFuYingService fuYingService { get; }
    IChatRoomService chatRoomService { get; }

    /// <summary>
    /// Set through SetReckonTimingModule, which takes the concrete class.
    /// </summary>
    IReckonTimingModule ReckonTimingModule { get; }

    IBackgroundResponseModule BackgroundResponseModule { get; }


    void SetReckonTimingModule(ReckonTimingModule reckonTimingModule);
    /// <summary>
    /// 帳號
    /// </summary>
    string account { get; set; }
    /// <summary>
    /// 密碼
    /// </summary>
    string password { get; set; }
    /// <summary>
    /// 玩家名稱
    /// </summary>
    string playerName { get; set; }
    /// <summary>
    /// 玩家暫存名稱
    /// </summary>
     string playerTmpName { get; set; }
    /// <summary>
    /// 玩家初始綁定的角色的編號。
    /// </summary>
    int playerID { get; }
    /// <summary>
    /// 價錢
    /// </summary>
    int money { get; }


    /// <summary>
    /// 加錢
    /// </summary>
     int AddMoney(int iAdd);

    /// <summary>
    /// 遊戲幣
    /// </summary>
    int ecoin { get; }

    /// <summary>
    /// Set iIsAddVipExp to true to also count the coins toward VIP experience; the default is
    /// false.
    /// </summary>
    int AddECoin(int iCoin, bool iIsAddVipExp = false);

    /// <summary>
    /// 靈石
    /// </summary>
    int soulStone { get; }

    /// <summary>
    /// 聲望
    /// </summary>
    int prestige { get; }

    /// <summary>
    /// 下次恢復體力時間
    /// </summary>
    long nextEnergyTime { get; }
    /// <summary>
    /// 下次恢復體力時間相差
    /// </summary>
    long nextEnergyGap { get; }
    /// <summary>
    /// 下次恢復體力剩餘時間
    /// </summary>
    System.TimeSpan remainRecoverEnergyTime { get; }

    /// <summary>
    /// vip
    /// </summary>
     byte vip { get; }

    /// <summary>
    /// vip經驗
    /// </summary>
    int vipExp { get; }

    /// <summary>
    /// 體力
    /// </summary>
    int energy { get; }

    /// <summary>
    /// 體力最大值
    /// </summary>
    int maxEnergy { get; }

    /// <summary>
    /// 玩家每升一級所恢復的體力
    /// </summary>
    int LevelUpRecoverEnergy { get; }

    /// <summary>
    /// 精神
    /// </summary>
    int spiritPower { get; }

    /// <summary>
    /// 精神最大值
    /// </summary>
     int maxSpiritPower { get; }

    /// <summary>
    /// 主角最大等級
    /// </summary>
     int maxPartnerLevel { get; }


    /// <summary>
    /// 玩家可勾選同時最大啟動精魂球數量
    /// </summary>
     int activeBoll { get; }

    /// <summary>
    /// 循序登入次數
    /// </summary>
     byte loginCount { get; set; }

    /// <summary>
    /// 玩家頭像代號
    /// </summary>
     int playerIcon { get; }

    /// <summary>
    /// 等級
    /// </summary>
     int playerLevel { get; }
    
    /// <summary>
    /// 玩家目前EXP
    /// </summary>
     int playerExp { get; }


    /// <summary>
    /// 玩家目前升級最大EXP
    /// </summary>
    int playerMaxExp { get; }

    /// <summary>
    /// 玩家活躍度
    /// </summary>
     byte playerActiveScore { get; }

    /// <summary>
    /// 今日玩家聊天次數
    /// </summary>
    short chat_count_daily { get; set; }

    /// <summary>
    /// 今日邀請次數
    /// </summary>
    short invite_count { get; set; }
    /// <summary>
    /// 今日領取贈禮有黑心件數量
    /// </summary>
    short get_gift_count_daily { get; set; }

    /// <summary>
    /// 取得文字遊戲顯示訊息
    /// </summary>
    /// <param name="iKey">取得顯示訊息的鍵值</param>
    string GetGameText(eGameText iKey, params object[] iArgs);
    /// <summary>
    /// 取得匿名顯示訊息
    /// </summary>
    /// <param name="iKey">取得名稱的鍵值</param>
    string GetNickNameText(eNickNameText iKey, params object[] iArgs);
     /// <summary>
     /// 取得個人設定
     /// </summary>
    int GetOtherSettings(eOtherSettings iSettings);

    /// <summary>
    /// Looks up static item data by item ID, not by pack ID.
    /// </summary>
    ItemData GetItemFormSoureData(int iItemID);

    /// <summary>
    /// 資料庫訊息中心句柄
    /// </summary>
    DataModuleMsgHandle OnMessageHandle { get; set; }


    /// <summary>
    /// Enhancement data is keyed by both quality and equipment level.
    /// </summary>
    EnchData GetEnchData(sbyte iQuality, int iEquipLevel);

    /// <summary>
    /// 免費強化次數
    /// </summary>
    int evolvChanceForFree { get; }

    /// <summary>
    /// 裝備資料
    /// </summary>
    Equip[] equips { get; }

    /// <summary>
    /// 取得所有裝備
    /// </summary>
    Equip[] GetEquips(eDataTypeFlags iFlags, Partner iPartner = null);

    /// <summary>
    /// 取得主角身便裝備
    /// </summary>
    Equip[] GetPartnerEquips(int iPartner);

    /// <summary>
    /// 取得裝備
    /// </summary>
   Equip GetEquip(int iPackID);

    /// <summary>
    /// 取得表內裝備數據
    /// </summary>
    EquipBaseData GetEquipSourceData(int iEquipID);

    /// <summary>
    /// 取得聖紋插槽數據
    /// </summary>
    SoulCardSpaceData GetSoulCardSpaceData(int iIndex);

    /// <summary>
    /// 聖紋卡
    /// </summary>
    SoulCard[] soulCards { get; }
    /// <summary>
    /// 取得聖惦卡
    /// </summary>
    SoulCard[] GetSoulCards(eSoulCardDataTypeFlags iFlags, SoulCard[] iSoulCard = null);

    /// <summary>
    /// 取得聖紋卡
    /// </summary>
    SoulCard GetSoulCard(int iPackID);
    /// <summary>
    /// 取得就聖紋卡
    /// </summary>
    SoulCard[] GetSoulCardWithCardID(int iCardID);
    /// <summary>
    /// 取得來源數據
    /// </summary>
    SoulCardData[] GetSoulCardFormSoureData();
    /// <summary>
    /// 取得來源
    /// </summary>
    SoulCardData GetSoulCardFormSoureData(int iSoulCardID);

    /// <summary>
    /// 組合技
    /// </summary>
    ComboSkillData GetComboSkillFormSoureData(int iComboSkillID);

    /// <summary>
    /// 道具
    /// </summary>
    Item[] items { get; }

    /// <summary>
    /// 取得所有道具
    /// </summary>
    object[] GetItems(eItemTypeFlags iItemType);

    /// <summary>
    /// Takes a pack ID, which identifies one owned instance.
    /// </summary>
    Item GetItemFormPack(int iPackID);
    /// <summary>
    /// Takes an item ID, which identifies the item type; the parameter differs from
    /// GetItemFormPack.
    /// </summary>
    Item GetItem(int iItemID);

    /// <summary>
    /// 總戰力
    /// </summary>
    int TotalPower();

    /// <summary>
    /// 主角
    /// </summary>
    Partner[] partners { get; }

    /// <summary>
    /// 取得主角
    /// </summary>
    Partner GetPartner(int iPackID);
    /// <summary>
    /// 取得主角來源
    /// </summary>
    PartnerData GetPartnerData(int iPartnerID);
    /// <summary>
    /// 使用中陣形陣列
    /// </summary>
    int[] battleArrayIDs { get; }
    /// <summary>
    ///使用中陣型 
    /// </summary>
    Partner[] battleArray();
    /// <summary>
    /// 進化來源數據
    /// </summary>
    EvolvData GetEvolvData(sbyte iPart, sbyte iRank);
    /// <summary>
    /// 讀取來源數據
    /// </summary>
    T[] LoadSourceData<T>() where T : class, new();

    /// <summary>
    /// 剩餘免費挑戰次數
    /// </summary>
    byte wuYingChallengeAmount { get; }
    /// <summary>
    /// 重整排名冷卻時間
    /// </summary>
    short wuYingCoolDownCost { get; }

    /// <summary>
    /// 額外挑戰費用
    /// </summary>
    short wuYingAddedChallngeCost { get; }
    /// <summary>
    /// 免費復仇次數
    /// </summary>
     byte wuYingFreeRevengeAmount { get; }

    /// <summary>
    /// 正在讀取排名
    /// </summary>
    bool isLoadingWuYingRankingList { get; }

    /// <summary>
    /// 戰鞳排名
    /// </summary>
    int selfRanking { get; }
    /// <summary>
    /// The player's own ranking entry; selfRanking above is only the number.
    /// </summary>
    RankingStruct selfRankingStruct { get; }

    WuYingRankingData wuYingRankingData { get; }

    /// <summary>
    /// Check isLoadingWuYingRankingList before reading this.
    /// </summary>
    RankingStruct[] allWuYingRankingStruct { get; }

    WuYingReport[] allWuYingReport { get; }

    WuYingReport[] allWuYingFastReport { get; }

    /// <summary>
    /// Empties allWuYingFastReport.
    /// </summary>
    void ClearFastReport();
    /// <summary>
    /// 正在讀取復仇排名
    /// </summary>
    bool isLoadingWuYingRevengeList { get; }

    /// <summary>
    /// Check isLoadingWuYingRevengeList before reading this.
    /// </summary>
    RankingStruct[] allWuYingRevengeStruct { get; }
    /// <summary>
    /// 真戰鬥使用
    /// </summary>
    WuYingPvPDataPacket wuYingPvPDataPacket { get;  set; }

    /// <summary>
    /// The opponent's name for the current ranked battle.
    /// </summary>
    string enemyName { get; }

    /// <summary>
    /// 快取功能
    /// </summary>
    void AddOtherPlayerInCache(int PID, WuYingPlayerDeitalResPacket iWuYingPlayerDeitalResPacket);

    /// <summary>
    /// 取得快取資料
    /// </summary>
    WuYingPlayerDeitalResPacket GetOtherPlayerDeital(int PID);

    /// <summary>
    /// 取得章節設定
    /// </summary>
    SectionData GetSectionData(int iSectionID);

    /// <summary>
    /// The property and GetTianMingModeData both return the same element type.
    /// </summary>
    TianMingModeData[] allTianMingModeData { get; }

    TianMingModeData[] GetTianMingModeData();


    /// <summary>
    /// Read-only views of battle results; changes go through IBattleService.
    /// </summary>
    bool winOrLose { get; }
    int rewardItemCount { get; }
    Equip[] rewardEquip { get; }
    Item[] rewardItem { get; }
    Partner[] levelUpPartner { get; }
    /// <summary>
    /// Same call as IBattleService.ApplyBattleResultData.
    /// </summary>
    void ApplyBattleResultData();

    /// <summary>
    /// 從Service取得遊戲功能是否開啟
    /// 體力0：挑戰
    /// 1：靈石招募
    /// 2：姻緣
    /// 3：免役
    /// 4：巡禮
    /// 5：願望
    /// </summary>
    byte[] gameFunctions { get; }

    /// <summary>
    /// Holds function codes; IsFunctionNew and RemoveFunctionNew work on eSubFunction values.
    /// </summary>
    List<byte> gameFunctionsNew { get; }

    bool IsFunctionNew(eSubFunction ifunction);

    /// <summary>
    /// 移除紅色新功能標記
    /// </summary>
    void RemoveFunctionNew(eSubFunction iFunction);


    /// <summary>
    /// 反射取值
    /// </summary>
    T ReflectionValue<T>(string iFieldName);

    /// <summary>
    /// Music and sound effects have separate mute flags, as in IAudioModule.
    /// </summary>
    bool audioMute { get; set; }
    bool soundEffectMute { get; set; }

    /// <summary>
    /// 整個遊戲跑馬文
    /// </summary>
    IMarqueesInfo[] marqueesInfos { get; }

    /// <summary>
    /// 花魂幣抽卡
    /// </summary>
    int drawCardWithCoin { get; }
    /// <summary>
    /// 單抽前預存卡牌
    /// </summary>
    SoulCard preDrawCard { get; }

    /// <summary>
    /// 是否自動分解
    /// </summary>
    bool isAutoSellCard { get; set; }


    /// <summary>
    /// 今日剩餘免費啟動次數
    /// </summary>
    byte FreeActivateAmount { get; }
    /// <summary>
    /// 今日剩餘免費抽取次數
    /// </summary>
    byte FreeDrawCardAmount { get; }

    /// <summary>
    /// 時間轉顯示
    /// </summary>
    DateTime ConvertLongToDateTime(long iTime);
    /// <summary>
    /// Takes the same long time value as ConvertLongToDateTime but returns display text.
    /// </summary>
    string ConvertLongToTimeString(long iTime);

    /// <summary>
    /// 開放的故事
    /// </summary>
    StoryDataStruct[] enabledStoryIDs { get; }
    /// <summary>
    /// 故事基本資料
    /// </summary>
    StoryData GetStoryData(int iStoryID);

    /// <summary>
    /// Activity, elite and daily stories each have their own StoryData.
    /// </summary>
    StoryData activityStoryData { get; }
    /// <summary>
    /// 精英故事
    /// </summary>
    StoryData eliteStoryData { get; }
    /// <summary>
    /// 每日故事
    /// </summary>
    StoryData everydayStoryData { get; }

    /// <summary>
    /// 取得回應封包
    /// </summary>
    GetChapterProgressByStoryIDResPacket GetChapterProgressByStoryID(int iStroyID);
    /// <summary>
    /// Chapter progress is read by story ID and section progress by chapter ID.
    /// </summary>
    GetSectionProgressByChapterIDResPacket GetSectionProgressByChapterID(int iChapterID);

    /// <summary>
    /// Request and response packets are kept here so later screens can read them.
    /// </summary>
    StoryRequestPacket storyRequestPacket { get; set; }

    StoryResponsePacket storyResponsePacket { get; set; }

    StoryMulitRequestResPacket storyMulitRequestResPacket { get; set; }

    StoryResultRequestPacket storyResultRequestPacket { get; set; }

    StoryResultRequestResPacket storyResultRequestResPacket { get; set; }

    /// <summary>
    /// 裝備欄最大格數
    /// </summary>
    int packCount { get; }

    /// <summary>
    /// 裝備欄目前格數
    /// </summary>
    int currentPackCount { get; }

    /// <summary>
    /// 武英下次獎勵時間
    /// </summary>
    System.TimeSpan wuYingNextBonusTimer { get; }

    /// <summary>
    /// 武英下次戰報時間
    /// </summary>
    System.TimeSpan wuYingNextChallngeTimer { get; }

    /// <summary>
    /// Returns the dialog controller.
    /// </summary>
    IDialogModule GetDialogController();

    IPlayerPrefsModule PlayerPrefsModule { get;  }

    RequestWWWModule RequestWWWModule {get;}

    /// <summary>
    /// The last page, mode, partner, chapter and section selected, so the screen can be restored.
    /// </summary>
    int tianMingLastPage { get; set; }
    int tianMingLastMode { get; set; }
    int tianMingLastPartner { get; set; }
    int tianMingLastChapter { get; set; }
    int tianMingLastSection { get; set; }

    bool tianMingIsNewElite { get; set; }

    NewFunctionEvent[] newFunctionEvent { get; }

    /// <summary>
    /// Returns the section data for the last section visited.
    /// </summary>
    SectionData GetLastSectionData();

    TimeSpan fuMoNextResetTimer { get; }

    /// <summary>
    /// The number of bosses challenged.
    /// </summary>
    int fuMoBossChallenged { get; }
    FuMoChallengeResPacket fuMoChallengeResPacket { get; }
    /// <summary>
    /// Stores the response under the boss serial ID.
    /// </summary>
    void SaveFuMoChallengeRes(int bossSerialID, FuMoChallengeResPacket iFuMoChallengeResPacket);
    void SaveFuMoSupportListRes(int bossSerialID, FuMoSupportListResPacket iFuMoSupportListResPacket);

    /// <summary>
    /// 取得福魔BOSS單筆資訊
    /// </summary>
    /// <param name="bossID">bossID = FuMoInstance == 0 ? 0 : FuMoInstance.BossID;</param>
    FuMoBossData GetFuMoBossData(int bossID);

    /// <summary>
    /// Base values depend on both the table ID and the level.
    /// </summary>
    FuMoBaseValueData GetFuMoBaseValueData(int tableID, int level);

    FuMoRepRewardData[] GetFuMoRepRewardData();

    FuMoBossInitPacket fuMoBossInitPacket { get; }

    FuMoSupportListResPacket fuMoSupportListResPacket { get; }

    FuMoFriendListResPacket fuMoFriendListResPacket { get; }

    FuMoGlobalListResPacket fuMoGlobalListResPacket {get;}

    FuMoRepRewardStatusResPacket fuMoRepRewardStatusResPacket { get; }

    FuMoRepRankingListResPacket fuMoRepRankingListResPacket { get; }

    FuMoRepRewardResPacket fuMoRepRewardResPacket { get; }

    /// <summary>
    /// Takes the boss struct, not the init packet that fuMoBossInitPacket exposes.
    /// </summary>
    void SaveFuMoBossInitRes(FuMoBossStruct fuMoBossStruct);

    int fuMoChallengeEntry { get; set; }

    SceneData fuMoDefaultScene { get; }

    /// <summary>
    /// 取得裝備欄
    /// </summary>
    Equip[] GetPackIdsWithQuality(eEquipQuality iQualityTypeID, Equip[] iDatas = null);

    /// <summary>
    /// 取得裝備欄最大位置
    /// </summary>
    int GetEquipBagMaxSpace();
    /// <summary>
    /// The price of the equipment bag slot at the given index, as in IBagService.
    /// </summary>
    int EquipBag_GetPayCost(int _index);

    object[] GetBagItems();

    /// <summary>
    /// Two overloads: one returns all mail of a type, the other one mail by serial ID.
    /// </summary>
    MailStruct[] GetMail(eMailType iType);
    int unreadMailCount { get; }

    MailStruct GetMail(int iMailSerialID);

    FriendStruct[] friendList { get; }

    LineFriendStruct[] lineFriendList { get; }

    /// <summary>
    /// Maps an ID string to a LineFriend; AllLineFriend holds the same kind of objects as a list.
    /// </summary>
    Dictionary<string, LineFriend> ID2LineFriend { get; }
    List<LineFriend> AllLineFriend { get;  set; }
    LineFriend[] LineFriends { get;}
    /// <summary>
    /// Lists of IDs that have been sent gifts or invited.
    /// </summary>
    List<string> SendGiftLineFriendList { get; }  
    List<string> InviteLineFriendList{ get; }

    /// <summary>
    /// Signed bytes, so these counters range from -128 to 127.
    /// </summary>
    sbyte friendLoginReceiveTimes { get; }
    sbyte friendRewardLeftTimes { get; }
    sbyte shareReceiveTimes { get; }
    sbyte leftTimes { get; }
    string friendInviteCodeReward { get; }
    string friendDeleteKey { get; }
    string selfInviteCode { get; }
    string goodFriendName { get; }
    string goodFriendInviteCode { get; }

    /// <summary>
    /// Stores the result of the last ranked battle.
    /// </summary>
    void SetWuYingResultData();

    /// <summary>
    /// Current time as the facade reports it; use this for countdowns.
    /// </summary>
    DateTime Now { get; }

    /// <summary>
    /// 功能解鎖
    /// </summary>
    UnlockFunctionData GetSubFunctionData(eSubFunction iFunctionID);

    /// <summary>
    /// Returns unlock data for the home page.
    /// </summary>
    UnlockFunctionData GetHomePageData();

    /// <summary>
    /// Checks the unlock data for a sub-function.
    /// </summary>
    bool CanUseSubFunction(eSubFunction iFunctionID);

    /// <summary>
    /// Readable and writable from any screen.
    /// </summary>
    int RequestCatCoinCost { get; set; }

    /// <summary>
    /// Stores an int under the key; PlayerPrefsGetInt returns defaultValue, 0 unless given, when
    /// the key is missing.
    /// </summary>
    void PlayerPrefsSetInt(string key, int value);

    int PlayerPrefsGetInt(string key, int defaultValue = 0);
    /// <summary>
    /// Formats a number for display.
    /// </summary>
    string NumberConvertToText(int iNumber);
    /// <summary>
    /// 檢查快取物件是否已過期
    /// </summary>
    bool CheckCacheIsExpired(CacheBase iCahceObject);

    /// <summary>
    /// 取得強化素材使用狀態
    /// </summary>
    /// <param name="iItemID">素材ID</param>
    /// <param name="consumedItemAmount">放入素材數量</param>
    /// <param name="itemInPackAmount">背包內素材數量</param>
    ConsumedItemStatus GetConsumedItemData(int iItemID, int consumedItemAmount, int itemInPackAmount);

    /// <summary>
    /// Sets the game's time scale; 1 is normal speed and 0 pauses scaled time.
    /// </summary>
    void SetTimeScale(float timeScale);

    /// <summary>
    /// The device quality tier; isSupportCameraEffect reports whether camera effects can be used.
    /// </summary>
    eCellPhoneQuality CellPhoneQuality { get; }

    bool isSupportCameraEffect { get; }

    /// <summary>
    /// SetSettingQuality takes the enum, but GetSettingQuality returns an int.
    /// </summary>
    void SetSettingQuality(eCellPhoneQuality targetQuality);

    int GetSettingQuality();
}
