using System;

/// <summary>
/// 伏魔服务
/// </summary>
public interface IFuMoService
{
    /// <summary>
    /// 下次伏魔重置时间
    /// </summary>
    long fuMoNextResetTime { set; }
    
    /// <summary>
    /// 剩余一次倒计时
    /// </summary>
    TimeSpan fuMoNextResetTimer { get; }

    /// <summary>
    /// 伏魔是否开启
    /// </summary>
    bool fuMoActive { get; }

    /// <summary>
    /// 是否处在伏魔战斗
    /// </summary>
    bool fuMoFighting { get; set; }

    /// <summary>
    /// 今日挑战次数
    /// </summary>
    int fuMoBossChallenged { get; set; }

    /// <summary>
    /// 伏魔当前魔魂值
    /// </summary>
    int fuMoBossSpiritPower { get; set; }

    /// <summary>
    /// 保存伏魔战斗结果信息
    /// </summary>
    FuMoChallengeResPacket fuMoChallengeResPacket { get; }

    /// <summary>
    /// 保存Boss挑战列表返回信息
    /// </summary>
    /// <param name="iFuMoChallengeResPacket"></param>
    void SaveFuMoSupportListRes(int bossSerialID,FuMoSupportListResPacket iFuMoSupportListResPacket);

    /// <summary>
    /// 保存Boss详细信息返回信息
    /// </summary>
    /// <param name="bossSerialID"></param>
    /// <param name="iFuMoSupportListResPacket"></param>
    void SaveFuMoChallengeRes(int bossSerialID, FuMoChallengeResPacket iFuMoChallengeResPacket);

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

    /// <summary>
    /// 保存Boss基础信息返回
    /// </summary>
    /// <param name="fuMoBossStruct"></param>
    void SaveFuMoBossInitRes(FuMoBossStruct fuMoBossStruct);

    /// <summary>
    /// 缓存的入口Boss
    /// </summary>
    int fuMoChallengeEntry { get; set; }

    /// <summary>
    /// 默认的场景ID
    /// </summary>
    SceneData fuMoDefaultScene { get; }

    /// <summary>
    /// 伏魔已经打完的boss列表
    /// </summary>
    FuMoBossData[] GetBossReviewList();

    /// <summary>
    /// 有多少个剩下
    /// </summary>
    /// <returns></returns>
    int FuMoTipCount();

    /// <summary>
    /// Empties the stored boss ID list, so the next boss init can fill it from scratch.
    /// </summary>
    void bossIDListClear();

    /// <summary>
    /// 战斗界面的伏魔临时缓存的Boss
    /// </summary>
    FuMoBossStruct theBattleTempBossStruct { get; set; }
    /// <summary>
    /// 最低排行中数据前十名
    /// </summary>
    FuMoRepTop10RankingStruct[] FuMoRepTop10RankingList { get; set; }
    /// <summary>
    /// 伏魔玩家自己排名
    /// </summary>
    int fumoCollectRanking { get; set; }
    /// <summary>
    /// 伏魔玩家自己气泡显示排名范围小于
    /// </summary>
    int fumoCollectRange { get; set; }
}
