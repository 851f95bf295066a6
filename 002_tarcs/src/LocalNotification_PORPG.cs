using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;


public class LocalNotification_PORPG : MonoBehaviour {

    const string m_GameName = "仙書紀";

    public enum NotificationType
    {
        byWhatDayOfWeek,
        byWhatOclockOfDay
    }

    public class AlarmInfo
    {
        public DateTime AlarmDate;
        public string AlarmMsg = string.Empty;

    }

    const string m_SAVE_AchNotifyID_KEY = "AchNotify_ScheduleLocalNotification_key";
    const string m_SAVE_EnergyNotifyID_KEY = "EnergyNotify_ScheduleLocalNotification_key";
    const string m_SAVE_LongTimeNoSeeNotifyID_KEY = "LongTimeNoSee_ScheduleLocalNotification_key";
    const string m_SAVE_DayOfWeekActivityNotifyID_KEY = "DayOfWeekActivity_ScheduleLocalNotification_key";
    const string m_SAVE_DailyLimitedTimeNotifyID_KEY = "DailyLimitedTime_ScheduleLocalNotification_key";
    const string m_SAVE_FuYin_DailyLimitedTimeNotifyID_KEY = "FuYinDailyLimitedTime_ScheduleLocalNotification_key";
    public enum Notification_PlayerPrefs_Kind
    {
        AchNotify,
        EnergyNotify,
        LongTimeNoSee,
        DayOfWeekActivity,
        DailyLimitedTime,
        trainingTrip,
        FuYin_DailyLimitedTime
    }


    static LocalNotification_PORPG m_inst;
    public static LocalNotification_PORPG instance
    {
        get
        {
            if (m_inst == null)
            {
                m_inst = new GameObject("LocalNotification_PORPG").AddComponent<LocalNotification_PORPG>() as LocalNotification_PORPG;
            }
            return m_inst;
        }
    }

    Dictionary<int, string> m_Dic_id_To_Str=new Dictionary<int,string>();
    Dictionary<int, int> m_Dic_id_To_intValue = new Dictionary<int, int>();

    public void Init_SetNotificationStrSettingValue(Dictionary<int, string> iDic_id_To_Str, Dictionary<int, int> iDic_id_To_intValue)
    {
        m_Dic_id_To_Str = iDic_id_To_Str;
        m_Dic_id_To_intValue = iDic_id_To_intValue;
    }

    int m_ContinuousLoginDays = 0;
    bool m_is_PlayerLoginSuccess = false;
    public void Set_LoginSuccess(int iContinuousLoginDays)
    {
        Cancel_AllLocalNotifications();
        m_is_PlayerLoginSuccess = true;
        m_ContinuousLoginDays = iContinuousLoginDays;

    }


    int m_AchievementCondition_CurrentCount = 0;
    bool m_isAchievementCondition_CurrentCount = false;
    public void SetAchievementCondition_CurrentCount(int iAchievementCondition_CurrentCount)
    {
        m_isAchievementCondition_CurrentCount = true;
        m_AchievementCondition_CurrentCount = iAchievementCondition_CurrentCount;
        if (m_is_PlayerLoginSuccess)
        {
            Set_AllLocalNotifications();
        }
    }


    bool m_is_SetCurrentEnergy = false;
    int m_CurrentEnergy = 0;
    public void SetCurrentEnergy(int iEnergy)
    {
        m_is_SetCurrentEnergy = true;
        m_CurrentEnergy = iEnergy;
    }
    bool m_is_SetCurrentSoulPower = false;
    int m_CurrentSoulPower = 0;
    public void SetCurrentSoulPower(int iSoulPower)
    {
        m_is_SetCurrentSoulPower = true;
        m_CurrentSoulPower = iSoulPower;
    }

    bool m_is_FuYingOpen = false;
    public void SetCurrentFuYing()
    {
        m_is_FuYingOpen = true;
    }

    int m_MaxEnergy = 200;
    bool m_is_SetMaxEnergy = false;
    public void SetMaxEnergy(int iMaxEnergy)
    {
        m_is_SetMaxEnergy = true;
        m_MaxEnergy = iMaxEnergy;
    }

    int m_NeedSecs_PerEnergy = 180;
    bool m_isSet_NeedSecs_PerEnergy = false;
    public void Set_NeedSecs_PerEnergy(int iSecs)
    {
        m_isSet_NeedSecs_PerEnergy = true;
        m_NeedSecs_PerEnergy = iSecs;
    }

    int m_MaxSoulPower = 200;
    bool m_is_SetMaxSoulPower = false;
    public void SetMaxSoulPower(int iMaxSoulPower)
    {
        m_is_SetMaxSoulPower = true;
        m_MaxSoulPower = iMaxSoulPower;
    }


    int m_NeedSecs_PerSoulPower = 180;
    bool m_isSet_NeedSecs_PerSoulPower = false;
    public void Set_NeedSecs_PerSoulPower(int iSecs)
    {
        m_isSet_NeedSecs_PerSoulPower = true;
        m_NeedSecs_PerSoulPower = iSecs;
    }

    void Cancel_AllLocalNotifications()
    {
#if UNITY_ANDROID || UNITY_EDITOR
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.OSXEditor)
        {
            return;
        }
        string[] saveNotification_id = LoadNotification_id_ForAndroid(Notification_PlayerPrefs_Kind.AchNotify);
        if (saveNotification_id != null)
        {
            for (int i = 0; i < saveNotification_id.Length; i++)
            {
                EtceteraAndroid.cancelNotification(int.Parse(saveNotification_id[i]));
            }
        }

        // "每日限定活動通知" start
        saveNotification_id = LoadNotification_id_ForAndroid(Notification_PlayerPrefs_Kind.DailyLimitedTime);
        if (saveNotification_id != null)
        {
            for (int i = 0; i < saveNotification_id.Length; i++)
            {
                EtceteraAndroid.cancelNotification(int.Parse(saveNotification_id[i]));
            }
        }
        // "每日限定活動通知" end

        // "每週活動通知" start
        saveNotification_id = LoadNotification_id_ForAndroid(Notification_PlayerPrefs_Kind.DayOfWeekActivity);
        if (saveNotification_id != null)
        {
            for (int i = 0; i < saveNotification_id.Length; i++)
            {
                EtceteraAndroid.cancelNotification(int.Parse(saveNotification_id[i]));
            }
        }
        // "每週活動通知" end

        saveNotification_id = LoadNotification_id_ForAndroid(Notification_PlayerPrefs_Kind.EnergyNotify);
        if (saveNotification_id != null)
        {
            for (int i = 0; i < saveNotification_id.Length; i++)
            {
                EtceteraAndroid.cancelNotification(int.Parse(saveNotification_id[i]));
            }
        }

        // "玩家一周以上沒來遊戲" start
        saveNotification_id = LoadNotification_id_ForAndroid(Notification_PlayerPrefs_Kind.LongTimeNoSee);
        if (saveNotification_id != null)
        {
            for (int i = 0; i < saveNotification_id.Length; i++)
            {
                EtceteraAndroid.cancelNotification(int.Parse(saveNotification_id[i]));
            }
        }
        // "玩家一周以上沒來遊戲" end
        //FuYin_DailyLimitedTime
        saveNotification_id = LoadNotification_id_ForAndroid(Notification_PlayerPrefs_Kind.FuYin_DailyLimitedTime);
        if (saveNotification_id != null)
        {
            for (int i = 0; i < saveNotification_id.Length; i++)
            {
                EtceteraAndroid.cancelNotification(int.Parse(saveNotification_id[i]));
            }
        }
#endif
    }

    #region 在關閉遊戲時呼叫

    void OnApplicationQuit()
    {
#if UNITY_ANDROID || UNITY_EDITOR
        string m_EnergyIDStr = string.Empty;
        if (m_isSet_NeedSecs_PerEnergy && m_is_SetCurrentEnergy && m_is_SetMaxEnergy)
        {
            string m_PrevIDStr = PlayerPrefs.GetString(m_SAVE_EnergyNotifyID_KEY, string.Empty);
            EnergyAndSoulPower_ScheduleLocalNotification(m_CurrentEnergy, m_MaxEnergy, m_NeedSecs_PerEnergy, m_Dic_id_To_Str[16]);
            m_EnergyIDStr = PlayerPrefs.GetString(m_SAVE_EnergyNotifyID_KEY, string.Empty);
            if (m_EnergyIDStr == m_PrevIDStr)
            {
                m_EnergyIDStr = string.Empty;
            }
        }
        if (m_isSet_NeedSecs_PerSoulPower && m_is_SetCurrentSoulPower && m_is_SetMaxSoulPower)
        {
            string m_PrevIDStr = PlayerPrefs.GetString(m_SAVE_EnergyNotifyID_KEY, string.Empty);
            EnergyAndSoulPower_ScheduleLocalNotification(m_CurrentSoulPower, m_MaxSoulPower, m_NeedSecs_PerSoulPower, m_Dic_id_To_Str[20]);
            string m_SoulPowerIDStr = PlayerPrefs.GetString(m_SAVE_EnergyNotifyID_KEY, string.Empty);
            if (m_SoulPowerIDStr != m_PrevIDStr && m_EnergyIDStr != string.Empty)
            {
                SaveNotification_id_ForAndroid(m_SoulPowerIDStr == string.Empty ? m_EnergyIDStr : m_EnergyIDStr + "," + m_SoulPowerIDStr, Notification_PlayerPrefs_Kind.EnergyNotify);
            }
        }
#endif

    }

    #endregion



    #region "主要所有的通知總call元素"

    void Set_AllLocalNotifications()
    {
        if (m_is_PlayerLoginSuccess)
        {
            RegularlyAndFixed_ScheduleLocalNotification();
        }

        if (m_is_PlayerLoginSuccess && m_isAchievementCondition_CurrentCount)
        {
            AchLoginReword_ScheduleLocalNotification(m_ContinuousLoginDays, m_AchievementCondition_CurrentCount);
        }
        m_is_PlayerLoginSuccess = false;
    }

    /// <summary>
    /// 玩家登入時設定推送時間點
    /// </summary>
    void RegularlyAndFixed_ScheduleLocalNotification()
    {
        FixedTimeActivity_ScheduleLocalNotification();
        LongTimeNoSeePlayer_ScheduleLocalNotification();
    }

    #region 指定時間

    /// <summary>
    /// 每週活動指定時間
    /// 每日限定活動指定時間
    /// </summary>
    void FixedTimeActivity_ScheduleLocalNotification()
    {
        List<AlarmInfo> m_AlarmInfoList_Debug = GetFixedAlarmInfoList(
            new int[] { 1, 1 },
            new int[] { m_Dic_id_To_intValue[17], m_Dic_id_To_intValue[18] },
            new string[] { m_Dic_id_To_Str[17], m_Dic_id_To_Str[18] },
            NotificationType.byWhatOclockOfDay,
            true);
        SetAlarm(m_AlarmInfoList_Debug, Notification_PlayerPrefs_Kind.DailyLimitedTime);



        List<AlarmInfo> m_AlarmInfoList = GetFixedAlarmInfoList(
            new int[] { 1, 1 },
            new int[] { m_Dic_id_To_intValue[1] },
            new string[] { m_Dic_id_To_Str[1], m_Dic_id_To_Str[2], m_Dic_id_To_Str[3], m_Dic_id_To_Str[4], m_Dic_id_To_Str[5], m_Dic_id_To_Str[6], m_Dic_id_To_Str[7] },
            NotificationType.byWhatDayOfWeek,
            true);
        if (!m_is_FuYingOpen)
        {
            SetAlarm(m_AlarmInfoList, Notification_PlayerPrefs_Kind.DayOfWeekActivity);
        }
        Debug.Log("FuYing State:" + m_is_FuYingOpen);
        if (m_is_FuYingOpen)
        {
            List<AlarmInfo> m_AlarmInfoList_Fuyin = GetFixedAlarmInfoList(
            new int[] { 1, 1 },
            new int[] { m_Dic_id_To_intValue[1] },
            new string[] { "", "", "", "", "", m_Dic_id_To_Str[20], m_Dic_id_To_Str[21] },
            NotificationType.byWhatDayOfWeek,
            true);
            m_AlarmInfoList.AddRange(m_AlarmInfoList_Fuyin);
            SetAlarm(m_AlarmInfoList, Notification_PlayerPrefs_Kind.DayOfWeekActivity);

            List<AlarmInfo> m_AlarmInfoList_FuYin_DailyLimitedTime = GetFixedAlarmInfoList(
            new int[] { 1, 1 },
            new int[] { m_Dic_id_To_intValue[22], m_Dic_id_To_intValue[23] },
            new string[] { m_Dic_id_To_Str[22], m_Dic_id_To_Str[23] },
            NotificationType.byWhatOclockOfDay,
            true);
            SetAlarm(m_AlarmInfoList_FuYin_DailyLimitedTime, Notification_PlayerPrefs_Kind.FuYin_DailyLimitedTime);
        }
    }

    /// <summary>
    /// 玩家一周以上沒來遊戲,Call Call Back Time 指定時間
    /// </summary>
    void LongTimeNoSeePlayer_ScheduleLocalNotification()
    {
        List<AlarmInfo> m_AlarmInfoList = GetFixedAlarmInfoList(
            new int[] { 5, 2, 7 },
            new int[] { m_Dic_id_To_intValue[15] },
            new string[] { m_Dic_id_To_Str[15] },
            NotificationType.byWhatOclockOfDay,
            false);
        SetAlarm(m_AlarmInfoList, Notification_PlayerPrefs_Kind.LongTimeNoSee);
    }

    /// <summary>
    /// 恢復體力,靈力到達上限的時間點
    /// </summary>
    void EnergyAndSoulPower_ScheduleLocalNotification(int iCurrentEnergy, int iMaxEnergy, int iNeedSecs_PerEnergy, string _msg)
    {
        if (iCurrentEnergy >= iMaxEnergy && iMaxEnergy != 0)
        {
            return;
        }
        double NeedMins = (iMaxEnergy - iCurrentEnergy) * (iNeedSecs_PerEnergy);
        DateTime AlarmDateWhenEnergyReachMaxValue = DateTime.Now.AddSeconds(NeedMins);
        AlarmInfo m_AlarmInfo = new AlarmInfo
        {
            AlarmDate = AlarmDateWhenEnergyReachMaxValue,
            AlarmMsg = _msg
        };

        SetAlarm(m_AlarmInfo, Notification_PlayerPrefs_Kind.EnergyNotify);
    }

    /// <summary>
    /// 成就登入獎勵領取通知
    /// </summary>
    void AchLoginReword_ScheduleLocalNotification(int iContinuousLoginDays, int iAchievementCondition_CurrentCount)
    {
        int MaxLoginRewardDay = 7;
        int m_intValueID = m_Dic_id_To_intValue[8];
        string[] strAy_ID = { 
                m_Dic_id_To_Str[8], 
                m_Dic_id_To_Str[9], 
                m_Dic_id_To_Str[10], 
                m_Dic_id_To_Str[11], 
                m_Dic_id_To_Str[12],
                m_Dic_id_To_Str[13], 
                m_Dic_id_To_Str[14]
            };



        if (iContinuousLoginDays != iAchievementCondition_CurrentCount)
        {
            return;
        }

        if (iAchievementCondition_CurrentCount == -1)
        {
            return;
        }

        if (iAchievementCondition_CurrentCount >= MaxLoginRewardDay)
        {
            return;
        }

        int index = iAchievementCondition_CurrentCount;

        List<AlarmInfo> m_AlarmInfoList = GetFixedAlarmInfoList(
            new int[] { 1 },
            new int[] { m_intValueID },
            new string[] { strAy_ID[index] },
            NotificationType.byWhatOclockOfDay,
            false);
        SetAlarm(m_AlarmInfoList, Notification_PlayerPrefs_Kind.AchNotify);
    }

    /// <summary>
    /// 指定通知資訊List
    /// </summary>
    /// <param name="iDayDistanceAy">指定星期會天隔陣列Ex.{1},{2}為兩天內</param>
    /// <param name="iAtWhat_OclockAy">指定時間Ex.8= 8am,20=8pm</param>
    /// <param name="iMsgAy">指定時間及當天星期出現的通知訊息</param>
    /// <param name="iNotificationType">通知類型 (1.指定星期幾或2.指定時間)</param>
    /// <param name="iIsAlertToday">是否當天也要警報?</param>
    List<AlarmInfo> GetFixedAlarmInfoList(int[] iDayDistanceAy, int[] iAtWhat_OclockAy, string[] iMsgAy, NotificationType iNotificationType, bool iIsAlertToday)
    {
        string m_dateString = string.Empty;
        DateTime m_date;
        List<AlarmInfo> m_AlarmInfo_Ay = new List<AlarmInfo>();

        if (iIsAlertToday)
        {
            for (int i = 0; i < iAtWhat_OclockAy.Length; i++)
            {
                if (DateTime.Now.Hour < iAtWhat_OclockAy[i])
                {
                    m_dateString = DateTime.Now.Month.ToString() + "/"
                        + DateTime.Now.Day + "/"
                        + DateTime.Now.Year + Hour24FormatToTimeStr(iAtWhat_OclockAy[i]);
                    m_date = DateTime.Parse(m_dateString, CultureInfo.InvariantCulture);
                    m_AlarmInfo_Ay.Add(new AlarmInfo
                    {
                        AlarmMsg = GetAlarmMsgFrom_MsgArray(m_date, iMsgAy, iNotificationType, iAtWhat_OclockAy),
                        AlarmDate = m_date
                    });
                }
            }
        }

        List<DateTime> iAlarmDateList = new List<DateTime>();
        for (int i = 0; i < iAtWhat_OclockAy.Length; i++)
        {
            m_dateString = DateTime.Now.Month.ToString() + "/"
                + DateTime.Now.Day + "/"
                + DateTime.Now.Year + Hour24FormatToTimeStr(iAtWhat_OclockAy[i]);
            m_date = DateTime.Parse(m_dateString, CultureInfo.InvariantCulture);
            iAlarmDateList.Add(m_date);
        }

        for (int i = 0; i < iDayDistanceAy.Length; i++)
        {
            for (int j = 0; j < iAlarmDateList.Count; j++)
            {
                iAlarmDateList[j] = iAlarmDateList[j].AddDays(iDayDistanceAy[i]);
                m_AlarmInfo_Ay.Add(new AlarmInfo
                {
                    AlarmMsg = GetAlarmMsgFrom_MsgArray(iAlarmDateList[j], iMsgAy, iNotificationType, iAtWhat_OclockAy),
                    AlarmDate = iAlarmDateList[j]
                });
            }
        }

        return m_AlarmInfo_Ay;
    }

    /// <summary>
    /// 轉換24小時表示的數字格式為24小時時間格式
    /// </summary>
    /// <param name="iHour24Form">24小時表示的數字格式</param>
    /// <returns>24小時組成的字串</returns>
    string Hour24FormatToTimeStr(int iHour24Form)
    {
        string m_ampm = iHour24Form < 12 ? "AM" : "PM";
        string m_hour = (iHour24Form % 12).ToString();
        string m_timeFormat = " {0}:00:30 {1}";
        string m_dateCmd = string.Format(m_timeFormat, m_hour, m_ampm);
        return m_dateCmd;
    }

    /// <summary>
    /// 轉換iAlarmDate時間為指定獲得訊息資訊陣列&通知類型&可搭配時間
    /// </summary>
    /// <param name="iAlarmDate">通知訊息時間</param>
    /// <param name="iMsgArray">指定獲得訊息資訊陣列</param>
    /// <param name="iNotificationType">通知類型</param>
    /// <param name="iTimeOclockAy">時間陣列</param>
    string GetAlarmMsgFrom_MsgArray(DateTime iAlarmDate, string[] iMsgArray, NotificationType iNotificationType, int[] iTimeOclockAy = null)
    {
        switch (iNotificationType)
        {
            case NotificationType.byWhatDayOfWeek:
                int key = ((int)(iAlarmDate.DayOfWeek + 6) % 7);
                return iMsgArray[key];

            case NotificationType.byWhatOclockOfDay:
                if (iTimeOclockAy == null)
                {
                    Debug.LogError(" 參數iTimeOclockAy尚未設定");
                    return string.Empty;
                }
                int my_OclockAy = iAlarmDate.Hour;
                for (int j = 0; j < iTimeOclockAy.Length; j++)
                {
                    if (iTimeOclockAy[j] == my_OclockAy)
                    {
                        return iMsgArray[j];
                    }
                }
                break;
        }

        return string.Empty;
    }

    /// <summary>
    /// 訓練修行的推播
    /// </summary>
    public void SetAlarm_trainingTrip(string _Msg, DateTime _Date)
    {
        AlarmInfo tempAlarmInfo = new AlarmInfo();
        tempAlarmInfo.AlarmMsg = _Msg;
        tempAlarmInfo.AlarmDate = _Date;

        SetAlarm(tempAlarmInfo, Notification_PlayerPrefs_Kind.trainingTrip);
    }

    #endregion

    #endregion


    void SetAlarm(AlarmInfo iAlarmInfo, Notification_PlayerPrefs_Kind iKind)
    {
        List<AlarmInfo> m_AlarmInfoList = new List<AlarmInfo>();
        m_AlarmInfoList.Add(iAlarmInfo);
        SetAlarm(m_AlarmInfoList, iKind);
    }

    void SetAlarm(List<AlarmInfo> iAlarmInfoList, Notification_PlayerPrefs_Kind iKind)
    {
#if UNITY_ANDROID || UNITY_EDITOR
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.OSXEditor)
        {
            return;
        }
        string m_SaveNotificationIDStr = string.Empty;
        for (int i = 0; i < iAlarmInfoList.Count; i++)
        {
            Debug.Log("推播訊息內容：" + iAlarmInfoList[i].AlarmMsg);
            string m_msg = iAlarmInfoList[i].AlarmMsg;

            if (m_msg == string.Empty || m_msg=="-1")
            {
                continue;
            }
            TimeSpan m_TimeSpan = iAlarmInfoList[i].AlarmDate - DateTime.Now;
            int m_NotificationID = EtceteraAndroid.scheduleNotification((long)m_TimeSpan.TotalSeconds, m_GameName, m_msg, m_msg, m_msg, -1);
            m_SaveNotificationIDStr += m_SaveNotificationIDStr == string.Empty ? m_NotificationID.ToString() : "," + m_NotificationID.ToString();
        }
        SaveNotification_id_ForAndroid(m_SaveNotificationIDStr, iKind);
#endif
    }


    #region Local Save Info
    string enumTo_KeyStr(Notification_PlayerPrefs_Kind iKind)
    {
        string m_ResultStr=string.Empty;
        switch (iKind)
        {
            case Notification_PlayerPrefs_Kind.AchNotify:
                m_ResultStr = m_SAVE_AchNotifyID_KEY;
                break;
            case Notification_PlayerPrefs_Kind.DailyLimitedTime:
                m_ResultStr = m_SAVE_DailyLimitedTimeNotifyID_KEY;
                break;
            case Notification_PlayerPrefs_Kind.DayOfWeekActivity:
                m_ResultStr = m_SAVE_DayOfWeekActivityNotifyID_KEY;
                break;
            case Notification_PlayerPrefs_Kind.EnergyNotify:
                m_ResultStr = m_SAVE_EnergyNotifyID_KEY;
                break;
            case Notification_PlayerPrefs_Kind.LongTimeNoSee:
                m_ResultStr = m_SAVE_LongTimeNoSeeNotifyID_KEY;
                break;
            case Notification_PlayerPrefs_Kind.FuYin_DailyLimitedTime:
                m_ResultStr = m_SAVE_FuYin_DailyLimitedTimeNotifyID_KEY;
                break;
        }
        return m_ResultStr;
    }
    void SaveNotification_id_ForAndroid(string iSaveNotification, Notification_PlayerPrefs_Kind iKind)
    {
        PlayerPrefs.SetString(enumTo_KeyStr(iKind), iSaveNotification);
    }

    string[] LoadNotification_id_ForAndroid(Notification_PlayerPrefs_Kind iKind)
    {
        string m_Notification_id = PlayerPrefs.GetString(enumTo_KeyStr(iKind), string.Empty);
        if (m_Notification_id != string.Empty)
        {
            string[] stringaAy = m_Notification_id.Split(new char[] { ',' });
            return stringaAy;
        }
        return null;
    }
    #endregion
}
