using System.Collections.Generic;

/// <summary>
/// Friend lists and daily friend counters. The sbyte counters come from the server and are kept
/// here only as a cache.
/// </summary>
public interface IFriendsService
{
    #region 好友详细信息
    /// <summary>
	/// 好友列表
	/// </summary>
	FriendStruct[] friendlist { get; set; }
    
    /// <summary>
    /// 在线通宝好友
    /// </summary>
    LineFriendStruct[] lineFriendlist { get; set; }

    /// <summary>
    /// dictionary字典的列表
    /// </summary>
    Dictionary<string, LineFriend> ID2LineFriend { get; set; }

    /// <summary>
    /// List form of every line friend; it mirrors the lineFriends array and the ID2LineFriend
    /// dictionary, so keep all three in step.
    /// </summary>
    List<LineFriend> AllLineFriend { get; set; }

    /// <summary>
    /// Array form of the line friends.
    /// </summary>
    LineFriend[] lineFriends { get; set; }

    /// <summary>
    /// String IDs of line friends already gifted today.
    /// </summary>
    List<string> SendGiftLineFriendList { get; set; }

    /// <summary>
    /// String IDs of line friends already invited.
    /// </summary>
    List<string> InviteLineFriendList { get; set; }
    #endregion
    #region 好友状态、次数、码
    /// <summary>
	/// 通宝赠送体力数量
	/// </summary>
	sbyte friendLoginReceiveTimes { get; set; }
	/// <summary>
	/// 通宝送体数量
	/// </summary>
	sbyte friendRewardLeftTimes { get; set; }
	/// <summary>
	/// 通宝分享数量
	/// </summary>
	sbyte shareReceiveTimes { get; set; }
	/// <summary>
	/// 邀请码的数量
	/// </summary>
	sbyte leftTimes { get; set; }
	/// <summary>
	/// 邀请码信息
	/// </summary>
	string friendInviteCodeReward { get; set; }
    /// <summary>
    /// 删除好友
    /// </summary>
    /// <param name="playerID"></param>
    void DeleteFriend(int playerID);
    #endregion

    /// <summary>
    /// 删除好友需要的字符串密码
    /// </summary>
    string friendDeleteKey { get; }
    /// <summary>
    /// 社交平台信息
    /// </summary>
    /// <param name="iSocialPlatform"></param>
    /// <returns></returns>
    SocialPlatformData GetSocialFormSourceData(eSocialPlatform iSocialPlatform);

    /// <summary>
    /// 社交平台信息
    /// </summary>
    /// <param name="iSocialPlatform"></param>
    /// <returns></returns>
    FriendBounsData GetFriendBounsFormSourceData(eFriendBonus iFriendBonus);

    /// <summary>
    /// 保存数据
    /// </summary>
    /// <param name="dataFrom"></param>
    /// <param name="rankOfFightingCapacity"></param>
    void SetRankOfFightingCapacity(RankDataFrom dataFrom, short rankOfFightingCapacity);

    /// <summary>
    /// 获取数据
    /// </summary>
    /// <param name="dataFrom"></param>
    /// <returns></returns>
    short GetRankOfFightingCapacity(RankDataFrom dataFrom);
}
