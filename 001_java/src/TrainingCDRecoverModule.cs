/*
 * Watches the training cooldown, the difference between dataCenter.nextOpenTime_datetime and
 * dataCenter.Now. When the cooldown has run out for a new open time, it tells TrainingTripModule
 * to recover its cooldown state. When PartnerPractice is usable, it also marks that function with
 * a red point.
 */
using UnityEngine;
using System;

/// <summary>
/// 解決在歷練CD時間中，跳離場景及切換場景出現未知錯誤
/// </summary>
public class TrainingCDRecoverModule : LogicBaseModule
{
    private DateTime mLast_nextOpenTime_datetime;
    /// <summary>
    /// constructor
    /// </summary>
    public TrainingCDRecoverModule()
    {

    }

    /// <summary>
    /// 取得CD時間差
    /// </summary>
    public TimeSpan CDTimeSpan
    {
        get 
        {
            // With no dataCenter a positive span is returned, so Update treats the cooldown as
            // still running.
            if (dataCenter == null)
                return new TimeSpan(1, 1, 1);
             return dataCenter.nextOpenTime_datetime - dataCenter.Now;
        }
    }

    /// <summary>
    /// 更新
    /// </summary>
    private void Update()
    {
        // 更新時間是否小於或等於0 且開啟時間 變化，才觸發更新資料
        if (CDTimeSpan.TotalMilliseconds <= 0 &&
            mLast_nextOpenTime_datetime != dataCenter.nextOpenTime_datetime)
        {
            // The open time is recorded before the messages are sent, so each elapsed open time
            // triggers the recovery only once.
            mLast_nextOpenTime_datetime = dataCenter.nextOpenTime_datetime;
            TeldatiaModuleManager.Instance.SendMessage(
                typeof(TrainingTripModule).ToString(),
                (int)eTrainingTripEventMessage.RecoverCDState);

            if (dataCenter.CanUseSubFunction(eSubFunction.PartnerPractice))
                dataCenter.homePageService.SetFunctionExclamation(
                    eSubFunction.PartnerPractice, (int)eRedPoint.AvailableAll);
        }
    }
}
