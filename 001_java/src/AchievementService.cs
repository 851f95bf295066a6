/*
 * Keeps the player's held achievements in memory, split into Reward and Achievement lists, and
 * answers queries about them for the UI. SetAchievementRuningList replaces both lists wholesale.
 * OnAchievementBroadcast, reached through OnMessageHandle for message 184, adds or updates a
 * single entry and keeps its list sorted by ID. Lookups go through GetAchievement, which searches
 * Reward before Achievement, and the tip methods count done entries to drive the home-page marker.
 * InitService must run first so that the data module's messages reach OnMessageHandle.
 */
using AchievementInfo;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

///● 成就服务类。
public class AchievementService : ServiceBase, IAchievementService

{
    #region Fields and Properties 字段和属性
    /// <summary>
    /// Used by OnAchievementBroadcast as the stored progress, so an entry completed by a broadcast
    /// reads 0 from GetAchievementProcess.
    /// </summary>
    const int IS_DONE_PROGRESS = 0; // 完成成就进度

    /// <summary>
    /// A done byte counts as done only when it equals 1; any other value, such as 0 or 2, gives
    /// false.
    /// </summary>
    const byte IS_DONE = 1; // 是否完成
    /// <summary>
    /// Backing store for AchievementList; setting it to null discards both lists, and the next
    /// access rebuilds them empty.
    /// </summary>
    Dictionary<eAchievementType, List<AchievementStruct>> mAchievementList;

    public AchievementService()
    {
    }

    /// <summary>
    /// Lazily builds the dictionary with exactly the Reward and Achievement keys; indexing it with
    /// any other eAchievementType, including a Detail.type that casts to another value, throws
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<eAchievementType, List<AchievementStruct>> AchievementList
    {
        get
        {
            if (mAchievementList == null)
            {
                mAchievementList = new Dictionary<eAchievementType, List<AchievementStruct>>();

                mAchievementList.Add(eAchievementType.Reward, new List<AchievementStruct>());

                mAchievementList.Add(eAchievementType.Achievement, new List<AchievementStruct>());
            }

            return mAchievementList;
        }
    }

    #endregion Fields and Properties 字段和属性

    #region Command Methods 命令方法

    /// <summary>
    /// Rebuilds both lists from scratch on every call, so a call with one ID
    /// leaves only that achievement in memory. The ID and progress arrays must match
    /// in length; the done array is indexed the same way but its length is not checked, so a
    /// shorter one throws IndexOutOfRangeException.
    /// </summary>
    public void SetAchievementRuningList(int[] iAchievementIDList, int[] iProgressList, byte[] iDoneList)
    {
        // Discarding the store first means GetAchievement in the loop only sees entries added
        // earlier in this same call, so a repeated ID is reset in place rather than added twice;
        // e.g. IDs [7, 7] with progress [1, 3] leave one entry 7 with progress 3.
        mAchievementList = null;

        // The store was already discarded above, so on a mismatch both lists come back empty on
        // the next access.
        if (iAchievementIDList.Length != iProgressList.Length)
        {
            TeldatiaDebug.LogWarning("AchievementList's Length isn't same.");

            return;
        }

        for (int i = 0; i < iAchievementIDList.Length; i++)
        {
            AchievementStruct tAchievement = GetAchievement(iAchievementIDList[i]);

            if (tAchievement == null)
            {
                tAchievement = new AchievementStruct(iAchievementIDList[i], iProgressList[i], iDoneList[i] == IS_DONE);

                // The list is chosen from the configured type of the achievement, not by the
                // caller.
                AchievementList[(eAchievementType)tAchievement.Detail.type].Add(tAchievement);
            }
            else
            {
                tAchievement.Reset(iAchievementIDList[i], iProgressList[i], iDoneList[i] == IS_DONE);
            }
        }

        // Ascending by ID; both lists are sorted after all inserts, so the order of the input
        // arrays does not matter.
        var sort = new Comparison<AchievementStruct>((_iA1, _iA2) =>
        {

            if (_iA1.ID < _iA2.ID) return -1;

            if (_iA1.ID == _iA2.ID) return 0;

            return 1;
        });
        AchievementList[eAchievementType.Reward].Sort(sort);
        AchievementList[eAchievementType.Achievement].Sort(sort);
    }
    #endregion Command Methods 命令方法

    #region Logical Methods 逻辑方法
    /// <summary>
    /// 获取成就列表数据
    /// </summary>
    /// <returns>成就的列表数据</returns>
    public Dictionary<eAchievementType, AchievementStruct[]> GetAchievementList()
    {
        // The arrays are new copies of the held lists, built through the per-type overload, so
        // each one is ordered done-first.
        Dictionary<eAchievementType, AchievementStruct[]> tDic = new Dictionary<eAchievementType, AchievementStruct[]>();

        tDic.Add(eAchievementType.Reward, GetAchievementList(eAchievementType.Reward));

        tDic.Add(eAchievementType.Achievement, GetAchievementList(eAchievementType.Achievement));

        return tDic;
    }

    /// <summary>
    /// 获取成就列表
    /// </summary>
    /// <param name="iType">成就类型</param>
    /// <returns>成就列表</returns>
    public AchievementStruct[] GetAchievementList(eAchievementType iType)
    {
        // Done entries collect here and undone ones in the next list; they are joined done-first,
        // and each group keeps the ID order of the held list.
        List<AchievementStruct> _AchievementList = new List<AchievementStruct>();

        List<AchievementStruct> _AchievementListUndone = new List<AchievementStruct>();

        Action<AchievementStruct> tAction = new Action<AchievementStruct>((_iAchievement) =>
        {
            if (_iAchievement.IsDone)
            {
                _AchievementList.Add(_iAchievement);
            }
            else
            {
                _AchievementListUndone.Add(_iAchievement);
            }
        });

        for (int i = 0; i < AchievementList[iType].Count; i++)
        {
            // Entries with IsTrigger unset are always shown; entries with it set are shown only
            // when no entry in the same list names them as Detail.next.
            if (!AchievementList[iType][i].IsTrigger)
            {
                tAction(AchievementList[iType][i]);
            }
            else
            {
                // Hides an entry whose predecessor is still held: if entry 5 has next 6 and both
                // are present, 6 is skipped and only 5 appears.
                AchievementStruct _AchievementStruct = AchievementList[iType].FirstOrDefault(x => x.Detail.next != null && x.Detail.next.achievementID == AchievementList[iType][i].ID);

                if (_AchievementStruct == null)
                {
                    tAction(AchievementList[iType][i]);
                }
            }
        }

        _AchievementList.AddRange(_AchievementListUndone);

        return _AchievementList.ToArray();
    }
    /// <summary>
    /// 根据成就ID获取成就是否被触发
    /// </summary>
    /// <param name="iAchievementID">成就ID</param>
    /// <returns>成就是否被触发</returns>
    public bool IsTrigger(int iAchievementID)
    {
        // Unlike the other lookups, this works from the configuration data rather than the held
        // lists, so it answers for achievements the player does not hold.
        AchievementData _Achievement = GetAchievementData(iAchievementID);

        AchievementData[] tAchievement = dataModule.LoadSourceData<AchievementData>();

        // Finds any configured entry whose next points at this ID.
        AchievementData _AchievementData = tAchievement.FirstOrDefault(x =>
           {
               return x.next != null && x.next.achievementID == _Achievement.achievementID;
           });

        // Returns false only when the ID is neither another entry's next nor has a next of its
        // own, so it stands outside any chain.
        if (_AchievementData == null && _Achievement.next == null)
        {
            return false;
        }

        return true;
    }
    /// <summary>
    /// 根据成就ID移除成就数据。
    /// </summary>
    /// <param name="iAchievementID">成就ID</param>
    public void RemoveAchievement(int iAchievementID)
    {
        AchievementStruct tAchievement = GetAchievement(iAchievementID);

        if (tAchievement != null)
        {
            // Removes the entry from the list of its configured type; an ID that is not held is a
            // no-op.
            AchievementList[(eAchievementType)tAchievement.Detail.type].Remove(tAchievement);
        }
    }

    /// <summary>
    /// 根据成就ID获取成就数据
    /// </summary>
    /// <param name="iAchievementID">成就ID</param>
    /// <returns>成就数据</returns>
    public AchievementStruct GetAchievement(int iAchievementID)
    {
        // Reward is searched before Achievement, so if an ID appears in both lists the Reward
        // entry wins.
        AchievementStruct tAchievement = AchievementList[eAchievementType.Reward].FirstOrDefault(_iAchievementStruct => _iAchievementStruct.ID == iAchievementID);

        if (tAchievement == null)
        {
            tAchievement = AchievementList[eAchievementType.Achievement].FirstOrDefault(_iAchievementStruct => _iAchievementStruct.ID == iAchievementID);
        }

        return tAchievement;
    }

    /// <summary>
    /// 根据成就ID获取成就进度
    /// </summary>
    /// <param name="iAchievementID">成就ID</param>
    /// <returns>成就进度</returns>
    public int GetAchievementProcess(int iAchievementID)
    {
        AchievementStruct tAchievement = GetAchievement(iAchievementID);

        if (tAchievement == null)
        {
            // -1 is returned for an ID held in neither list.
            return -1;
        }

        return tAchievement.Progress;
    }

    /// <summary>
    /// 根据成就ID获取成就配置数据
    /// </summary>
    /// <param name="iAchievementID">成就ID</param>
    /// <returns>成就配置数据</returns>
    private AchievementData GetAchievementData(int iAchievementID)
    {
        // Loads the configuration table on every call and scans it linearly; returns null when no
        // row has the ID.
        AchievementData[] tAchievementData = dataModule.LoadSourceData<AchievementData>();

        IEnumerable<AchievementData> tWhere = from _Data in tAchievementData
                                              where (_Data.achievementID == iAchievementID)
                                              select _Data;

        AchievementData _AchievementData = tWhere.FirstOrDefault();

        return _AchievementData;
    }

    private void OnAchievementBroadcast(int iAchievementID)
    {
        // Progress is sent as 0 and the entry is marked done; other held achievements are kept.
        AchievementStruct tAchievement = GetAchievement(iAchievementID);
        if (tAchievement == null)
        {
            // A new entry is appended and its list is re-sorted, so it lands in ID order, matching
            // what SetAchievementRuningList produces.
            tAchievement = new AchievementStruct(iAchievementID, IS_DONE_PROGRESS, true);
            List<AchievementStruct> tList = AchievementList[(eAchievementType)tAchievement.Detail.type];
            tList.Add(tAchievement);
            tList.Sort((_iA1, _iA2) => _iA1.ID.CompareTo(_iA2.ID));
        }
        else
        {
            tAchievement.Reset(iAchievementID, IS_DONE_PROGRESS, true);
        }
        // GetAchievement cannot be null here because the lines above just added or updated this ID.
        if (GetAchievement(iAchievementID).Detail.isJumpBanner == 1)
        {
            // Only configurations with isJumpBanner equal to 1 show the new-achievement animation.
            this.dataModule.GetDialogController().ShowAnimaEffect(AnimationEffectType.NewAchievement);
        }
    }


    #endregion Logical Methods 逻辑方法

    #region Private Methods 私有方法

    /// <summary>
    /// Counts done entries over both lists and passes that total to the home-page marker for the
    /// achievement function.
    /// </summary>
    public void SetTipCount()
    {
        int count = 0;
        foreach (AchievementStruct struc in AchievementList[eAchievementType.Reward])
        {
            if (struc.IsDone)
            {
                count++;
            }
        }
        foreach (AchievementStruct struc in AchievementList[eAchievementType.Achievement])
        {
            if (struc.IsDone)
            {
                count++;
            }
        }
        this.dataModule.homePageService.SetFunctionExclamation(eSubFunction.Achievement, count);
    }
    /// <summary>
    /// True as soon as any entry of the given type is done; an empty list gives false.
    /// </summary>
    public bool GetTip(eAchievementType iType)
    {
        int count = 0;
        foreach (AchievementStruct struc in AchievementList[iType])
        {
            if (struc.IsDone)
            {
                count++;
            }
        }
        if (count > 0)
        {
            return true;
        }
        return false;
    }

    #endregion Private Methods 私有方法
    public override void InitService()
    {
        // Routes every data-module message through OnMessageHandle; message codes it does not
        // match are ignored.
        this.dataModule.OnMessageHandle += this.OnMessageHandle;
    }

    private void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        switch (iMsgCode)
        {
            case (int)eDataModuleMsgCode.eInitPlayerInfo:
                {
                    // The command is looked up by the full type-name string of
                    // AchievementFollowedListCommand.
                    TeldatiaGUIManager.Instance.GetCommandSys().Execute
                        (typeof(AchievementFollowedListCommand).ToString());
                    break;
                }
            case 184:
                {
                    // The payload must hold a boxed byte at index 0 and, for the achievement case,
                    // a boxed int at index 1; any other boxed type throws InvalidCastException on
                    // unboxing.
                    byte iFuncBitIndex = (byte)iObject[0];
                    switch(iFuncBitIndex)
                    {
                        case (byte)eFuncBitIndex.Achievement:
                            {
                                int achievementId = (int)iObject[1];
                                // The broadcast updates the lists before SetTipCount runs, so the
                                // newly done entry is included in the count.
                                OnAchievementBroadcast(achievementId);
                                this.SetTipCount();
                            }
                            break;
                    }
                    break;
                }
        }
    }
}
