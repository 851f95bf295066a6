/*
 * Caches mail lists per eMailType, plus unread counts in four slots indexed by the enum value.
 * AddMail replaces a type's list wholesale, caching sender icons first for friend mail.
 * GetMail(type) returns a copy sorted newest first, with Bonus mail merged into System. Lookups,
 * deletes and state changes by serial id search every type's list, and SetUnreadMailCount pushes a
 * zero total to the home page's Mail badge.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MailService : ServiceBase, IMailService
{
    public void AddMail(eMailType iType, MailStruct[] iMails)
    {
        if (iType == eMailType.Friend)
        {
            foreach (MailStruct TempMail in iMails)
            {
                this.playerService.CachePlayerIcon(TempMail.senderPlayerID, TempMail.iconID);
            }
        }

        if (mMailCollect.ContainsKey(iType))
        {
            mMailCollect[iType].Clear();
            mMailCollect[iType].AddRange(iMails);
        }
        else
        {
            mMailCollect.Add(iType, new List<MailStruct>(iMails));
        }
    }

    /// <summary>
    /// With isClean the type's count is replaced; otherwise iCount is added, so a negative value
    /// subtracts. Only a total of 0 is written to the Mail badge; a nonzero total leaves the badge
    /// as the UPDATEEXCLAMATIONINFO handler or other callers set it.
    /// </summary>
    public void SetUnreadMailCount(eMailType iType, int iCount, bool isClean = false)
    {
        if (isClean)
        {
            // (int)iType must be 0 to 3 to fit the four slots; any other value throws
            // ArgumentOutOfRangeException.
            mUnreadMailCount[(int)iType] = iCount;
        }
        else
        {
            mUnreadMailCount[(int)iType] += iCount;
        }

        int TempTotalCount = 0;
        foreach (int TempCount in mUnreadMailCount)
        {
            TempTotalCount += TempCount;
        }

        if (TempTotalCount == 0) 
        {
            this.dataModule.homePageService.SetFunctionExclamation(eSubFunction.Mail, TempTotalCount);
        }
    }

    public MailStruct[] GetMail(eMailType iType)
    {
        List<MailStruct> TempMailList = new List<MailStruct>();
        if (mMailCollect.ContainsKey(iType))
        {
            TempMailList.AddRange(GetMailByType(iType));
        }

		// 將Bonus(Reward) MAil混入System郵件
        if (iType == eMailType.System && mMailCollect.ContainsKey(eMailType.Bonus))
        {
            TempMailList.AddRange(GetMailByType(eMailType.Bonus));
        }

        // Sorts by sendTime in descending order, so send times 5, 9 and 7 come back as 9, 7, 5.
        TempMailList.Sort(new SortedCompare());

        return TempMailList.ToArray();
    }

    private class SortedCompare : IComparer<MailStruct>
    {
        public int Compare(MailStruct x, MailStruct y)
        {
            return y.sendTime.CompareTo(x.sendTime);
        }
    }

    private MailStruct[] GetMailByType(eMailType iType)
    {
        if (mMailCollect.ContainsKey(iType))
        {
            MailStruct[] TempArray = mMailCollect[iType].ToArray();
            MailStruct[] TempTarget = TempArray.ToArray();
            return TempTarget;
        }
        return null;
    }

    public void DeleteMail(int iMailSerialID)
    {
        // Removes at most one mail per type list but keeps scanning the other types, so a serial
        // id found in several types is removed from each of them.
        foreach (KeyValuePair<eMailType, List<MailStruct>> TempMailCollect in mMailCollect)
        {
            List<MailStruct> TempMailList = TempMailCollect.Value;
            for (int i = 0; i < TempMailList.Count; i++)
            {
                if (TempMailList[i].mailSerialID == iMailSerialID)
                {
                    TempMailList.Remove(TempMailList[i]);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Changes the stored MailStruct in place, so later GetMail results show the new state; an
    /// unknown serial id does nothing.
    /// </summary>
    public void SetMailState(int iMailSerialID, byte iMailState)
    {
        MailStruct TempMail = GetMail(iMailSerialID);
        if (TempMail == null)
        {
            return;
        }
        TempMail.mailState = iMailState;
    }

    public MailStruct GetMail(int iMailSerialID)
    {
        foreach (KeyValuePair<eMailType, List<MailStruct>> TempMailCollect in mMailCollect)
        {
            List<MailStruct> TempMailList = TempMailCollect.Value;
            for (int i = 0; i < TempMailList.Count; i++)
            {
                if (TempMailList[i].mailSerialID == iMailSerialID)
                {
                    return TempMailList[i];
                }
            }
        }
        return null;
    }

    public int unreadMailCount
    {
        get 
        {
            int TempTotalCount = 0;
            foreach (int TempCount in mUnreadMailCount)
            {
                TempTotalCount += TempCount;
            }
            return TempTotalCount;
        }
    }

    public int unreadMailCountByType(eMailType iType)
    {
        int TempCount = mUnreadMailCount[(int)iType];
        return TempCount;
    }

    private Dictionary<eMailType, List<MailStruct>> mMailCollect = new Dictionary<eMailType, List<MailStruct>>();
    /// <summary>
    /// Four zeroed unread counters, one for each mail type value from 0 to 3.
    /// </summary>
    private List<int> mUnreadMailCount = new List<int>(new int[4]);
}
