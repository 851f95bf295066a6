/*
 * Runs registered callbacks each time their minute interval elapses on dataCenter.Now. It also
 * reports whether the current time falls inside deadline time windows. setOnArriveTimeLogic stores
 * a callback's interval and first due time and enables per-frame checking. checkTime fires each
 * due callback after rescheduling it. customLogicKey, nextCheckForMinute and TimeBlock are shared
 * scratch fields: setTimeBlock and setDictionOnArriveTimeOfReference read them, so callers set
 * them first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

// Its members are declared in HomePage.TimingTask.cs.
public partial interface IReckonTimingModule
{
}
public class ReckonTimingModule : GUIBaseModule,IReckonTimingModule 
{
    /// <summary>
    /// A snapshot of the keys, refreshed only on registration, so checkTime can update dictionary
    /// values while it iterates. A cancelled key stays in the snapshot but fails TryGetValue.
    /// </summary>
    private System.Action[] aryOfDictionKey;

    private Dictionary<System.Action, System.DateTime> OnArriveTime;
    /// <summary>
    /// Interval in minutes for each callback, kept even after cancelReckonTiming removes its due
    /// time.
    /// </summary>
    private Dictionary<System.Action, int> dictionForObjToRecordNeenIncreaseMinute;

    private System.DateTime TimeBlock;
    private System.TimeSpan UpdataBlock
    {
        get
        {
			// Time left until TimeBlock; zero or negative means the callback is due.
			return TimeBlock - dataCenter.Now;
        }
    }
    private System.DateTime startReckonTime;
    private System.TimeSpan nowTimeSpane;

    private System.Action customLogicKey;
    private int nextCheckForMinute = 0;
    private bool startCheck = false;
    void Awake()
    {
        OnArriveTime = new Dictionary<System.Action, System.DateTime>();
        dictionForObjToRecordNeenIncreaseMinute = new Dictionary<System.Action, int>();
    }
    void Update()
    {
        if (startCheck)
        {
            checkTime();
        }
    }
    public void cancelReckonTiming(System.Action logicKey)
    {
        OnArriveTime.Remove(logicKey);
        if (OnArriveTime.Count == 0)
        {
            startCheck = Switch.Close;
        }
    }
    /// <summary>
    /// 輸入currentDeadlineID
    /// </summary>
    public bool[] isNowTimeOnDeadlinesTimeBlock(params int[] deadlineIDs)
    {
        string startTime;string endTime;
        // Compares at minute precision by formatting to HH:mm and parsing back. For example, at
        // 13:45 a window from "12:00" to "14:00" is true, and at 14:00 it is false because the end
        // is exclusive.
        string nowTime = dataCenter.Now.ToString("HH:mm");
        int deadlinesLength = deadlineIDs.Length;
        bool[] showDeadlinesObj = new bool[deadlinesLength];
        nowTimeSpane = System.TimeSpan.Parse(nowTime);
        var deadlineService = dataCenter.deadlineService;
        for (int i = 0; i < deadlinesLength; i++)
        {
            DeadlineData deadline = deadlineService.GetDeadline(deadlineIDs[i]);
            startTime = deadline.startTime;
            endTime = deadline.endTime;
            System.TimeSpan startTimeSpane = System.TimeSpan.Parse(startTime);
            System.TimeSpan endTimeSpane = System.TimeSpan.Parse(endTime);
            showDeadlinesObj[i] = nowTimeSpane.CompareTo(startTimeSpane) >= 0 && nowTimeSpane.CompareTo(endTimeSpane) < 0;
        }

        return showDeadlinesObj;
    }
    /// <summary>
    /// 時間到時會自動執行logic一次
    /// </summary>
    /// <param name="timingUpExecuteLogic">自製運算Method</param>
    /// <param name="timeBlockOfMinuteToCheck">宣告時間間隔 靜態時間不用傳</param>
    public void setOnArriveTimeLogic(System.Action timingUpExecuteLogic , int timeBlockOfMinuteToCheck = 1)
    {
        // Registering the same callback again replaces its interval and its due time.
        customLogicKey = timingUpExecuteLogic;
        nextCheckForMinute = timeBlockOfMinuteToCheck;
        // Due time is now plus the interval; for example, 10:00 with 5 gives 10:05.
        setTimeBlock();
        if (!dictionForObjToRecordNeenIncreaseMinute.ContainsKey(customLogicKey))
        {
            dictionForObjToRecordNeenIncreaseMinute.Add(customLogicKey, nextCheckForMinute);
        }
        else
        {
            dictionForObjToRecordNeenIncreaseMinute[customLogicKey] = nextCheckForMinute;
        }
        setDictionOnArriveTimeOfReference();
        aryOfDictionKey = OnArriveTime.Keys.ToArray();
        startCheck = Switch.Open;
    }
    private void checkTime()
    {
        foreach (var key in aryOfDictionKey)
        {
            // TryGetValue writes straight into TimeBlock, which UpdataBlock then reads.
            bool haveValue = OnArriveTime.TryGetValue(key, out TimeBlock);
            if (haveValue == true)
            {
                if (UpdataBlock.TotalMilliseconds <= 0)
                {
                    customLogicKey = key;
                    nextCheckForMinute = dictionForObjToRecordNeenIncreaseMinute[customLogicKey];
                    // The callback is rescheduled before it is invoked, so a cancel made inside
                    // the callback is not overwritten afterward.
                    setTimeBlock();
                    setDictionOnArriveTimeOfReference();
                    customLogicKey();	
                }
            }
        }
    }
    private void setDictionOnArriveTimeOfReference()
    {
        if (!OnArriveTime.ContainsKey(customLogicKey))
        {
            OnArriveTime.Add(customLogicKey, TimeBlock);
        }
        else
        {
            OnArriveTime[customLogicKey] = TimeBlock;
        }
    }
    private void setTimeBlock()
    {
        TimeBlock = dataCenter.Now.AddMinutes(nextCheckForMinute);
    }
}
