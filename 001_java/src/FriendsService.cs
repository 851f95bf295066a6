/*
 * Stores the friend and social-platform friend lists, daily reward counters and the
 * fighting-capacity rank. Assigning friendlist also caches each friend's player icon through
 * playerService. Social platform and friend bonus lookups read static tables through dataModule.
 * The rank is kept in two places: this login's value in a field and last login's value in player
 * prefs under a fixed key. Each of the two may be set once per run.
 */
using AssetPipeline;
using System;
using System.Collections.Generic;
using System.Linq;

public class FriendsService : ServiceBase, IFriendsService
{
	/// <summary>
	/// The rank recorded for this login, returned by GetRankOfFightingCapacity for ThisTimeLogin.
	/// </summary>
	short nowRankOfFightingCapacity;
	short rankOfFightingCapacity;
	RankDataFrom dataFrom;
	/// <summary>
	/// Number of SetRankOfFightingCapacity calls per source; getCount reads and increments them.
	/// </summary>
	byte countOfSetLastTimeLogin;
	byte countOfSetThisTimeLogin;
    #region Properties	
	public FriendStruct[] friendlist
    {
        get { return mFriendlist; }
        // value must be non-null, because the foreach over it runs after the field is assigned.
        // Each friend's icon is cached through playerService.
        set 
        { 
            mFriendlist = value;
            foreach (FriendStruct item in value)
            {
                this.playerService.CachePlayerIcon(item.playerID, item.partnerID);
            }
        }
	}


	public LineFriendStruct[] lineFriendlist
    {
        get { return mLineFriendlist; }
        set { mLineFriendlist = value; }
	}
	FriendStruct[] mFriendlist;
    
    LineFriendStruct[] mLineFriendlist;

    /// <summary>
    /// 根据PlayerID来获得对应LineFriend的数据
    /// </summary>
    Dictionary<string, LineFriend> if2linefriends = new Dictionary<string, LineFriend>();
    public Dictionary<string, LineFriend> ID2LineFriend
    {
        get { return if2linefriends; }
        set { if2linefriends = value; }
    }

    LineFriend[] _linefriends;

	/// <summary>
	/// 获取所有LineFriendID数据集
	/// </summary>
	public LineFriend[] lineFriends
    {
        get { return _linefriends; }
        set { _linefriends = value; }
    }

    //发送了礼物的野味好友ID列表 
    List<string> GiftLineFriendList = new List<string>();
    public List<string> SendGiftLineFriendList
    {
        get { return GiftLineFriendList; }
        set { GiftLineFriendList = value; }
    }

    List<string> _InviteLineFriendList = new List<string>();
    public List<string> InviteLineFriendList
    {
        get { return _InviteLineFriendList; }
        set { _InviteLineFriendList = value; }
    }

    List<LineFriend> _AllLineFriend = new List<LineFriend>();
    public List<LineFriend> AllLineFriend
    {
        get { return _AllLineFriend; }
        set { _AllLineFriend = value; }
    }
    /// <summary>
    /// 活动是否结束 >0 还有次数领取
    /// 每天登录都会发送这个次数0每天最多只能领取一次。
    /// </summary>
    public sbyte friendLoginReceiveTimes
    {
        get;
        set;
    }

    /// <summary>
    /// 邀请好友剩余次数
	/// 友情之火
    /// </summary>
    public sbyte friendRewardLeftTimes
    {
        get;
        set;
    }

    /// <summary>
    /// 分享领取次数
    /// 每天只能领取一次
    /// </summary>
    public sbyte shareReceiveTimes
    {
        get;
        set;
    }

    /// <summary>
    /// 好友招募奖励次数
	/// 有上限
    /// </summary>
    public sbyte leftTimes
    {
        get;
        set;
    }

    public string friendName
    {
        get;
        set;
    }


    public string friendInviteCodeReward
    {
        get;
        set;
    }
    #endregion

    /// <summary>
    /// Rebuilds the list without the given playerID and assigns it through the setter, which caches
    /// the remaining friends' icons again. friendlist must be set first.
    /// </summary>
    public void DeleteFriend(int playerID)
    {
        List<FriendStruct> olds = new List<FriendStruct>();
        foreach (FriendStruct item in friendlist)
        {
            if (item.playerID == playerID)
            {
                continue;
            }
            olds.Add(item);
        }
        friendlist = olds.ToArray();
    }

    public string friendDeleteKey
    {
        get
        {
            return FRIEND_DELECT_KEY;
        }
    }
    const string FRIEND_DELECT_KEY = "FRIEND_DELECT_KEY";
    Dictionary<eSocialPlatform, SocialPlatformData[]> mSocialPlatformCollect = new Dictionary<eSocialPlatform, SocialPlatformData[]>();

    /// <summary>
    /// 获取配置表中信息
    /// </summary>
    /// <param name="iSocialPlatform"></param>
    /// <returns></returns>
	public SocialPlatformData GetSocialFormSourceData(eSocialPlatform iSocialPlatform)
	{
		SocialPlatformData[] iDatas = dataModule.LoadSourceData<SocialPlatformData>();	

        SocialPlatformData[] iResult;

        // A platform with an entry in mSocialPlatformCollect uses that entry; otherwise the table
        // is filtered by socialPlatform.
        if (!mSocialPlatformCollect.ContainsKey(iSocialPlatform))
        {
            iResult = (from iData in iDatas
                       where iData.socialPlatform == (int)iSocialPlatform
                       select iData
                        ).ToArray();
        }
        else
        {
            iResult = mSocialPlatformCollect[iSocialPlatform];
        }
        // Picks a random matching row, since Random.Range's int overload excludes the upper bound;
        // returns null when none match.
        return iResult.Length == 0 ? null : iResult[UnityEngine.Random.Range(0, iResult.Length)];
	}
	
	/// <summary>	
	/// 获取当前好友特权
	/// </summary>
	/// <param name="iFriendBonus"></param>
	/// <returns></returns>
	public FriendBounsData GetFriendBounsFormSourceData(eFriendBonus iFriendBonus)
	{
		FriendBounsData[] iDatas = dataModule.LoadSourceData<FriendBounsData>();
			
		// Returns the first row whose friendBounsID equals the enum value, or null.
		return iDatas.Where(_Data=> _Data.friendBounsID == (int)iFriendBonus ).FirstOrDefault();
	}

    /// <summary>
    /// A negative rank throws before anything changes. dataFrom is stored before the count check,
    /// so a rejected repeat call still switches the source. For example, the first call per source
    /// sees a count of 0 and passes; the second sees 1 and throws.
    /// </summary>
    public void SetRankOfFightingCapacity(RankDataFrom dataFrom, short rankOfFightingCapacity)
    {
        if (rankOfFightingCapacity < 0) throw new Exception("Rank of fighting Capacity is negative value!!!");
        this.dataFrom = dataFrom;
        if (getCount() > 0) throw new Exception(dataFrom + "FightingCapacity can't set more thane twice in Game progress!!!");
        this.rankOfFightingCapacity = rankOfFightingCapacity;
        setData();
    }

    /// <summary>
    /// ThisTimeLogin reads the field; any other source reads player prefs, defaulting to 0.
    /// </summary>
    public short GetRankOfFightingCapacity(RankDataFrom dataFrom)
    {
        short rank;
        if (dataFrom == RankDataFrom.ThisTimeLogin)
        {
            rank = nowRankOfFightingCapacity;
        }
        else
        {
            rank = (short)dataModule.PlayerPrefsGetInt("keyOfRankOfFightingCapcity", 0);
        }
        return rank;
    }
    /// <summary>
    /// Post-increment returns the count before this call, so the first call for a source gets 0.
    /// </summary>
    byte getCount()
    {
        return dataFrom == RankDataFrom.ThisTimeLogin ? countOfSetThisTimeLogin++ : countOfSetLastTimeLogin++;
    }
    /// <summary>
    /// LastTimeLogin is written to player prefs; any other source is kept in
    /// nowRankOfFightingCapacity.
    /// </summary>
    void setData()
    {
        if (dataFrom == RankDataFrom.LastTimeLogin)
        {
            dataModule.PlayerPrefsSetInt("keyOfRankOfFightingCapcity", rankOfFightingCapacity);
        }
        else
        {
            nowRankOfFightingCapacity = rankOfFightingCapacity;
        }
    }
}
