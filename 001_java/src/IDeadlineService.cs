using System;
using System.Collections;

/// <summary>
/// Start, end and active state of timed events; all times are long values from the server, not
/// DateTime.
/// </summary>
public interface IDeadlineService {
    /// <summary>
    /// 章节限时开启协议
    /// </summary>
    long chapterLimitCheckStart{ get; set; }
    /// <summary>
    /// 章节限时开启协议
    /// </summary>
    long chapterLimitCheckEnd{ get; set; }

    /// <summary>
    /// 限时伏魔的状态
    /// </summary>
    long fuMoStartTime{ get; set; }
    /// <summary>
    /// 限时伏魔的状态
    /// </summary>
    long fuMoEndTime{ get; set; }
    /// <summary>
    /// 限时伏魔是否开启
    /// </summary>
    bool fuMoActive{ get; set; }

    /// <summary>
    /// Returns all timed-limit records for the current session.
    /// </summary>
    DeadlineLimitStruct[] GetDeadlineLimitStructArray();
    
    /// <summary>
    /// Refreshes the fuMoStartTime, fuMoEndTime and fuMoActive fields; despite its name it returns
    /// nothing.
    /// </summary>
    void GetFuMoDeadline();

    /// <summary>
    /// Returns the time window and active flag of that event as one struct, so both are read from
    /// the same snapshot.
    /// </summary>
    EatChickenTimeAndActiveStruct EatChickenTimeAndActive();

    /// <summary>
    /// 日限时伏应倒计时时间
    /// </summary>
    /// <returns></returns>
    Hashtable GetDailyFuYingDeadline();

    /// <summary>
    /// 赛事开启时间
    /// </summary>
    /// <param name="iDeadlineId"></param>
    /// <returns></returns>
    DateTime GetWagerFightTime(int iDeadlineId);

    /// <summary>
    /// 设置限时开启源数据
    /// </summary>
    /// <param name="deadlineID"></param>
    /// <returns></returns>
    DeadlineData GetDeadline(int deadlineID);
}
