/*
 * Keeps the client-side state of the FuMo boss activity: cached server response packets, lookups
 * into the loaded data tables, and the countdown to the next activity boundary. Two inputs drive
 * the home-page red dot: the boss serial IDs in bossIDList and the isFuMoSelfCanAccept flag. They
 * are filled by the friend-list setter and by broadcast message 184 through OnMessageHandle, and
 * cleared by bossIDListClear. Both paths skip updates while isFuMo reports the FuMo screen is
 * open. InitService must run first so that broadcasts reach OnMessageHandle.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// FuMoService的实现
/// </summary>
public class FuMoService : ServiceBase, IFuMoService
{
    /// <summary>
    /// Orders support entries by harm, largest first, because y is compared to x. For example,
    /// harms 5, 20 and 12 sort to 20, 12, 5.
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Free)]
    private class SortedCompare : IComparer<FuMoSupportStruct>
    {
        public int Compare(FuMoSupportStruct x, FuMoSupportStruct y)
        {
            return y.harm.CompareTo(x.harm); //对战斗力排序，大的排前面
        }
    }
    /// <summary>
    /// Boss serial IDs that light the red dot. Adds are not de-duplicated, so the same ID can
    /// appear several times, and Remove takes out only one occurrence.
    /// </summary>
    List<int> bossIDList = new List<int>();
    FuMoFriendListResPacket _fuMoFriendListResPacket;

    /// <summary>
    /// Set by a FuMoSelf broadcast and cleared only by bossIDListClear; when true, it lights the
    /// red dot even with an empty bossIDList.
    /// </summary>
    bool isFuMoSelfCanAccept;

    public override void InitService()
    {
        // Without this subscription, messages 184 and 0 never reach this service.
        dataModule.OnMessageHandle += OnMessageHandle;
    }

    public long fuMoNextResetTime
    {
        set
        {
        }
    }

    /// <summary>
    /// 本期活动计时
    /// </summary>
    DateTime mFuMoNextResetTime { get; set; }

    /// <summary>
    /// 下期活动开始倒计时
    /// </summary>
    public TimeSpan fuMoNextResetTimer
    {
        get
        {
            // Refreshes only once the cached target has passed. Before the first refresh,
            // mFuMoNextResetTime is DateTime.MinValue, so the first read always refreshes.
            if (mFuMoNextResetTime < dataModule.Now)
            {
                dataModule.deadlineService.GetFuMoDeadline();

                // The deadline values are passed to the DateTime(long) constructor, so they are
                // read as ticks.
                System.DateTime _endTime = new System.DateTime(dataModule.deadlineService.fuMoEndTime);
                System.DateTime _startTime = new System.DateTime(dataModule.deadlineService.fuMoStartTime);

                TeldatiaDebug.Log("--------------------------------EndTime("
                            + _endTime);
                TeldatiaDebug.Log("--------------------------------StartTime("
                             + _startTime);

                // While the activity runs, the countdown targets its end; otherwise it targets the
                // next start.
                mFuMoNextResetTime = (fuMoActive ? _endTime : _startTime);

                TeldatiaDebug.Log("--------------------------------fuMoActive("
                             + fuMoActive);
                TeldatiaDebug.Log("--------------------------------mFuMoNextResetTime("
                               + mFuMoNextResetTime);

                dataModule.BroadcastModuleMessage(119);
            }

            // For example, a target of 20:00 with Now at 18:30 gives 1h30m. If the deadline
            // service returns a time already past, the result is negative and the next read
            // refreshes again.
            return mFuMoNextResetTime - dataModule.Now;
        }
    }

    /// <summary>
    /// 本期活动是否进行
    /// </summary>
    bool _fuMoActive { get; set; }

    public bool fuMoActive
    {
        get
        {
            // Reads the deadline service on every call; the backing property only holds the last
            // value read.
            _fuMoActive = dataModule.deadlineService.fuMoActive;
            return _fuMoActive;
        }
    }

    bool _fuMoFighting { get; set; }

    public bool fuMoFighting
    {
        get
        {
            return _fuMoFighting;
        }
        set
        {

        }
    }

    /// <summary>
    /// 被挑战Boss的SerialID
    /// </summary>
    public int fuMoBossChallenged { get; set; }

    /// <summary>
    /// 为Boss充能量
    /// </summary>
    public int fuMoBossSpiritPower { get; set; }

    /// <summary>
    /// 福神挑战协议
    /// </summary>
    public FuMoChallengeResPacket fuMoChallengeResPacket { get; private set; }

    /// <summary>
    /// Stores the challenge result. For winLose 0 or 1, it deducts the challenged boss's energy
    /// cost from spirit power.
    /// </summary>
    public void SaveFuMoChallengeRes(int bossSerialID, FuMoChallengeResPacket iFuMoChallengeResPacket)
    {
        fuMoBossChallenged = bossSerialID;
        fuMoChallengeResPacket = iFuMoChallengeResPacket;
        if (fuMoChallengeResPacket.winLose == 0 || fuMoChallengeResPacket.winLose == 1)
        {
            FuMoBossStruct[] _fm = null;
            int tempEnergyCost = 0;
            // The "FuMo_IsAT" entry must hold a boxed bool for this cast to succeed. False takes
            // the cost from the friend list; true takes it from the global list.
            if (!(bool)SafeManager.Instance.Get("FuMo_IsAT", null))
            {
                _fm = dataModule.fuMoFriendListResPacket.fuMoBossStruct;
            }
            else
            {
                _fm = dataModule.fuMoGlobalListResPacket.fuMoBossStruct;
            }
            // If several entries match, the last one's cost wins. No match leaves 0, so nothing is
            // deducted. For example, energyCost 30 leads to AddSpiritPower(-30).
            foreach (FuMoBossStruct f in _fm)
            {
                if (fuMoBossChallenged == f.bossSerialID)
                {
                    tempEnergyCost = f.energyCost;
                }
            }
            dataModule.AddSpiritPower(-tempEnergyCost);
        }
    }

    /// <summary>
    /// 获取玩家头像
    /// </summary>
    /// <param name="iFuMoSupportListResPacket"></param>
    public void SaveFuMoSupportListRes(int bossSerialID, FuMoSupportListResPacket iFuMoSupportListResPacket)
    {
        var _supportPacket = iFuMoSupportListResPacket;
        // Array.Sort reorders the incoming packet's array in place, so the caller's packet is
        // sorted too.
        System.Array.Sort(_supportPacket.fuMoSupportStruct, new SortedCompare());
        fuMoSupportListResPacket = _supportPacket;
        int _length = fuMoSupportListResPacket.fuMoSupportStruct.Length;
        // Caches each supporter's icon by player ID so later views can look it up.
        for (int i = 0; i < _length; i++)
        {
            FuMoSupportStruct _temSupport = fuMoSupportListResPacket.fuMoSupportStruct[i];
            int _icon = fuMoSupportListResPacket.fuMoSupportStruct[i].playerIcon;
            playerService.CachePlayerIcon(_temSupport.playerID, _icon);
        }
    }

    /// <summary>
    /// 获取福神Boss数据
    /// </summary>
    /// <param name="bossID"></param>
    /// <returns></returns>
    public FuMoBossData GetFuMoBossData(int bossID)
    {
        // Scans the whole table on every call and returns null when no row has this bossID.
        return dataModule.LoadSourceData<FuMoBossData>().Where(x => x.bossID == bossID).ToArray().FirstOrDefault();
    }

    /// <summary>
    /// 获取福神基础数据
    /// </summary>
    /// <param name="tableID"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public FuMoBaseValueData GetFuMoBaseValueData(int tableID, int level)
    {
        // A row must match both tableID and level; if several match, the first is returned.
        return dataModule.LoadSourceData<FuMoBaseValueData>().Where(x => x.tableID == tableID && x.level == level).ToArray().FirstOrDefault();
    }

    /// <summary>
    /// 获取福神表演排名奖励信息
    /// 配表  Tab05_encamp_fuShenJiangXiao
    /// </summary>
    /// <returns>返回表演排名的奖励</returns>
    public FuMoRepRewardData[] GetFuMoRepRewardData()
    {
        return dataModule.LoadSourceData<FuMoRepRewardData>();
    }

    public FuMoBossInitPacket fuMoBossInitPacket { get; set; }

    /// <summary>
    /// 查看福神协力榜
    /// </summary>
    public FuMoSupportListResPacket fuMoSupportListResPacket { get; private set; }

    /// <summary>
    /// 查看福神列表
    /// </summary>
    public FuMoFriendListResPacket fuMoFriendListResPacket
    {
        get { return _fuMoFriendListResPacket; }
        // Outside the FuMo screen, appends every boss serial ID in the packet and refreshes the
        // dot. On that screen, only the packet is stored.
        set
        {
            _fuMoFriendListResPacket = value;
            if (!isFuMo())
            {
                foreach (var item in fuMoFriendListResPacket.fuMoBossStruct)
                {
                    bossIDList.Add(item.bossSerialID);
                }
                SetFuMoTip();
            }
        }
    }

    /// <summary>
    /// 拉取全服活动列表
    /// </summary>
    public FuMoGlobalListResPacket fuMoGlobalListResPacket { get; set; }

    /// <summary>
    /// 拉取表演协力排名奖励列表
    /// </summary>
    public FuMoRepRewardStatusResPacket fuMoRepRewardStatusResPacket { get; set; }

    /// <summary>
    /// 拉取表演协力排名榜
    /// </summary>
    public FuMoRepRankingListResPacket fuMoRepRankingListResPacket { get; set; }

    /// <summary>
    /// 领取表演协力排名奖励
    /// </summary>
    public FuMoRepRewardResPacket fuMoRepRewardResPacket { get; set; }

    /// <summary>
    /// 初始化个人boss状态
    /// </summary>
    /// <param name="fuMoBossStruct"></param>
    public void SaveFuMoBossInitRes(FuMoBossStruct fuMoBossStruct)
    {
        // Writes into the existing fuMoBossInitPacket, so that packet must be assigned beforehand.
        fuMoBossInitPacket.fuMoBossStruct = fuMoBossStruct;
    }

    /// <summary>
    /// 从全民Boss异常进入特殊场景（特殊关卡）
    /// sceneFuMo
    /// </summary>
    public int fuMoChallengeEntry { get; set; }

    public SceneData fuMoDefaultScene
    {
        get
        {
            // First() throws InvalidOperationException when no scene row has the ID "sceneFuMo".
            return dataModule.LoadSourceData<SceneData>().Where(x => x.sceneID.Equals("sceneFuMo")).First();
        }
    }

    /// <summary>
    /// 拉取Boss演出界面
    /// </summary>
    public FuMoBossData[] GetBossReviewList()
    {
        // Collects the distinct non-null bossID values from SectionChanceData, in first-seen
        // order. Contains is a linear search, so cost grows with the square of the row count.
        var bossList = new List<FuMoBossData>();
        var sectionChanceDatas = dataModule.LoadSourceData<SectionChanceData>();
        foreach (var data in sectionChanceDatas)
        {
            if (!bossList.Contains(data.bossID) && (data.bossID != null))
            {
                bossList.Add(data.bossID);
            }
        }
        return bossList.ToArray();
    }

    /// <summary>
    /// 福神红点数量
    /// </summary>
    /// <returns></returns>
    public int FuMoTipCount()
    {
        //红点的表现逻辑改为，存在福神Boss就显示红点。
        if (bossIDList.Count > 0 || isFuMoSelfCanAccept)
        {
            // Returns a flag of 0 or 1, not the number of bosses.
            return 1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 进入UI界面是调用的方法清空Boss列表
    /// </summary>
    public void bossIDListClear()
    {
        // Both inputs are cleared before SetFuMoTip, so the dot is pushed as 0.
        isFuMoSelfCanAccept = false;
        bossIDList.Clear();
        SetFuMoTip();
    }

    /// <summary>
    /// 检测是否在福神UI界面
    /// </summary>
    /// <returns></returns>
    bool isFuMo()
    {
        // ContainsKey is checked before Get. The result is true only when the stored back command
        // equals the name of UI_Global_FuMo.
        if (SafeManager.Instance.ContainsKey("UI_Global_Back_Command") &&
            (string)SafeManager.Instance.Get("UI_Global_Back_Command", null) == UI_CommandEnum.UI_Global_FuMo.ToString())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 显示红点
    /// </summary>
    void SetFuMoTip()
    {
        // Pushes the current 0 or 1 from FuMoTipCount to the home page.
        dataModule.homePageService.SetFunctionExclamation(eSubFunction.FuMo, FuMoTipCount());
    }

    /// <summary>
    /// 水晶龙本服转化排名
    /// </summary>
    public int fumoCollectRanking { get; set; }

    /// <summary>
    /// 水晶龙摇奖范围
    /// </summary>
    public int fumoCollectRange { get; set; }

    /// <summary>
    ///福神广播
    /// </summary>
    /// <param name="iMsgCode"></param>
    /// <param name="iSender"></param>
    /// <param name="iObject"></param>
    private void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        if (iMsgCode == 184)
        {
            // Message 184 carries a boxed byte type, an int boss serial ID and a long support ID,
            // in that order. Each unboxing cast needs that exact boxed type.
            byte broadcastType = (byte)iObject[0];
            int bossSerialID = (int)iObject[1];
            long supportID = (long)iObject[2];
            TeldatiaDebug.Log("---------eBroadcastType---------("
                         + (eBroadcastType)broadcastType);
            switch ((eBroadcastType)broadcastType)
            {
                case eBroadcastType.FuMoFriend:
                    // On the FuMo screen the broadcast is dropped, and the dot is not refreshed.
                    if (isFuMo())
                    {
                        return;
                    }
                    // A positive support ID adds the boss. Zero or a negative ID removes one
                    // occurrence if one is present.
                    if (supportID > 0)
                    {
                        bossIDList.Add(bossSerialID);
                    }
                    else if (bossIDList.Contains(bossSerialID))
                    {
                        bossIDList.Remove(bossSerialID);
                    }
                    SetFuMoTip();
                    break;
                case eBroadcastType.FuMoOpenOrClose:
                    if (bossSerialID > 0)
                    {
                        fuMoFighting = true;
                    }
                    else
                    {
                        fuMoFighting = false;
                    }
                    break;
                case eBroadcastType.FuMoSelf:
                    if (isFuMo())
                    {
                        return;
                    }
                    isFuMoSelfCanAccept = true;
                    // Sets the dot to 1 directly rather than through FuMoTipCount.
                    dataModule.homePageService.SetFunctionExclamation(eSubFunction.FuMo, 1);
                    break;
                case eBroadcastType.DailyReset:
                    // Re-fetches the deadlines and re-sends module message 119, the same pair of
                    // calls the countdown getter makes on refresh.
                    dataModule.deadlineService.GetFuMoDeadline();
                    dataModule.BroadcastModuleMessage(119);
                    break;
                default:
                    break;
            }
        }
        else if (iMsgCode == 0 && fuMoBossInitPacket.fuMoBossStruct.bossSerialID > 0)
        {
            // Reached for message 0 only when the init packet holds a boss serial ID above 0. That
            // condition reads fuMoBossInitPacket, so the packet must be assigned before any
            // message 0 arrives. The command receives the Login entry source as an sbyte.
            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuMoPublicBossCommand).ToString(), (sbyte)ePublicBossInitFromType.Login);
        }
    }

    //福神
    public FuMoBossStruct theBattleTempBossStruct { get; set; }

    /// <summary>
    /// Backing list for the top-10 ranking; the getter returns a copy as an array.
    /// </summary>
    List<FuMoRepTop10RankingStruct> fuMoRepTop10RankingList = new List<FuMoRepTop10RankingStruct>();

    public FuMoRepTop10RankingStruct[] FuMoRepTop10RankingList
    {
        get
        {
            return fuMoRepTop10RankingList.ToArray();
        }
        set
        {
            // Replaces the contents rather than appending. Each icon string goes through
            // int.Parse, which throws FormatException on non-numeric text.
            fuMoRepTop10RankingList.Clear();
            fuMoRepTop10RankingList.AddRange(value);
            foreach (var x in value)
            {
                playerService.CachePlayerIcon(x.playerID, int.Parse(x.icon));
            }
        }
    }
}

/// <summary>
/// Holds a deadline ID with its start and end times.
/// </summary>
public class FuMoLimitStruct
{
    public int deadlineID;
    public System.DateTime startTime;
    public System.DateTime endTime;
}
