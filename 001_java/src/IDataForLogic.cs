using System;
using System.Collections.Generic;

/// <summary>
/// GUI使用的数据处理类所使用的接口
/// </summary>
public interface IDataForLogic
{

    /// <summary>
    /// 道具服务
    /// </summary>
    IEquipService equipService { get; }

    /// <summary>
    /// 强化服务
    /// </summary>
    IEnchService enchService { get; }

    /// <summary>
    /// 魂卡服务
    /// </summary>
    ISoulCardService soulCardService { get; }

    /// <summary>
    /// 道具服务
    /// </summary>
    IItemService itemService { get; }

    /// <summary>
    /// 伙伴服务
    /// </summary>
    IPartnerService partnerService { get; }

    /// <summary>
    /// 战斗服务
    /// </summary>
    IBattleService battleService { get; }

    /// <summary>
    /// 无影
    /// </summary>
    IWuYingService wuYingService { get; }

    /// <summary>
    /// 天命
    /// </summary>
    ITianMingService tianMingService { get; }

    /// <summary>
    /// 大厅
    /// </summary>
    IHomePageService homePageService { get; }

    /// <summary>
    /// 伏魔
    /// </summary>
    IFuMoService fuMoService { get; }

    /// <summary>
    /// 背包服务
    /// </summary>
    IBagService bagService { get; }

    /// <summary>
    /// 邮件服务
    /// </summary>
    IMailService mailService { get; }

    /// <summary>
    /// 好友服务
    /// </summary>
    IFriendsService friendsService { get; }

    /// <summary>
    /// Npc服务
    /// </summary>
    INpcService npcService { get; }

    /// <summary>
    /// Vip服务
    /// </summary>
    IVIPService vipService { get; }

    /// <summary>
    /// 角色服务
    /// </summary>
    IPlayerService playerService { get; }

    /// <summary>
    /// 商城
    /// </summary>
    IStoreService storeService { get; }

    /// <summary>
    /// 成就服务
    /// </summary>
    IAchievementService achievementService { get; }

    /// <summary>
    /// 消耗性道具
    /// </summary>
    IConsumedItemService consumedItemService { get; }

    /// <summary>
    /// 新手引导状态
    /// </summary>
    IGuideService guideService { get; }

    /// <summary>
    /// 功能状态服务
    /// </summary>
    IFunctionStateService functionStateService { get; }

    /// <summary>
    /// 魂兽聚魂
    /// </summary>
    ICatTraderService catTraderService { get; }

    /// <summary>
    /// 阵型服务
    /// </summary>
    IFormationService formationService { get; }
    
    /// <summary>
    /// 福应服务
    /// </summary>
    IFuYingService fuYingService { get; }
    /// <summary>
    /// 背景响应模块（不同的游戏背景需要传不同的背景响应模块）
    /// </summary>
    IBackgroundResponseModule BackgroundResponseModule { get; }

    /// <summary>
    /// 设置背景响应模块（main scene游戏启动时设置一次）
    /// </summary>
    /// <param name="backgroundResponseModule"></param>
    void SetBackgroundResponseModule(BackgroundResponseModule backgroundResponseModule);

    /// <summary>
    /// 服务器时间
    /// </summary>
    long serverTime { set; }

    /// <summary>
    /// 帐号
    /// </summary>
    string account { get; set; }

    /// <summary>
    /// 密码
    /// </summary>
    string password { get; set; }

    /// <summary>
    /// 玩家的ID
    /// </summary>
    int playerID { get; set; }

    /// <summary>
    /// 玩家的名字
    /// </summary>
    string playerName { get; set; }

    /// <summary>
    /// 玩家的临时名字
    /// </summary>
    string playerTmpName { get; set; }

    #region 玩家各种数量
    /// <summary>
    /// 财富
    /// </summary>
    int money { get; }
    /// <summary>
    /// 增加财富
    /// </summary>
    /// <param name="iAdd">增加的数量</param>
    /// <returns>总共的数量</returns>
    int AddMoney(int iAdd);

    /// <summary>
    /// 仙玉
    /// </summary>
    int ecoin { get; }
    /// <summary>
    /// 增加仙玉
    /// </summary>
    /// <param name="iAdd">增加的数量</param>
    /// <returns>总共的数量</returns>
    int AddECoin(int iCoin, bool iIsAddVipExp = false);

    /// <summary>
    /// 魂石
    /// </summary>
    int soulStone { get; }
    /// <summary>
    /// 增加魂石
    /// </summary>
    /// <param name="iAdd">增加的数量</param>
    /// <returns>总共的数量</returns>
    int AddSoulStone(int iSoulStone);

    /// <summary>
    /// 威望/荣誉
    /// </summary>
    int prestige { get; }

    /// <summary>
    /// 增加威望
    /// </summary>
    /// <param name="iAdd">增加的数量</param>
    /// <returns>总共的数量</returns>
    int AddPrestige(int iPrestige);

    /// <summary>
    /// 下次体力恢复时间
    /// </summary>
    long nextEnergyTime { get; set; }

    /// <summary>
    /// 剩下的体力计时
    /// </summary>
    TimeSpan remainRecoverEnergyTime { get; }

    /// <summary>
    /// 下次体力恢复时间
    /// </summary>
    long nextEnergyGap { get; set; }

    /// <summary>
    /// 玩家Vip Level
    /// </summary>
    byte vip { get; set; }

    /// <summary>
    /// 玩家Vip 经验
    /// </summary>
    int vipExp { get; set; }

    /// <summary>
    /// 体力
    /// </summary>
    int energy { get; }
    /// <summary>
    /// 增加体力
    /// </summary>
    /// <param name="iAdd">增加的数量</param>
    /// <returns>总共的数量</returns>
    int AddEnergy(int iEnergy);

    /// <summary>
    /// 体力最大值
    /// </summary>
    int maxEnergy { get; }

    /// <summary>
    /// 精力
    /// </summary>
    int spiritPower { get; }

    /// <summary>
    /// 精力最大值
    /// </summary>
    int maxSpiritPower { get; }

    /// <summary>
    /// 增加精力
    /// </summary>
    /// <param name="iAdd">增加的数量</param>
    /// <returns>总共的数量</returns>
    int AddSpiritPower(int iSpiritPower);

    /// <summary>
    /// 聚魂币
    /// </summary>
    int activeBoll { get; }
    /// <summary>
    /// 增加聚魂币
    /// </summary>
    /// <param name="iAdd">增加的数量</param>
    /// <returns>总共的数量</returns>
    int AddActiveBoll(int iActiveBoll);

    /// <summary>
    /// 增加魂卡碎片
    /// </summary>
    int AddSoulCardFragment(int iActiveBoll);

    /// <summary>
    /// 当天登陆的次数
    /// </summary>
    byte loginCount { get; set; }

    /// <summary>
    /// 玩家的头像
    /// </summary>
    int playerIcon { get; set; }

    /// <summary>
    /// 玩家的等级
    /// </summary>
    int playerLevel { get; set; }

    /// <summary>
    /// 玩家的经验
    /// </summary>
    int playerExp { get; set; }

    /// <summary>
    /// 玩家升级需要的经验
    /// </summary>
    int playerMaxExp { get; }

    /// <summary>
    /// 当天玩家的活跃度
    /// </summary>
    byte playerActiveScore { get; set; }

    /// <summary>
    /// 玩家今日聊天次数
    /// </summary>
    short chat_count_daily { get; set; }

    /// <summary>
    /// 玩家今日邀请他人次数
    /// </summary>
    short invite_count { get; set; }

    /// <summary>
    /// 玩家今日领取好友赠送礼物次数
    /// </summary>
    short get_gift_count_daily { get; set; }
    #endregion

    /// <summary>
    /// 玩家拥有的道具
    /// </summary>
    Equip[] equips { get; set; }

    /// <summary>
    /// (获取道具)
    /// </summary>
    /// <param name="iFlags">过滤方式</param>
    /// <param name="iPartner">传用于过滤的伙伴</param>
    /// <returns></returns>
    Equip[] GetEquips(eDataTypeFlags iFlags, Partner iPartner = null);

    /// <summary>
    /// (获取伙伴道具)
    /// </summary>
    /// <param name="iFlags">过滤方式</param>
    /// <param name="iPartner">伙伴ID</param>
    /// <returns></returns>
    Equip[] GetPartnerEquips(int iPartner);

    /// <summary>
    /// 获取玩家的道具
    /// </summary>
    /// <param name="iPackID"></param>
    /// <returns></returns>
    Equip GetEquip(int iPackID);

    /// <summary>
    /// 剩余幸运进化次数
    /// </summary>
    int evolvChanceForFree { get; }

    /// <summary>
    /// 玩家拥有的技能卡
    /// </summary>
    SoulCard[] soulCards { get; set; }

    /// <summary>
    /// (获取伙伴魂卡)
    /// </summary>
    /// <param name="iFlags">过滤方式</param>
    /// <param name="iPartner">伙伴ID</param>
    /// <returns></returns>
    SoulCard[] GetPartnerSoulCards(int iPartner);

    /// <summary>
    /// 获取玩家的技能卡
    /// </summary>
    /// <param name="iPackID"></param>
    /// <returns></returns>
    SoulCard GetSoulCard(int iPackID);
    
    /// <summary>
    /// 获取魂卡
    /// </summary>
    /// <param name="iCardID"></param>
    /// <returns></returns>
    SoulCard[] GetSoulCardWithCardID(int iCardID);
    
    /// <summary>
    /// (获取魂卡)
    /// </summary>
    /// <param name="iFlags">过滤方式</param>
    /// <param name="iPartner">伙伴ID</param>
    /// <param name="iSoulCard">数据源,用于过滤</param>
    /// <returns></returns>
    SoulCard[] GetSoulCards(eSoulCardDataTypeFlags iFlags, SoulCard[] iSoulCard = null);

    /// <summary>
    /// 获取技能卡藏经阁的数据
    /// </summary>
    /// <returns></returns>
    SoulCardData[] GetSoulCardFormSoureData();

    /// <summary>
    /// 获取技能卡藏经阁的数据
    /// </summary>
    /// <param name="iSoulCardID"></param>
    /// <returns></returns>
    SoulCardData GetSoulCardFormSoureData(int iSoulCardID);

    /// <summary>
    /// 删除道具
    /// </summary>
    /// <param name="iAmount"></param>
    /// <returns></returns>
    bool RemoveSoulCard(int iPackID);

    /// <summary>
    /// 玩家拥有的物品
    /// </summary>
    Item[] items { get; set; }

    /// <summary>
    /// (获取物品)
    /// </summary>
    /// <param name="iFlags">过滤方式</param>
    /// <returns></returns>
    Object[] GetItems(eItemTypeFlags iItemType);

    /// <summary>
    /// 获取玩家的物品
    /// </summary>
    /// <param name="iPackID"></param>
    /// <returns></returns>
    Item GetItem(int iItemID);

    /// <summary>
    /// 获取玩家Pack里的物品
    /// </summary>
    /// <param name="iPackID"></param>
    /// <returns></returns>
    Item GetItemFormPack(int iPackID);

    /// <summary>
    /// 玩家拥有的伙伴
    /// </summary>
    Partner[] partners { get; set; }

    /// <summary>
    /// 获取玩家的伙伴
    /// </summary>
    /// <param name="iPackID"></param>
    /// <returns></returns>
    Partner GetPartner(int iPackID);
    /// <summary>
    /// 获取狗托伙伴信息
    /// </summary>
    /// <param name="iPackID"></param>
    /// <returns></returns>
    PartnerData GetPartnerData(int iPartnerID);

    /// <summary>
    /// 最大的伙伴等级
    /// </summary>
    int maxPartnerLevel { get; }

    /// <summary>
    /// 上阵伙伴的伙伴PackIDs
    /// </summary>
    int[] battleArrayIDs { get; set; }

    /// <summary>
    /// 上阵伙伴
    /// </summary>
    /// <returns></returns>
    Partner[] battleArray();

    #region 相关的源数据
    /// <summary>
    /// 根据关卡Group获取敌人ID
    /// </summary>
    /// <param name="iGroupID"></param>
    /// <returns></returns>
    int[] GetEnemyIDs(int iGroupID);

    /// <summary>
    /// 查找游戏提示文字
    /// </summary>
    /// <param name="iKey"></param>
    /// <param name="iArgs"></param>
    /// <returns></returns>
    string GetGameText(eGameText iKey, params object[] iArgs);

    /// <summary>
    /// 查找其他设定配置
    /// </summary>
    /// <param name="iKey"></param>
    /// <returns></returns>
    int GetOtherSettings(eOtherSettings iSettings);

    /// <summary>
    /// 根据ID查找物品
    /// </summary>
    /// <param name="iItemID"></param>
    /// <returns></returns>
    ItemData GetItemFormSoureData(int iItemID);
    #endregion
    
    /// <summary>
    /// 消息处理func
    /// </summary>
    DataModuleMsgHandle OnMessageHandle { get; set; }

    /// <summary>
    /// 获取强化数据
    /// </summary>
    /// <param name="iPart"></param>
    /// <param name="iRank"></param>
    /// <returns></returns>
    EnchData GetEnchData(sbyte iQuality, int iEquipLevel);

    /// <summary>
    /// 加载资源
    /// </summary>
    T[] LoadSourceData<T>() where T:class,new();


    /// <summary>
    /// 获取阶级/进化数据
    /// </summary>
    /// <param name="iPart"></param>
    /// <param name="iRank"></param>
    /// <returns></returns>
    EvolvData GetEvolvData(sbyte iPart, sbyte iRank);

    #region 无影
    /// <summary>
    /// 玩家拥有的挑战次数
    /// </summary>
    byte wuYingChallengeAmount { get; set; }

    /// <summary>
    /// 下次挑战的时间
    /// </summary>
    long wuYingNextChallngeTime { set; }

    /// <summary>
    /// 下次挑战的时间
    /// </summary>
    long wuYingNextBonusTime { set; }

    /// <summary>
    /// 冷却CD时间
    /// </summary>
    short wuYingCoolDownCost { get; set; }

    /// <summary>
    /// 增加挑战次数消费的魂石
    /// </summary>
    short wuYingAddedChallngeCost { get; set; }

    /// <summary>
    /// 剩下的免费复仇次数
    /// </summary>
    byte wuYingFreeRevengeAmount { get; set; }

    /// <summary>
    /// 是否加载无影排行榜数据
    /// </summary>
    bool isLoadingWuYingRankingList { get; set; }

    /// <summary>
    /// 是否加载无影冠军榜数据
    /// </summary>
    bool isLoadingWuYingTopList { get; set; }

    /// <summary>
    /// 玩家排名
    /// </summary>
    int selfRanking { get; set; }

    /// <summary>
    /// 加载玩家详细信息
    /// </summary>
    RankingStruct[] allWuYingRankingStruct { get; set; }

    /// <summary>
    /// 无影战报
    /// </summary>
    WuYingReport[] allWuYingReport { get; set; }

    /// <summary>
    /// 是否加载复仇列表数据
    /// </summary>
    bool isLoadingWuYingRevengeList { get; set; }

    /// <summary>
    /// 无影复仇玩家的排行数据
    /// </summary>
    RankingStruct[] allWuYingRevengeStruct { get; set; }

    /// <summary>
    /// 无影排名数据
    /// </summary>
    WuYingRankingData wuYingRankingData { get; }

    /// <summary>
    /// 无影PvP Response数据包
    /// </summary>
    WuYingPvPDataPacket wuYingPvPDataPacket { get; set; }

    /// <summary>
    /// 敌人的名字
    /// </summary>
    string enemyName { get; set; }

    /// <summary>
    /// 无影战斗场景数据
    /// </summary>
    SceneData wuYingSceneData { get; }

    
    /// <summary>
    /// 福应战斗场景数据
    /// </summary>
    SceneData FuYingNewSceneData { get; }

    /// <summary>
    /// 总战力值
    /// </summary>
    /// <returns></returns>
    int TotalPower();

    #endregion
    #region 玩家详细信息
    /// <summary>
    /// 缓存数据
    /// </summary>
    /// <param name="iWuYingPlayerDeitalResPacket"></param>
    void AddOtherPlayerInCache(int PID, WuYingPlayerDeitalResPacket iWuYingPlayerDeitalResPacket);

    /// <summary>
    /// 获取玩家详细信息
    /// </summary>
    /// <param name="PID"></param>
    /// <returns></returns>
    WuYingPlayerDeitalResPacket GetOtherPlayerDeital(int PID);
    #endregion

    #region 无尽试炼
    /// <summary>
    /// 获取无尽试炼章信息
    /// </summary>
    /// <param name="iSectionID"></param>
    /// <returns></returns>
    SectionData GetSectionData(int iSectionID);


    #endregion
    #region 战果页面和奖励页面
    /// <summary>
    /// 战果页面胜利的一方（true：玩家，false：敌人）
    /// </summary>
    bool winOrLose { get; }

    /// <summary>
    /// 战果页面获得装备
    /// </summary>
    Equip[] rewardEquip { get; set; }

    /// <summary>
    /// 战果页面获得物品
    /// </summary>
    Item[] rewardItem { get; set; }

    /// <summary>
    /// 增加战报
    /// </summary>
    /// <param name="iWuYingReport"></param>
    void AddNewReport(WuYingReport[] iWuYingReport);

    /// <summary>
    /// 增加极速复仇战报
    /// </summary>
    /// <param name="iWuYingReport"></param>
    void AddNewFastReport(WuYingReport[] iWuYingReport);

    ///<summary>
    ///保存玩法教程显示状态
    ///</summary>
    void ApplyBattleResultData();

    #endregion
    #region 功能状态信息
    /// <summary>
    /// 系统已开启模块
    /// </summary>
    byte[] gameFunctions { get; set; }
    /// <summary>
    /// 通过functionType获取玩法状态
    /// </summary>
    /// <param name="functionType"></param>
    /// <returns></returns>
    System.Collections.Generic.List<byte> gameFunctionsNew { get; set; }

    #endregion

    /// <summary>
    /// 读取Dictionary到类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="iFieldName"></param>
    /// <returns></returns>
    T ReflectionValue<T>(string iFieldName);

    #region localPlayerPreference

    /// <summary>
    /// 背景音乐静音
    /// </summary>
    bool audioMute { get; set; }

    /// <summary>
    /// 音效静音
    /// </summary>
    bool soundEffectMute { get; set; }

    #endregion

    /// <summary>
    /// 缓存精力祝福走马灯
    /// </summary>
    IMarqueesInfo[] marqueesInfos { get; }

    /// <summary>
    /// 抽卡次数
    /// </summary>
    int drawCardWithCoin { get; set; }

    /// <summary>
    /// 抽卡结果缓存
    /// </summary>
    SoulCard preDrawCard { get; set; }

    /// <summary>
    /// 自动售卡
    /// </summary>
    bool isAutoSellCard { get; set; }

    /// <summary>
    /// 快速激活免费使用次数
    /// </summary>
    byte FreeActivateAmount { get; set; }

    /// <summary>
    /// 直接抽卡免费次数
    /// </summary>
    byte FreeDrawCardAmount { get; set; }

    #region 天命之战
    /// <summary>
    /// 获取天命开启的集合
    /// </summary>
    StoryDataStruct[] enabledStoryIDs { get; set; }

    /// <summary>
    /// 获取剧情源数据
    /// </summary>
    /// <param name="iStoryID"></param>
    /// <returns></returns>
    StoryData GetStoryData(int iStoryID);

    /// <summary>
    /// 保存剧情进度
    /// </summary>
    /// <param name="iStroyID"></param>
    void AddTianMingChapterProgress(int iStroyID, GetChapterProgressByStoryIDResPacket iProgress);

    /// <summary>
    /// 保存关卡进度
    /// </summary>
    void AddTianMingSectionProgress(int iChapterID, GetSectionProgressByChapterIDResPacket iProgress);

    /// <summary>
    /// 读取剧情进度
    /// </summary>
    /// <param name="iStroyID"></param>
    /// <returns></returns>
    GetChapterProgressByStoryIDResPacket GetChapterProgressByStoryID(int iStroyID);

    /// <summary>
    /// 读取关卡进度
    /// </summary>
    GetSectionProgressByChapterIDResPacket GetSectionProgressByChapterID(int iChapterID);

    /// <summary>
    /// 缓存的天命战斗协议
    /// </summary>
    StoryRequestPacket storyRequestPacket { get; set; }

    /// <summary>
    /// 缓存的天命战斗场景类型
    /// </summary>
    PVEType CurrentPVEType { get; set; }


    /// <summary>
    /// 缓存的战斗反馈木偶数据
    /// </summary>
    StoryResponsePacket storyResponsePacket { get; set; }

    /// <summary>
    /// 缓存的天命结算木偶数据
    /// </summary>
    StoryResultRequestPacket storyResultRequestPacket { get; set; }

    /// <summary>
    /// 缓存的天命结算反馈木偶数据
    /// </summary>
    StoryResultRequestResPacket storyResultRequestResPacket { get; set; }

    #endregion
    /// <summary>
    /// 获取章数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="iStroyID"></param>
    /// <returns></returns>
    ChapterData[] GetChapterDataWithStoryID(int iStroyID);

    /// <summary>
    /// 获取章数据
    /// </summary>
    /// <param name="iStroyID"></param>
    /// <returns></returns>
    SectionData[] GetSectionDataWithChapterID(int iChapterID);

    #region 日常相关
    /// <summary>
    /// Returns the span between a server-supplied long time value and now; the parameter name marks
    /// it as a Java-style epoch value, unlike local .NET ticks.
    /// </summary>
    TimeSpan GetDateDistance(long iJavaTime);

    /// <summary>
    /// 新功能开放事件
    /// </summary>
    NewFunctionEvent[] newFunctionEvent { get; set; }

    #endregion

    #region 伏魔相关

    /// <summary>
    /// 下次伏魔重置时间
    /// </summary>
    long fuMoNextResetTime { set; }

    /// <summary>
    /// 今日挑战次数
    /// </summary>
    int fuMoBossChallenged { get; }

    /// <summary>
    /// 保存伏魔战斗结果信息
    /// </summary>
    FuMoChallengeResPacket fuMoChallengeResPacket { get; }

    /// <summary>
    /// 保存Boss挑战列表返回信息
    /// </summary>
    /// <param name="iFuMoChallengeResPacket"></param>
    void SaveFuMoChallengeRes(int bossSerialID, FuMoChallengeResPacket iFuMoChallengeResPacket);

    /// <summary>
    /// 保存Boss详细信息返回信息
    /// </summary>
    /// <param name="bossSerialID"></param>
    /// <param name="iFuMoSupportListResPacket"></param>
    void SaveFuMoSupportListRes(int bossSerialID, FuMoSupportListResPacket iFuMoSupportListResPacket);

    /// <summary>
    /// 获取伏魔Boss静态表
    /// </summary>
    /// <param name="bossID"></param>
    /// <returns></returns>
    FuMoBossData GetFuMoBossData(int bossID);

    /// <summary>
    /// 获取伏魔等级，及其伏魔基础表
    /// </summary>
    /// <returns></returns>
    FuMoBaseValueData GetFuMoBaseValueData(int tableID, int level);

    /// <summary>
    /// 获取伏魔排名奖励
    /// </summary>
    /// <returns></returns>
    FuMoRepRewardData[] GetFuMoRepRewardData();

    /// <summary>
    /// 获取伏魔Boss
    /// </summary>
    /// <returns></returns>
    FuMoBossInitPacket fuMoBossInitPacket { get; set; }

    /// <summary>
    /// 获取伏魔协助关卡
    /// </summary>
    /// <returns></returns>
    FuMoSupportListResPacket fuMoSupportListResPacket { get; }

    /// <summary>
    /// 获取好友伏魔列表
    /// </summary>
    FuMoFriendListResPacket fuMoFriendListResPacket { get; set; }

    /// <summary>
    /// 获取全球玩家伏魔列表
    /// </summary>
    FuMoGlobalListResPacket fuMoGlobalListResPacket { get; set; }

    /// <summary>
    /// 获取伏魔排名奖励状态
    /// </summary>
    FuMoRepRewardStatusResPacket fuMoRepRewardStatusResPacket { get; set; }

    /// <summary>
    /// 获取伏魔排名列表
    /// </summary>
    FuMoRepRankingListResPacket fuMoRepRankingListResPacket { get; set; }

    /// <summary>
    /// 领取排名奖励
    /// </summary>
    FuMoRepRewardResPacket fuMoRepRewardResPacket { get; set; }


    #endregion
    #region  福应相关
    /// <summary>
    /// 增加道具
    /// </summary>
    /// <param name="iEquips"></param>
    void AddEquips(Equip[] iEquips);

    /// <summary>
    /// 增加物品
    /// </summary>
    /// <param name="iItems"></param>
    void AddItems(Item[] iItems);

    /// <summary>
    /// 通过packID删除物品
    /// </summary>
    /// <param name="iAmount"></param>
    /// <returns></returns>
    bool RemoveItemByPackID(int iItemPackId, int iAmount = 1);

    /// <summary>
    /// 通过itemID删除物品
    /// </summary>
    /// <param name="iAmount"></param>
    /// <returns></returns>
    bool RemoveItemByItemID(int iItemId, int iAmount = 1);

    /// <summary>
    /// 通过品质获取道具列表
    /// </summary>
    /// <param name="iQualityTypeID">品质类型ID</param>
    /// <returns>品质类型的道具列表</returns>
    Equip[] GetPackIdsWithQuality(eEquipQuality iQualityTypeID, Equip[] iDatas = null);

    /// <summary>
    /// 删除道具
    /// </summary>
    bool RemoveEquip(int iPackID);
    /// <summary>
    /// 获取福應格子次數
    /// </summary>
    int EquipBag_GetPayCost(int _index);

    /// <summary>
    /// 获取福應格子上限
    /// </summary>
    int packCount { get; set; }
    #endregion
    #region 藏经阁相关
    /// <summary>
    /// 获取技能源数据
    /// </summary>
    /// <param name="iComboSkillID"></param>
    /// <returns></returns>
    ComboSkillData GetComboSkillFormSoureData(int iComboSkillID);


    #endregion

    //============================Mail相关=============================//
    /// <summary>
    /// 添加邮件
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_mails"></param>
    void AddMail(eMailType iType, MailStruct[] iMails);

    /// <summary>
    /// 获取某条邮件
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_mailSerialID"></param>
    /// <returns></returns>
    MailStruct GetMail(int iMailSerialID);

    /// <summary>
    /// 设置邮件状态
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_mailSerialID"></param>
    /// <param name="_mailState"></param>
    void SetMailState(int iMailSerialID, byte iMailState);

    /// <summary>
    /// 设置未读邮件数量
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_count"></param>
    void SetUnreadMailCount(eMailType iType, int iCount, bool isClean = false);

    /// <summary>
    /// 删除邮件
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_mailSerialID"></param>
    void DeleteMail(int iMailSerialID);

    /// <summary>
    /// 今时今日
    /// </summary>
    DateTime Now { get; }

    /// <summary>
    /// 滚动文字
    /// </summary>
    string[] marqueesTexts { set; }

    /// <summary>
    /// 转换长时间到时间
    /// </summary>
    /// <param name="iTime"></param>
    /// <returns></returns>
    DateTime ConvertLongToDateTime(long iTime);

    #region 好友详细信息
    /// <summary>
    /// 好友列表
    /// </summary>
    FriendStruct[] friendList { get; set; }
    /// <summary>
    /// 通信通好友
    /// </summary>
    LineFriendStruct[] lineFriendList { get; set; }

    /// <summary>
    /// Array form of the line friends; ID2LineFriend and AllLineFriend hold the same friends keyed
    /// by string ID and as a list, so all three must be kept in step when one changes.
    /// </summary>
    LineFriend[] LineFriends { get; set; }

    /// <summary>
    /// 字典的好友
    /// </summary>
    Dictionary<string, LineFriend> ID2LineFriend { get; set; }

    /// <summary>
    /// List form of every line friend, used where the caller needs to add or remove without
    /// rebuilding an array.
    /// </summary>
    List<LineFriend> AllLineFriend { get; set; }

    /// <summary>
    /// String IDs of line friends already sent a gift, so the same friend is not offered a gift
    /// twice.
    /// </summary>
    List<string> SendGiftLineFriendList { get; set; }

    /// <summary>
    /// String IDs of line friends already invited, so the same friend is not offered an invite
    /// twice.
    /// </summary>
    List<string> InviteLineFriendList { get; set; }
    #endregion
    #region 好友每日的状态，次数，码
    /// <summary>
    /// 通宝今日已接收赠送体力的数量
    /// </summary>
    sbyte friendLoginReceiveTimes { get; set; }
    /// <summary>
    /// 通宝今日能够获得赠送体力的数量
    /// </summary>
    sbyte friendRewardLeftTimes { get; set; }
    /// <summary>
    /// 通宝邀请获得的状态
    /// </summary>
    sbyte shareReceiveTimes { get; set; }
    /// <summary>
    /// 邀请码的剩余领取次数
    /// </summary>
    sbyte leftTimes { get; set; }
    /// <summary>
    /// 删除好友
    /// </summary>
    /// <param name="playerID"></param>
    void DeleteFriend(int playerID);
    /// <summary>
    /// 邀请码信息
    /// </summary>
    string friendInviteCodeReward { get; set; }
    #endregion
    /// <summary>
    /// String that must be supplied to delete a friend; it is read-only here, so the value comes
    /// from the friends service.
    /// </summary>
    string friendDeleteKey { get; }
    /// <summary>
    /// 自己的邀请码
    /// </summary>
    string selfInviteCode { get; set; }
    /// <summary>
    /// 久友名字
    /// </summary>
    string goodFriendName { get; set; }
    /// <summary>
    /// 久友邀请码
    /// </summary>
    string goodFriendInviteCode { get; set; }


    /// <summary>
    /// Looks up the unlock data for one sub-function; pair it with CanUseSubFunction before showing
    /// an entry point.
    /// </summary>
    UnlockFunctionData GetSubFunctionData(eSubFunction iFunctionID);

    /// <summary>
    /// Unlock data for the home page itself, kept apart from the per-function lookups.
    /// </summary>
    UnlockFunctionData GetHomePageData();

    /// <summary>
    /// True when the player may use the sub-function now; check this before sending any request for
    /// that feature.
    /// </summary>
    bool CanUseSubFunction(eSubFunction iFunctionID);

    /// <summary>
    /// 点一次老喵的价格
    /// </summary>
    int RequestCatCoinCost { get; set; }
    
    /// <summary>
    /// [Timer]距下次开启的时间
    /// </summary>
    long SnextOpenTime { get; set; }
    /// <summary>
    /// 下次开启时间[DateTime]
    /// </summary>
    DateTime nextOpenTime_datetime { get; set; }
    #region 阵型相关信息
    /// <summary>
    /// 添加阵型
    /// </summary>
    /// <param name="iFormation">被添加道具</param>
    /// <returns>成功/失败</returns>
    int AddFormation(Formation iFormation);

    /// <summary>
    /// 装备阵型
    /// </summary>
    /// <param name="iPackID">装备阵型的Pack ID</param>
    void SetEquipFormationPackID(int iPackID);
    #endregion
    
    #region 福应相关信息
    /// <summary>
    /// 玩法设置
    /// </summary>
    /// <param name="isApplied"></param>
    /// <param name="iNextFireTime"></param>
    /// <param name="iWagerAmount"></param>
    void FuYingLoginSetting(sbyte iIsApplyed, long iNextFireTime, int iWagerAmount);
    /// <summary>
    /// 清空押注列表
    /// <summary>
    void ClearFuYingWageList();
    /// <summary>
    /// 设置竞猜信息
    /// </summary>
    /// <param name="serialID"></param>
    /// <param name="playerID"></param>
    /// <param name="name"></param>
    /// <param name="icon"></param>
    /// <param name="level"></param>
    /// <param name="leftWin"></param>
    /// <param name="wagerSerialID"></param>
    /// <param name="supportRate"></param>
    /// <param name="beWagered"></param>
    /// <param name="rgID"></param>
    void SetFuYingWagerList(int[] iSerialId, int[] iPlayerId, string[] iName, int[] iIcon, int[] iLevel, sbyte[] iLeftWin, int[] iWagerSerialId, int[] iSupportRate, sbyte[] iIsWager, int[] iFyRgID);
    /// <summary>
    /// 福应押注
    /// </summary>
    /// <param name="iBattleSerialId"></param>
    /// <param name="iPlayerId"></param>
    void FuYingWagerPlayer(int iBattleSerialId, int iPlayerId);
    /// <summary>
    /// 设置回放信息
    /// </summary>
    /// <param name="iSerialId"></param>
    /// <param name="iPlayerID"></param>
    /// <param name="iName"></param>
    /// <param name="iIcon"></param>
    /// <param name="iWin"></param>
    /// <param name="iGotReward"></param>
    /// <param name="iLevel"></param>
    void SetBattleDataList(int[] iSerialId, int[] iPlayerID, string[] iName, int[] iIcon, byte[] iWin, byte[] iGotReward, int[] iLevel);
    /// <summary>
    /// 竞猜数据
    /// </summary>
    /// <param name="iSerialId"></param>
    /// <param name="iLeftFormationId"></param>
    /// <param name="iLeftPartners"></param>
    /// <param name="iRightFormationId"></param>
    /// <param name="iRightPartners"></param>
    /// <param name="iBattleNum"></param>
    /// <param name="iID"></param>
    void SetWagerFighterData(int iSerialId, int iLeftFormationId, Partner[] iLeftPartners, int iRightFormationId, Partner[] iRightPartners, int iBattleNum, int[] iID);
    /// <summary>
    /// 福应回放协议
    /// <summary>
    FuYingReplayResPacket fuYingReplayResPacket { get; set; }
    #endregion

    #region PlayerPreference
    /// <summary>
    /// 设置整型(自动添加bingID)
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    void PlayerPrefsSetInt(string key, int value);
    /// <summary>
    /// 获取整型(自动添加bingID)
    /// </summary>
    /// <param name="key"></param>
    /// <param name="defaultValue"></param>
    /// <returns></returns>
    int PlayerPrefsGetInt(string key, int defaultValue = 0);
    #endregion




    /// <summary>
    /// get Dialog Controller
    /// </summary>
    /// <returns></returns>
    IDialogModule GetDialogController();

    /// <summary>
    /// Account-bound preference storage; the PlayerPrefsSetInt and PlayerPrefsGetInt helpers above
    /// add the bind ID on top of it.
    /// </summary>
    IPlayerPrefsModule PlayerPrefsModule { get; }

    /// <summary>
    /// Module for plain HTTP requests, separate from the socket link in INetworkModule.
    /// </summary>
    RequestWWWModule RequestWWWModule { get; }

    /// <summary>
    /// 刷新主角的信息(金币，仙玉，灵魔石等)
    /// </summary>
    void SendUpdatePlayerInfoMessage();

    /// <summary>
    /// 万(w)亿(y)纪元(jy)数字全翻译
    /// </summary>
    /// <param name="iNumber"></param>
    /// <returns></returns>
    string NumberConvertToText(int iNumber);

    /// <summary>
    /// 检测有无过期
    /// </summary>
    /// <param name="iCahceObject"></param>
    /// <returns></returns>
    bool CheckCacheIsExpired(CacheBase iCahceObject);

    /// <summary>
    /// 获取消耗型物品
    /// </summary>
    /// <param name="iItemID"></param>
    /// <param name="consumedItemAmount"></param>
    /// <returns>状态 true-->物品足够 false-->物品不足</returns>
    ConsumedItemStatus GetConsumedItemData(int iItemID, int consumedItemAmount, int itemInPackAmount);

    /// <summary>
    /// 设置游戏进程速度
    /// </summary>
    /// <param name="timeScale"></param>
    void SetTimeScale(float timeScale);

    /// <summary>
    /// 获取手机的品质
    /// </summary>
    eCellPhoneQuality CellPhoneQuality { get; }

    /// <summary>
    /// Whether the device may run camera effects; read it before enabling them, so weaker phones
    /// skip them.
    /// </summary>
    bool isSupportCameraEffect { get; }

    /// <summary>
    /// Sets the graphics quality tier; CellPhoneQuality reports the device tier, which this call
    /// may override.
    /// </summary>
    void SetSettingQuality(eCellPhoneQuality targetQuality);

    /// <summary>
    /// Returns the chosen quality as an int, not as eCellPhoneQuality, so callers must cast it
    /// back.
    /// </summary>
    int GetSettingQuality();
}
