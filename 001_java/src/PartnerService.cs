/*
 * Keeps the player's owned partners and tracks which partners are still unread as new. Owned
 * partners live in a private list. The static PartnerExtends.NewPartnerList holds partner ids, is
 * written to player prefs on each change, and is reloaded when message code 0 reaches the handler
 * that InitService subscribes to dataModule. Adding a partner marks it new and sets the
 * partner-display exclamation on the home page. Reading it removes the id and broadcasts message
 * 90. Separately, the class sums the battle array's power and stores a peak value.
 */
using System.Collections.Generic;
using System.Linq;

public class PartnerService : ServiceBase, IPartnerService
{
    //伙伴战力峰值
    private int highestOfFightingCapacity = int.MaxValue;

    /// <summary>
    /// 章节战力
    /// </summary>
    public int GetFightingCapacity()
    {
        int totalCapacity = 0;
        Partner[] partners = dataModule.battleArray();
        // Null entries add nothing: powers 120, null and 80 give a total of 200.
        foreach (Partner partner in partners)
        {
            if (partner != null)
            {
                totalCapacity += partner.GetPower();
            }
        }
        return totalCapacity;
    }

    /// <summary>
    /// 章节战力峰值
    /// </summary>
    public void SetHighestOfFightingCapacity(int highestOfFightingCapacity)
    {
        // Zero or negative values are ignored and the previous peak stays.
        if (highestOfFightingCapacity > 0)
        {
            this.highestOfFightingCapacity = highestOfFightingCapacity;
        }
    }

    /// <summary>
    /// 获取章节战力峰值
    /// </summary>
    public int GetHighestOfFightingCapacity()
    {
        return highestOfFightingCapacity;
    }

    public Partner[] partners
    {
        // Returns a new array on each call, so changes made to it do not reach the list.
        get { return mPartners.ToArray(); }
        set
        {
            // A null assignment leaves the current list unchanged instead of clearing it.
            if (null == value) { return; }
            mPartners.Clear();
            mPartners.AddRange(value);
        }
    }

    List<Partner> mPartners = new List<Partner>();

    /// <summary>
    /// 获得伙伴
    /// </summary>
    public Partner GetPartner(int iPackID)
    {
        // Matches on pack_id, not on the partner_id used by the new-partner list; returns null
        // when no partner has that pack id.
        Partner _ResPartner = partners.Where(_Partner => iPackID == _Partner.pack_id).FirstOrDefault();
        return _ResPartner;
    }

    public void AddPartner(Partner iNewPartner)
    {
        if (null == iNewPartner) { return; }
        mPartners.Add(iNewPartner);
        // The partner joins the owned list first, then its id is marked new and saved to player
        // prefs.
        iNewPartner.AddNewPartnerList(dataModule.PlayerPrefsModule);

        homePageService.SetFunctionExclamation(eSubFunction.PartnerDisplay, 1);
    }

    /// <summary>
    /// 初始化-加载数据
    /// </summary>
    public void LoadNewPartnerList()
    {
        // Cleared first so that a repeated load replaces the ids instead of duplicating them.
        PartnerExtends.NewPartnerList.Clear();
        int[] iPartners = dataModule.PlayerPrefsModule.GetIntArray(PartnerExtends.NEW_PARTNER, 0, 0, true);
        foreach (int iPartner in iPartners)
        {
            PartnerExtends.NewPartnerList.Add(iPartner);
        }

        // Only when at least one id was restored does it raise the exclamation and broadcast code
        // 128.
        if (PartnerExtends.NewPartnerList.Count > 0)
        {
            homePageService.SetFunctionExclamation(eSubFunction.PartnerDisplay, 1);
            dataModule.BroadcastModuleMessage(128);
        }
    }

    /// <summary>
    /// 阅读新获得的伙伴.
    /// </summary>
    public void RemoveNewPartner(Partner iNewPartner)
    {
        iNewPartner.RemoveNewPartnerList(dataModule.PlayerPrefsModule);
        dataModule.BroadcastModuleMessage(90, iNewPartner);
    }

    public bool HasNewPartner()
    {
        return null != PartnerExtends.NewPartnerList && PartnerExtends.NewPartnerList.Count > 0;
    }

    /// <summary>
    /// 模块消息
    /// </summary>
    public override void InitService()
    {
        dataModule.OnMessageHandle += OnMessageHandle;
    }

    public void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        switch (iMsgCode)
        {
            case 0:
                LoadNewPartnerList();
                break;
        }
    }

    public override void Destroy()
    {
        dataModule.OnMessageHandle -= OnMessageHandle;
    }
}

/// <summary>
/// These extension methods share one static list of partner ids across every service instance and
/// partner.
/// </summary>
internal static class PartnerExtends
{
    public const string NEW_PARTNER = "NEW_PARTNER";
    public static List<int> NewPartnerList = new List<int>();

    public static bool IsNew(this Partner ipartner)
    {
        return NewPartnerList.Contains(ipartner.partner_id);
    }

    public static void AddNewPartnerList(this Partner ipartner, IPlayerPrefsModule iPlayerPrefs)
    {
        // A duplicate id is skipped, and in that case nothing is saved.
        if (!NewPartnerList.Contains(ipartner.partner_id))
        {
            NewPartnerList.Add(ipartner.partner_id);
            UpdateNewPartnerState(iPlayerPrefs);
        }
    }

    public static void RemoveNewPartnerList(this Partner ipartner, IPlayerPrefsModule iPlayerPrefs)
    {
        // Removes only the first occurrence of the id, and saves even when the id was not in the
        // list.
        NewPartnerList.Remove(ipartner.partner_id);
        UpdateNewPartnerState(iPlayerPrefs);
    }

    private static void UpdateNewPartnerState(IPlayerPrefsModule iPlayerPrefs)
    {
        // Copies the list into an int array for SetIntArray; an empty list saves an empty array.
        int[] iIntArray = new int[NewPartnerList.Count];
        for (int i = 0; i < NewPartnerList.Count; i++)
        {
            iIntArray[i] = NewPartnerList[i];
        }
        // 保存内存数据(缓冲).
        iPlayerPrefs.SetIntArray(NEW_PARTNER, true, iIntArray);
    }
}
