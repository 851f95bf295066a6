/*
 * Holds the client-side state of the WuYing ranking mode: challenge counts, costs, cooldown and
 * bonus times, report lists, ranking and revenge lists, and a cache of other players' detail
 * packets. InitService must run first, because it subscribes to dataModule messages. Broadcast
 * code 184 then toggles the active flag, flags new reports or triggers a daily reset through
 * GUICommandModule commands. The current ranking band is looked up from WuYingRankingData source
 * data and cached until selfRanking leaves its range. ReplayGame swaps the GUI into the fighting
 * view and back around a replay stage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WuYingService : ServiceBase, IWuYingService
{
    const int WUYING_FAST_REPORT_MAX = 3;
    /// <summary>
    /// Cap on how many entries AddNewReport and AddNewFastReport keep in their lists.
    /// </summary>
    const int WUYING_REPORT_MAX = 30;
    public RankingStruct mSelfRankingStruct;

    /// <summary>
    /// Key under which a Hashtable of WuYingPlayerDeitalResPacket, keyed by player ID, is stored in
    /// dataModule.mObjectCache.
    /// </summary>
    private const string OTHER_PLAYER_CACHE_KEY = " OTHER_PLAYER_CACHE";
    List<WuYingReport> mAllWuYingReport = new List<WuYingReport>();
    List<WuYingReport> mAllWuYingFastReport = new List<WuYingReport>();
    List<RankingStruct> mAllWuYingRankingStruct = new List<RankingStruct>();
    List<RankingStruct> mAllWuYingRevengeStruct = new List<RankingStruct>();

    public override void InitService()
    {
        // Without this subscription, OnMessageHandle never runs and broadcasts leave the active
        // flag and report state unchanged.
        dataModule.OnMessageHandle += OnMessageHandle;
    }

    public byte wuYingChallengeAmount
    {
        get;
        set;
    }

    public long wuYingNextChallngeTime
    {
        // Write-only: the server's long value is converted to a DateTime, and
        // wuYingNextChallngeTimer reports the time left against dataModule.Now, which goes
        // negative once that moment has passed.
        set
        {
            mWuYingNextChallngeTime = dataModule.ConvertLongToDateTime(value);
        }
    }

    private DateTime mWuYingNextChallngeTime
    {
        get;
        set;
    }

    public TimeSpan wuYingNextChallngeTimer
    {
        get
        {
            return mWuYingNextChallngeTime - dataModule.Now;
        }
    }

    public long wuYingNextBonusTime
    {
        set
        {
            mWuYingNextBonusTime = dataModule.ConvertLongToDateTime(value);
        }
    }

    private DateTime mWuYingNextBonusTime
    {
        get;
        set;
    }

    public TimeSpan wuYingNextBonusTimer
    {
        get
        {
            return mWuYingNextBonusTime - dataModule.Now;
        }
    }

    public short wuYingCoolDownCost
    {
        get;
        set;
    }

    public short wuYingAddedChallngeCost
    {
        get;
        set;
    }

    public byte wuYingFreeRevengeAmount
    {
        get;
        set;
    }

    public bool isLoadingWuYingRankingList
    {
        get;
        set;
    }

    public bool isLoadingWuYingTopList
    {
        get;
        set;
    }

    public bool wuYingActive
    {
        get;
        set;
    }

    public int selfRanking //自己的排名
    {
        get;
        set;
    }

    public RankingStruct selfRankingStruct
    {
        // The same RankingStruct instance is reused and refreshed from dataModule and selfRanking
        // on every read, so earlier references see the new values.
        get
        {
            if(mSelfRankingStruct == null)
            {
                mSelfRankingStruct = new RankingStruct();
            }
            mSelfRankingStruct.name = dataModule.playerName;
            mSelfRankingStruct.playerID = dataModule.playerID;
            mSelfRankingStruct.playerRanking = selfRanking;
            mSelfRankingStruct.playerIconID= dataModule.playerIcon;
            mSelfRankingStruct.vipLevel = dataModule.vip;
            return mSelfRankingStruct;
        }        
    }
    WuYingRankingData mWuYingRankingData;
    public WuYingRankingData wuYingRankingData
    {
        get
        {
            // The band is looked up again only when none is cached or selfRanking is outside its
            // inclusive start..end range. For example, a cached band of 1–10 with selfRanking 12
            // triggers a new lookup, which may return null.
            if(mWuYingRankingData==null
            ||selfRanking<mWuYingRankingData.startRanking
            ||selfRanking>mWuYingRankingData.endRanking)
            {
                mWuYingRankingData=GetWuYingRankingData(selfRanking);
            }
            return mWuYingRankingData;
        }
    }

    public WuYingRankingData OldWuYingRankingData
    {
        get;
        private set;
    }

    /// <summary>
    /// Scans all bands in source order and returns the first whose inclusive range contains
    /// iRanking. If none matches, it logs a warning and returns null.
    /// </summary>
    public WuYingRankingData GetWuYingRankingData(int iRanking)
    {
        WuYingRankingData[] tAllData=dataModule.LoadSourceData<WuYingRankingData>();
        foreach(WuYingRankingData tData in tAllData)
        {
            if(iRanking>=tData.startRanking&&iRanking<=tData.endRanking)
            {
                return tData;
            }
        }
        TeldatiaDebug.LogWarning(string.Format("WuYingRankingData not found : {0}",iRanking));
        return null;
    }


    // 全部战报
    public WuYingReport[] allWuYingReport
    {
        get
        {
            return mAllWuYingReport.ToArray();
        }
        set
        {
            // Assigning replaces the whole list and sorts it newest first with SortedCompare.
            mAllWuYingReport.Clear();
            mAllWuYingReport.AddRange(value);
            mAllWuYingReport.Sort(new SortedCompare());
        }
    }
    public byte is_NewReport
    {
        get;
        set;
    }
    public void AddNewReport(WuYingReport[] iWuYingReport)
    {
        // New reports are merged, sorted newest first, then cut to WUYING_REPORT_MAX. For example,
        // 28 stored plus 5 new gives 33, and the 3 oldest at indices 30–32 are removed.
        mAllWuYingReport.AddRange(iWuYingReport);
        mAllWuYingReport.Sort(new SortedCompare());
        if(mAllWuYingReport.Count > WUYING_REPORT_MAX)
        {
            int tRemoveRange = mAllWuYingReport.Count - WUYING_REPORT_MAX;
            mAllWuYingReport.RemoveRange(WUYING_REPORT_MAX, tRemoveRange);
        }
    }

    public WuYingReport[] allWuYingFastReport
    {
        get
        {
            WuYingReport[] tResult=mAllWuYingFastReport.ToArray();
            return tResult;
        }

    }

    public void ClearFastReport()
    {
        mAllWuYingFastReport.Clear();
    }
    public void AddNewFastReport(WuYingReport[] iWuYingReport)
    {
        // Fast reports are kept in arrival order without sorting, so trimming keeps the first 30
        // added and drops the excess from the end.
        mAllWuYingFastReport.AddRange(iWuYingReport);
        if (mAllWuYingFastReport.Count > WUYING_REPORT_MAX)
        {
            int tRemoveRange = mAllWuYingFastReport.Count - WUYING_REPORT_MAX;
            mAllWuYingFastReport.RemoveRange(WUYING_REPORT_MAX, tRemoveRange);
        }
    }

    public RankingStruct[] allWuYingRankingStruct
    {
        get
        {
            return mAllWuYingRankingStruct.ToArray(); 
        }
        set
        {
            mAllWuYingRankingStruct.Clear();

            // Every player's icon ID is also handed to playerService so it is cached under that
            // player's ID.
            mAllWuYingRankingStruct.AddRange(value);
            foreach (RankingStruct tRankingStruct in value)
            {
                playerService.CachePlayerIcon(tRankingStruct.playerID, tRankingStruct.playerIconID);
            }
        }
    }


    public bool isLoadingWuYingRevengeList{ get; set; }

    public RankingStruct[] allWuYingRevengeStruct
    {
        get
        {
            return mAllWuYingRevengeStruct.ToArray(); 
        }
        set{
            // Each incoming player ID is logged before the list is replaced.
            foreach (var tItem in value)
            {
                TeldatiaDebug.Log(tItem.playerID);
            }
            mAllWuYingRevengeStruct.Clear();
            mAllWuYingRevengeStruct.AddRange(value);
        }
    }

    public void AddOtherPlayerInCache(int PID, WuYingPlayerDeitalResPacket iWuYingPlayerDeitalResPacket)
    {
        // The cache Hashtable is created and registered on first use.
        var OtherPlayerCache = dataModule.mObjectCache.Get(OTHER_PLAYER_CACHE_KEY) as Hashtable;
        if (OtherPlayerCache == null)
        {
            OtherPlayerCache = new Hashtable();
            dataModule.mObjectCache.Cache(OTHER_PLAYER_CACHE_KEY, OtherPlayerCache);

        }
        List<RankingStruct> tAllRankingStruct = new List<RankingStruct>();
        tAllRankingStruct.AddRange(allWuYingRankingStruct);
        tAllRankingStruct.AddRange(allWuYingRevengeStruct);
        // The ranking entry is taken from selfRankingStruct for the local player. For anyone else
        // it is the first match in the ranking list and then the revenge list, or null if the ID
        // is in neither.
        if (PID == dataModule.playerID)
        {
            iWuYingPlayerDeitalResPacket.rankingStruck = selfRankingStruct;
        }
        else
        {
            iWuYingPlayerDeitalResPacket.rankingStruck = tAllRankingStruct.Where(_Ranking => _Ranking.playerID == PID).FirstOrDefault();
        }
        // cacheTime is stamped with Time.time only when the ID is first added; a replacing packet
        // keeps whatever cacheTime it already carries.
        if (OtherPlayerCache.ContainsKey(PID))
        {

            OtherPlayerCache[PID] = iWuYingPlayerDeitalResPacket;
        }
        else
        {
            iWuYingPlayerDeitalResPacket.cacheTime = Time.time;
            OtherPlayerCache.Add(PID, iWuYingPlayerDeitalResPacket);
        }
    }
    public WuYingPlayerDeitalResPacket GetOtherPlayerDeital(int PID)
    {
        // Returns null if the cache did not exist yet (an empty one is created) or if the ID has
        // no entry, since the Hashtable indexer yields null for missing keys.
        var OtherPlayerCache = dataModule.mObjectCache.Get(OTHER_PLAYER_CACHE_KEY) as Hashtable;
        if (OtherPlayerCache == null)
        {
            OtherPlayerCache = new Hashtable();
            dataModule.mObjectCache.Cache(OTHER_PLAYER_CACHE_KEY, OtherPlayerCache);
            return null;
        }
        return OtherPlayerCache[PID] as WuYingPlayerDeitalResPacket;
    }


    public WuYingPvPDataPacket wuYingPvPDataPacket
    {
        get;
        set;
    }

    public string enemyName
    {
        get;
        set;
    }

    public SceneData wuYingSceneData
    {
        get
        {
            // Enumerable.First throws if no SceneData has the sceneID "scenePVP".
            return dataModule
                .LoadSourceData<SceneData>()
                .Where(x => x.sceneID.Equals("scenePVP"))
                .First();
        }
    }

    public void SetWuYingResultData()
    {
        // wuYingPvPDataPacket must be set before this call, because its items_data are what get
        // added.
        dataModule.AddItems(wuYingPvPDataPacket.items_data);
    }

    public void SaveWuYingRankingData()
    {
        // Reading wuYingRankingData here may first refresh the cached band for the current
        // selfRanking before it is stored as the old one.
        OldWuYingRankingData = wuYingRankingData;
    }

    [NetIOStatus(NetIOStatus.eIOStatus.QueueRequest)]
    class SortedCompare : IComparer<WuYingReport>
    {
        public int Compare(WuYingReport x, WuYingReport y)
        {
            // Comparing y to x orders reports by time descending, newest first.
            return y.time.CompareTo(x.time);
        }

    }

    void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        // Only message code 184 is handled. iObject[0] must hold a boxed byte broadcast type and
        // iObject[2] a boxed long time, or the casts throw.
        if (iMsgCode == 184)
        {
            if(iObject[0] == null) {
                TeldatiaDebug.LogError("eMsgCode.Broadcast;iObject[0] == null");
            	return;
            }
            if(iObject[2] == null) {
                TeldatiaDebug.LogError("eMsgCode.Broadcast;iObject[2] == null");
            	return;
            }
            byte tBroadcastType = (byte)iObject[0];
            long tTime=(long)iObject[2];
            switch ((eBroadcastType)tBroadcastType)
            {
                case eBroadcastType.WuYingOpenOrClose:
                    // A positive time marks the mode as active, and the same value is stored as
                    // the next bonus time after the module message is broadcast.
                    if (tTime>0)
                    {
                        wuYingActive = true;
                    }
                    else
                    {
                        wuYingActive = false;
                    }
                    dataModule.BroadcastModuleMessage(83);
                    wuYingNextBonusTime = tTime;
                    break;
                case eBroadcastType.WuYingHaveNewReport:
                    // The new-report flag, broadcast and ranking-list command are all skipped when
                    // the WuYing sub-function is unavailable.
                    if (!dataModule.CanUseSubFunction(eSubFunction.WuYing))
                    {
                        TeldatiaDebug.LogError("can not use eSubFunction.WuYing");
                        return;
                    }
                    is_NewReport = 1;
                    dataModule.BroadcastModuleMessage(84);
                    GUICommandModule tCommandModule=(GUICommandModule)TeldatiaModuleManager.Instance.FindModule<GUICommandModule>();
                    // The command is looked up by the full type name of WuYingRankingList, so the
                    // name registered with the command system must match it.
                    tCommandModule.ExecuteCommand(typeof(WuYingRankingList).ToString());
                    break;
                case eBroadcastType.DailyReset:
                    GUICommandModule tCommandModule2=(GUICommandModule)TeldatiaModuleManager.Instance.FindModule<GUICommandModule>();
                    // A daily reset only dispatches the reset command; no fields here change
                    // directly.
                    tCommandModule2.ExecuteCommand(typeof(WuYingResetChallengeAmount).ToString());
                break;
                default:
                    break;
            }
        }
    }

    public bool ReplayGame(FuYingReplayResPacket iReplayPacket, MessageForPresentation[] messageForPresentations, Action iCallback = null)
    {
        // The fighting view is shown before the packet is checked. A null packet then returns
        // false without creating a stage.
        TeldatiaGUIManager.Instance.ChangeView("TAll", string.Empty, string.Empty, "Fighting", "V_Fighting_TAll", false, false);
        if(iReplayPacket != null) {
        	// When the replay stage finishes, the global view is restored first and only then is
        	// the optional iCallback invoked.
        	StageFactory.CreateReplayStageModule(iReplayPacket, messageForPresentations, ()=>{
                    TeldatiaGUIManager.Instance.ChangeView("TAll", string.Empty, string.Empty, "Global", "V_Global_TAll", false, false);
                    if(iCallback != null)
                        iCallback();
                });
        	return true;
        }
        return false;
    }
}
