/*
 * Tracks time windows from the DeadlineData table and from the server's daily chapter limits, and
 * reports which are open now and when the next relevant start or end falls. The configured list is
 * built for the current day at init and on each daily reset, keeping only rows whose weekday cycle
 * includes today. The server list arrives through the message handler. GetDeadlineLimitStructArray
 * merges both lists and, in one pass, returns the chapter windows open now while setting the
 * chapter and eat-chicken times on the service. Deadline ID ranges choose the kind: 1000–1999 for
 * FuMo, 3000–3999 for FuYing and 4000–4999 for eat-chicken.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 期限類別結構
/// </summary>
public class DeadlineLimitStruct
{
    /// <summary>
    /// 期限編號
    /// </summary>
    public int deadlineID = -1;

    /// <summary>
    /// 影響章節的編號
    /// </summary>
    public int chapterID = -1;

    /// <summary>
    /// 開始時間
    /// </summary>
    public DateTime startTime;

    /// <summary>
    /// 結束時間
    /// </summary>
    public DateTime endTime;
}

/// <summary>
/// 吃雞結構
/// </summary>
public class EatChickenTimeAndActiveStruct
{
    /// <summary>
    /// 吃雞時間
    /// </summary>
    public long EatChickenTime = -1;

    /// <summary>
    /// 吃雞是否活動中
    /// </summary>
    public bool isEatChicken = false;
}

/// <summary>
/// 截止服務
/// </summary>
public class DeadlineService : ServiceBase, IDeadlineService
{
    #region //// [ 7-11 期限時間、結束時間 ］ ////

    /// <summary>
    /// 7-11 期限時間
    /// </summary>
    public long chapterLimitCheckStart { get; set; }

    /// <summary>
    /// 7-11 結束時間
    /// </summary>
    public long chapterLimitCheckEnd { get; set; }
    #endregion

    #region //// [ FuYing 配置的ID範圍 ] ////
    /// <summary>
    /// Inclusive bounds of the FuYing ID range used by GetDailyFuYingDeadline. SetDeadlineDataList
    /// also reuses the upper bound.
    /// </summary>
    private const int FUYING_ID_MIN = 3000;
    private const int FUYING_ID_MAX = 3999;
    #endregion

    #region //// [ 負魔配置時間 ] ////

    /// <summary>
    /// 負魔開始時間
    /// </summary>
    public long fuMoStartTime { get; set; }

    /// <summary>
    /// 負魔結束時間
    /// </summary>
    public long fuMoEndTime { get; set; }

    /// <summary>
    /// 負魔是否開啟
    /// </summary>
    public bool fuMoActive { get; set; }
    #endregion

    #region //// [ 吃雞的時間範圍]////

    /// <summary>
    /// 活動中的吃雞時間
    /// </summary>
    public long eatChickenTime { get; set; }

    /// <summary>
    /// 吃雞是否開啟
    /// </summary>
    public bool eatChickenActive { get; set; }
    #endregion



    #region //// [期限服務] ////
    /// <summary>
    /// 日常挑戰章節期限
    /// </summary>
    List<DeadlineLimitStruct> dailyChapterLimitList = new List<DeadlineLimitStruct>();

    /// <summary>
    /// 配置表章節期限
    /// </summary>
    List<DeadlineLimitStruct> deadlineDataFromSourceLimitList = new List<DeadlineLimitStruct>();

    /// <summary>
    /// 期限的列表
    /// </summary>
    List<DeadlineLimitStruct> deadlineDataLimitList = new List<DeadlineLimitStruct>();


    public DeadlineService()
    {

    }

    public override void InitService()
    {
        // Subscribes before loading the configured list, so the chapter limit response and the
        // daily reset reach OnMessageHandle.
        dataModule.OnMessageHandle += this.OnMessageHandle;

        InitDeadlineDataChapterList();
    }

    private void InitDeadlineDataChapterList()
    {
        SetDeadlineDataList();
    }

    /// <summary>
    /// 設定當期日常章節限制
    /// </summary>
    /// <param name="chapterLimitListRequestResPacket"></param>
    private void SetDailyChapterLimit( ChapterLimitListRequestResPacket chapterLimitListRequestResPacket )
    {
        dailyChapterLimitList.Clear();

        // The packet's chapterIDs, startTime and endTime are parallel arrays read at the same
        // index, so the time arrays must be at least as long as chapterIDs. These entries keep
        // deadlineID -1, so they never count as eat-chicken windows.
        for ( int i = 0; i < chapterLimitListRequestResPacket.chapterIDs.Length; i++ )
        {
            var deadlineStruct = new DeadlineLimitStruct();
            deadlineStruct.chapterID = chapterLimitListRequestResPacket.chapterIDs[ i ];
            deadlineStruct.startTime = dataModule.ConvertLongToDateTime( chapterLimitListRequestResPacket.startTime[ i ] );
            deadlineStruct.endTime = dataModule.ConvertLongToDateTime( chapterLimitListRequestResPacket.endTime[ i ] );

            dailyChapterLimitList.Add( deadlineStruct );
        }
    }

    /// <summary>
    /// 設定配置中的期限限制
    /// </summary>
    private void SetDeadlineDataList()
    {
        // The configured list depends on today's date and weekday, which is why it is rebuilt on a
        // daily reset.
        var deadlines = dataModule.LoadSourceData<DeadlineData>();

        deadlineDataFromSourceLimitList.Clear();

        foreach ( var data in deadlines )
        {
            //略過ID在2000~3999的設定不加入判斷
            if ( data.deadlineID >= 2000 && data.deadlineID <= FUYING_ID_MAX )
            {
                continue;
            }

            //是否每週的循環週期(cycleType == -1表示日常、其他代表每週的星期)
            if ( data.cycleType == "-1" )
            {
                AddDeadlineDataLimitList( data );
            }
            else
            {
                // Entries are weekday numbers as in DayOfWeek (0 is Sunday), separated by '#'.
                // int.Parse throws on an entry that is not a number, and a weekday listed twice
                // adds the row twice.
                var cycle = data.cycleType;
                var cycleArray = cycle.Split( '#' );

                foreach ( var cycleValue in cycleArray )
                {
                    if ( int.Parse( cycleValue ) != (int)dataModule.Now.DayOfWeek )
                        continue;
                    AddDeadlineDataLimitList( data );
                }
            }
        }
    }

    private void AddDeadlineDataLimitList( DeadlineData deadlineData )
    {
        // The start defaults to today at 00:00:00 and the end to today at 23:59:59.
        // CheckDeadlineData narrows them using the row's date and time strings.
        var startTime = CheckDeadlineData( new DateTime( dataModule.Now.Year, dataModule.Now.Month, dataModule.Now.Day, 0, 0, 0 ), deadlineData.startDate, deadlineData.startTime, true );
        var endTime = CheckDeadlineData( new DateTime( dataModule.Now.Year, dataModule.Now.Month, dataModule.Now.Day, 23, 59, 59 ), deadlineData.endDate, deadlineData.endTime, false );

        var deadlineLimitStruct = new DeadlineLimitStruct();
        deadlineLimitStruct.deadlineID = deadlineData.deadlineID;

        // Rows without an influenced chapter keep chapterID -1, which GetDeadlineLimitStructArray
        // treats as not tied to a chapter.
        if ( deadlineData.influencedChapter != null )
        {
            deadlineLimitStruct.chapterID = deadlineData.influencedChapter.chapterID;
        }
        deadlineLimitStruct.startTime = startTime;
        deadlineLimitStruct.endTime = endTime;

        deadlineDataFromSourceLimitList.Add( deadlineLimitStruct );
    }

    /// <summary>
    /// "-1" marks an unset date or time. With no date, an unset time keeps the default and a set
    /// time replaces it outright. With a date, the parsed date replaces the default, and a set time
    /// then clamps it: a start moves up to the time if the time is later, and an end moves back to
    /// it if the time is earlier.
    /// </summary>
    private DateTime CheckDeadlineData( DateTime _dateTime, string _Date, string _Time, bool isStart )
    {
        if ( _Date == "-1" )
        {
            if ( _Time == "-1" )
            {
                return _dateTime;
            }
            else
            {
                var _chageTime = DateTime.Parse( _Time, null, System.Globalization.DateTimeStyles.RoundtripKind );
                _dateTime = _chageTime;

                return _dateTime;
            }
        }
        else
        {
            _dateTime = DateTime.Parse( _Date, null, System.Globalization.DateTimeStyles.RoundtripKind );
        }

        if ( _Time == "-1" )
        {
            return _dateTime;
        }
        else
        {
            var _chageTime = DateTime.Parse( _Time, null, System.Globalization.DateTimeStyles.RoundtripKind );

            if ( isStart )
            {
                if ( _dateTime.Ticks < _chageTime.Ticks )
                {
                    _dateTime = _chageTime;
                }
            }
            else
            {
                if ( _dateTime.Ticks > _chageTime.Ticks )
                {
                    _dateTime = _chageTime;
                }
            }
        }

        return _dateTime;
    }

    /// <summary>
    /// Finds the next occurrence of specialTime on a cycle weekday and caps it at endDate, with no
    /// cap when endDate is "-1". The search counts from now, or from startDate when that lies
    /// ahead. An unset specialTime takes the hour and minute of startDate.
    /// </summary>
    private DateTime GetSpecialTimeWithCycle( DateTime nowTime, string startDate, string endDate, string specialTime, string cycleTime )
    {
        var endDateTime = endDate != "-1" ? DateTime.Parse( endDate, null, System.Globalization.DateTimeStyles.RoundtripKind ) : DateTime.MaxValue;

        if ( startDate == "-1" )
        {
            var resultDate = GetDayTimeCycle( nowTime, specialTime, cycleTime );

            return resultDate <= endDateTime ? resultDate : endDateTime;
        }

        var startDateTime = DateTime.Parse( startDate, null, System.Globalization.DateTimeStyles.RoundtripKind );

        // A start date still ahead makes the search begin on that date instead of today.
        if ( nowTime < startDateTime )
        {
            var iFixedDate = DateTime.Parse( startDate, null, System.Globalization.DateTimeStyles.RoundtripKind );
            if ( specialTime == "-1" )
            {
                var iSpecialTime = string.Format( "{0}:{1}", iFixedDate.Hour, iFixedDate.Minute );
                var resultDate = GetDayTimeCycle( iFixedDate, iSpecialTime, cycleTime );
                return resultDate <= endDateTime ? resultDate : endDateTime;
            }
            else
            {
                var resultDate = GetDayTimeCycle( iFixedDate, specialTime, cycleTime );

                return resultDate <= endDateTime ? resultDate : endDateTime;
            }
        }
        else
        {
            if ( specialTime == "-1" )
            {
                var iFixedDate = DateTime.Parse( startDate, null, System.Globalization.DateTimeStyles.RoundtripKind );

                var iSpecialTime = string.Format( "{0}:{1}", iFixedDate.Hour, iFixedDate.Minute );
                var resultDate = GetDayTimeCycle( nowTime, iSpecialTime, cycleTime );

                return resultDate <= endDateTime ? resultDate : endDateTime;
            }
            else
            {
                var resultDate = GetDayTimeCycle( nowTime, specialTime, cycleTime );

                return resultDate <= endDateTime ? resultDate : endDateTime;
            }
        }
    }

    private void SetDeadlineLimitStructList()
    {
        // Rebuilt from both sources on every call, with the server entries first.
        deadlineDataLimitList.Clear();

        if ( dailyChapterLimitList.Count > 0 )
            deadlineDataLimitList.AddRange( dailyChapterLimitList );

        if ( deadlineDataFromSourceLimitList.Count > 0 )
            deadlineDataLimitList.AddRange( deadlineDataFromSourceLimitList );
    }

    /// <summary>
    /// 關卡鎖定資料結構陣列
    /// </summary>
    /// <returns></returns>
    public DeadlineLimitStruct[] GetDeadlineLimitStructArray()
    {
        SetDeadlineLimitStructList();

        // The outputs are reset before the scan. 0 means no value was found, matching the sentinel
        // in GetRecentTime.
        chapterLimitCheckStart = 0;
        chapterLimitCheckEnd = 0;

        eatChickenTime = 0;
        eatChickenActive = false;

        long eatChickenStartTime = 0;
        long eatChickenEndTime = 0;

        var deadlineData = new List<DeadlineLimitStruct>();

        foreach ( var deadline in deadlineDataLimitList )
        {
            // The comparisons are strict, so a window has not started at exactly its start time
            // and has not ended at exactly its end time.
            var isStart = dataModule.Now > deadline.startTime;
            var isEnd = dataModule.Now > deadline.endTime;



            // A window that has not started offers its start as a candidate for the earliest
            // upcoming start.
            if ( isStart == false )
            {
                if ( deadline.chapterID != -1 )
                {
                    chapterLimitCheckStart = GetRecentTime( chapterLimitCheckStart, deadline.startTime.Ticks );
                }

                if ( IsEatChickendeadline( deadline ) )
                {
                    eatChickenStartTime = GetRecentTime( eatChickenStartTime, deadline.startTime.Ticks );


                }
            }

            // A window that has not ended offers its end as a candidate for the earliest pending
            // end. This includes windows that have not started yet.
            if ( isEnd == false )
            {
                if ( deadline.chapterID != -1 )
                {
                    chapterLimitCheckEnd = GetRecentTime( chapterLimitCheckEnd, deadline.endTime.Ticks );
                }

                if ( IsEatChickendeadline( deadline ) )
                {
                    eatChickenEndTime = GetRecentTime( eatChickenEndTime, deadline.endTime.Ticks );

                }
            }

            // Only chapter-bound windows open right now are returned. An eat-chicken window open
            // now sets the active flag, which stays set for the rest of the scan.
            if ( isStart && ( isEnd == false ) )
            {
                if ( deadline.chapterID != -1 )
                {
                    deadlineData.Add( deadline );
                }

                if ( IsEatChickendeadline( deadline ) )
                {
                    eatChickenActive = true;
                }
            }

            // Recomputed on each pass, so after the loop it holds the earliest pending eat-chicken
            // end if any eat-chicken window is open, and otherwise the earliest upcoming
            // eat-chicken start. Example: one window opened an hour ago and ends in two hours, and
            // another starts tomorrow; the result is the end two hours ahead.
            if ( eatChickenActive )
            {
                eatChickenTime = eatChickenEndTime;//代表活動中的時間
            }
            else
            {
                eatChickenTime = eatChickenStartTime;//代表活動前的時間
            }
        }
        return deadlineData.ToArray();
    }
    /// <summary>
    /// 取得負魔卡池的時間
    /// </summary>
    public void GetFuMoDeadline()
    {
        // Reads FuMo rows straight from the table. Their startDate and endDate are parsed as full
        // date-times, with no weekday cycle or separate time.
        var deadlines = dataModule.LoadSourceData<DeadlineData>();

        fuMoStartTime = 0;
        fuMoEndTime = 0;
        fuMoActive = false;

        var fuMoDeadline = deadlines.Where(_deadline => IsFuModeadline(_deadline));

        foreach (var deadline in fuMoDeadline)
        {
            var startTime = DateTime.Parse(deadline.startDate, null, System.Globalization.DateTimeStyles.RoundtripKind);
            var endTime = DateTime.Parse(deadline.endDate, null, System.Globalization.DateTimeStyles.RoundtripKind);

        
            var isStart = dataModule.Now > startTime;
            var isEnd = dataModule.Now > endTime;

            if (isStart == false)
            {
                fuMoStartTime = GetRecentTime(fuMoStartTime, startTime.Ticks);
                TeldatiaDebug.Log("--------------------fuMoStartTime--------1---------(" + new DateTime(fuMoStartTime));
            }

            if (isEnd == false)
            {
                fuMoEndTime = GetRecentTime(fuMoEndTime, endTime.Ticks);
                TeldatiaDebug.Log("--------------------fuMoEndTime---------1--------(" + new DateTime(fuMoEndTime));
            }
            // FuMo is active when any FuMo window contains now.
            if (isStart && (isEnd == false))
            {
                fuMoActive = true;
            }
        }
    }

    public EatChickenTimeAndActiveStruct EatChickenTimeAndActive()
    {
        // Called for its effect on eatChickenTime and eatChickenActive; the returned chapter array
        // is discarded.
        GetDeadlineLimitStructArray();

        var eatChickenTimeAndActiveStruct = new EatChickenTimeAndActiveStruct();

        eatChickenTimeAndActiveStruct.isEatChicken = eatChickenActive;
        // With no eat-chicken window found, the time falls back to 23:59:59 today plus 10,000,000
        // ticks (one second), which is the next midnight.
        if ( eatChickenTime == 0 )
        {
            var cleanTime = new DateTime( dataModule.Now.Year, dataModule.Now.Month, dataModule.Now.Day, 23, 59, 59 );
            eatChickenTime = cleanTime.Ticks + 10000000;
        }

        eatChickenTimeAndActiveStruct.EatChickenTime = eatChickenTime;//代表兩者都為假的時間

        return eatChickenTimeAndActiveStruct;
    }

    /// <summary>
    /// 取得最早的時間
    /// </summary>
    /// <param name="checkData"></param>
    /// <param name="deadlineData"></param>
    /// <returns></returns>
    private long GetRecentTime( long checkData, long deadlineData )
    {
        // Keeps the earlier of the two tick values, treating 0 as unset. Folding 500, 300 and 800
        // into a start of 0 gives 500, then 300, then 300.
        if ( checkData == 0 )
        {
            checkData = deadlineData;
        }
        else if ( checkData > deadlineData )
        {
            checkData = deadlineData;
        }
        return checkData;
    }

    private bool IsFuModeadline( DeadlineData deadlineData )
    {
        // The ID range is inclusive, as is the eat-chicken range below.
        return deadlineData.deadlineID >= 1000 && deadlineData.deadlineID <= 1999;
    }

    private bool IsEatChickendeadline( DeadlineLimitStruct deadlineData )
    {
        return deadlineData.deadlineID >= 4000 && deadlineData.deadlineID <= 4999;
    }

    private void OnMessageHandle( int iMsgCode, string iSender, params object[] iObject )
    {
        // Stores the server's chapter limits, then notifies DataModule that the deadline data is
        // set.
        if ( iMsgCode == ModuleMessage.OnChapterLimitListRequestResHandle )
        {
            var chapterLimitListRequestResPacket = iObject[ 0 ] as ChapterLimitListRequestResPacket;
            SetDailyChapterLimit( chapterLimitListRequestResPacket );

            TeldatiaModuleManager.Instance.SendMessage( typeof ( DataModule ).ToString(), ModuleMessage.OnDeadlineSetDataHandle );
        }

        if ( iMsgCode == ModuleMessage.OnWSServerDailyReset )
        {
            // The first argument is a byte broadcast type; broadcast types other than DailyReset
            // are ignored.
            byte iValue = (byte)iObject[ 0 ];
            var iBroadcastType = (eBroadcastType)iValue;

            if ( iBroadcastType == eBroadcastType.DailyReset )
            {
                // A daily reset rebuilds today's configured windows and requests the chapter limit
                // list from the server again.
                InitDeadlineDataChapterList();

                TeldatiaGUIManager.Instance.GetCommandSys().Execute( typeof ( ChapterLimitListRequestCommand ).ToString() );
            }
        }
    }

    private DateTime GetDayTimeCycle( DateTime nowTime, string startTime, string cycleTime )
    {
        //替換為預設時間週期
        string calcCycle = cycleTime == "-1" ? "0#1#2#3#4#5#6" : cycleTime;

        // Builds the candidate on nowTime's date at startTime, then steps forward day by day until
        // it reaches a weekday in the cycle. Example: a Friday (5) with cycle "1#3" checks 5, 6, 0
        // and 1, adds 3 days and lands on Monday. If no weekday matches, the loop ends at 7 and
        // the result is one week later.
        var fromDateTime = DateTime.Parse( string.Format( "{0}-{1}-{2} {3}", nowTime.Year, nowTime.Month, nowTime.Day, startTime ) );
        var weekOfDay = (int)nowTime.DayOfWeek;

        var iSum = 0;
        for ( var i = 0; i != 7; ++i )
        {
            var nextDay = ( weekOfDay + iSum ) % 7;
            if ( calcCycle.Contains( nextDay.ToString() ) )
                break;
            ++iSum;
        }
        return fromDateTime.AddDays( iSum );
    }

    #endregion

    #region //// [ 取得期間限時刊登物件 ] ////

    /// <summary>
    /// 取得期間限時刊登物件
    /// </summary>
    /// <returns></returns>
    public System.Collections.Hashtable GetDailyFuYingDeadline()
    {
        // Each FuYing row gets a start and an end from GetSpecialTimeWithCycle. Both share the
        // row's dates and cycle but use their own time strings. The table is keyed by deadlineID,
        // and Hashtable.Add throws if two rows share one.
        var deadlines = dataModule.LoadSourceData<DeadlineData>();
        var fuyingDeadline = deadlines.Where( _deadline => _deadline.deadlineID >= FUYING_ID_MIN && _deadline.deadlineID <= FUYING_ID_MAX );
        System.Collections.Hashtable dailyFuYingDeadlines = new System.Collections.Hashtable();

        foreach ( var deadline in fuyingDeadline )
        {
            var iData = new FuYingWagerDeadline()
            {
                deadlineID = deadline.deadlineID,
                startTime = GetSpecialTimeWithCycle( dataModule.Now, deadline.startDate, deadline.endDate, deadline.startTime, deadline.cycleType ),
                endTime = GetSpecialTimeWithCycle( dataModule.Now, deadline.startDate, deadline.endDate, deadline.endTime, deadline.cycleType ),
            };

            dailyFuYingDeadlines.Add( deadline.deadlineID, iData );

        }

        return dailyFuYingDeadlines;
    }

    /// <summary>
    /// 取得對賭開始時間
    /// </summary>
    /// <param name="iDeadlineId"></param>
    /// <returns></returns>
    public DateTime GetWagerFightTime( int iDeadlineId )
    {
        // Builds the whole FuYing table on every call. An unknown ID gives DateTime.MinValue.
        var dailyFuYingDeadlines = GetDailyFuYingDeadline();

        if ( dailyFuYingDeadlines.ContainsKey( iDeadlineId ) )
        {
            return ( (FuYingWagerDeadline)dailyFuYingDeadlines[ iDeadlineId ] ).startTime;
        }
        else
        {
            return DateTime.MinValue;
        }

    }
    #endregion

    /// <summary>
    /// 依照ID找到截止時間資料
    /// </summary>
    /// <param name="deadlineID"></param>
    /// <returns></returns>
    public DeadlineData GetDeadline( int deadlineID )
    {
        var deadlines = dataModule.LoadSourceData<DeadlineData>();

        // Returns null when no row has this ID; if several rows match, the first one wins.
        var deadlineData = deadlines.Where( _deadline => _deadline.deadlineID == deadlineID ).FirstOrDefault();

        return deadlineData;
    }
}

#region //// [ FuYingWagerDeadline ] ////
/// <summary>
/// One FuYing window as computed for the current moment, filled only by GetDailyFuYingDeadline.
/// </summary>
public class FuYingWagerDeadline
{
    public int deadlineID;
    public DateTime startTime;
    public DateTime endTime;
}

#endregion
