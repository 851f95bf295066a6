/*
 * Achievement data contract: a caller loads in-progress state as three arrays of IDs, progress
 * values and done flags, then reads achievements grouped by eAchievementType or looked up by ID.
 */
using UnityEngine;
using System.Collections.Generic;

public interface IAchievementService
{
    /// <summary>
    /// 設定進行中的成就資料
    /// </summary>
    void SetAchievementRuningList(int[] iAchievementIDList, int[] iProgressList, byte[] iDoneList);
    Dictionary<eAchievementType, AchievementStruct[]> GetAchievementList();
    /// <summary>
    /// Same lookup as above, narrowed to one achievement type.
    /// </summary>
    AchievementStruct[] GetAchievementList(eAchievementType iType);
    AchievementStruct GetAchievement(int iAchievementID);
    /// <summary>
    /// 從進行中的資料中取得目前成就進度
    /// </summary>
    int GetAchievementProcess(int iAchievementID);
    void RemoveAchievement(int iAchievementID);

    /// <summary>
    /// 更新未領取數量
    /// </summary>
    void SetTipCount();

    /// <summary>
    /// 檢查成就是否達成要求
    /// </summary>
    bool IsTrigger(int iAchievementID);

    /// <summary>
    /// Tip flag per achievement type.
    /// </summary>
    bool GetTip(eAchievementType iType);
}
