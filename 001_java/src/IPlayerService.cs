using System;

/// <summary>
/// 角色服务
/// </summary>
public interface IPlayerService
{
    /// <summary>
    /// 获取升级所需经验值
    /// </summary>
    /// <param name="iLevel"></param>
    /// <returns></returns>
    int GetLevelMaxExp(int iLevel);

    /// <summary>
    /// 增加经验值
    /// </summary>
    /// <param name="iExp"></param>
    void AddExp(Int32 iExp);

    /// <summary>
    /// 检测经验值能否升级
    /// </summary>
    /// <param name="iExp"></param>
    /// <returns></returns>
    bool LevelTest(int iExp);

    /// <summary>
	/// 缓存头像
	/// </summary>
	/// <param name="iPlayerID"></param>
	/// <param name="iIcon"></param>
    void CachePlayerIcon(int iPlayer, int iIcon);
	
	/// <summary>
	/// 获取玩家头像缓存
	/// </summary>
	/// <param name="iPlayerID"></param>
	/// <returns>-1--无此玩家缓存,否则返回该玩家的头像序列</returns>
	int GetPlayerIcon(int iPlayerID);

    /// <summary>
    /// 每日登陆内容
    /// </summary>
    /// <param name="_loginBonus"></param>
    void SetLoginBonus(ItemStruct[] _loginBonus);

    /// <summary>
    /// 获取每日登陆奖励
    /// </summary>
    /// <returns></returns>
    ItemStruct[] GetLoginBonus();
    /// <summary>
    /// 玩家升级静态表
    /// </summary>
    /// <returns></returns>
    PlayerLevelData GetPlayerLevelData(int iLevel);
}
