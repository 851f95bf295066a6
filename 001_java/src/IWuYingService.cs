/*
 * Declares the WuYing service: challenge and free revenge counts, challenge costs, next challenge
 * and bonus times, and ranking, top and revenge lists with their loading flags. It also covers
 * battle and fast reports, a per-player detail cache and replay. The two time properties take a
 * long through a setter only and are read back as TimeSpan values through separate Timer
 * properties.
 */
using UnityEngine;
using System;

public interface IWuYingService
{
    byte wuYingChallengeAmount { get; set; }
    long wuYingNextChallngeTime { set; }
    TimeSpan wuYingNextChallngeTimer { get; }
    long wuYingNextBonusTime { set; }
    TimeSpan wuYingNextBonusTimer { get; }
    short wuYingCoolDownCost { get; set; }
    short wuYingAddedChallngeCost { get; set; }
    byte wuYingFreeRevengeAmount { get; set; }
    bool isLoadingWuYingRankingList { get; set; }
    bool isLoadingWuYingTopList { get; set; }
    int selfRanking { get; set; }
    RankingStruct selfRankingStruct { get; }
    WuYingRankingData wuYingRankingData { get; }
    WuYingReport[] allWuYingReport { get; set; }
    void AddNewReport(WuYingReport[] iWuYingReport);
    WuYingReport[] allWuYingFastReport { get; }
    void ClearFastReport();
    void AddNewFastReport(WuYingReport[] iWuYingReport);
    byte is_NewReport { get; set; }                            //最近有新的戰報
    RankingStruct[] allWuYingRankingStruct { get; set; }
    bool isLoadingWuYingRevengeList { get; set; }
    RankingStruct[] allWuYingRevengeStruct { get; set; }
    /// <summary>
    /// Stores the detail packet under the given PID; GetOtherPlayerDeital takes the same PID to
    /// read it back.
    /// </summary>
    void AddOtherPlayerInCache(int PID, WuYingPlayerDeitalResPacket iWuYingPlayerDeitalResPacket);
    WuYingPlayerDeitalResPacket GetOtherPlayerDeital(int PID);
    WuYingPvPDataPacket wuYingPvPDataPacket { get; set; }
    string enemyName { get; set; }
    SceneData wuYingSceneData { get; }
    void SetWuYingResultData();
    WuYingRankingData GetWuYingRankingData(int iRanking);
    bool wuYingActive { get; set; }
    void SaveWuYingRankingData();
    WuYingRankingData OldWuYingRankingData { get; }
    bool ReplayGame(FuYingReplayResPacket iReplayPacket, MessageForPresentation[] messageForPresentations,
        Action iCallback = null);
}
