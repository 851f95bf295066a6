/*
 * Handles player level progression from PlayerLevelData rows, plus two small stores: a cache from
 * player id to icon, and the last login bonus set. GetLevelMaxExp and GetLevelRecoverEnergy return
 * -1 when no row exists for a level. AddExp and LevelTest treat that -1 as meaning there are no
 * further levels.
 */
using System.Collections.Generic;
using System.Linq;

public class PlayerService : ServiceBase, IPlayerService
{
    private ItemStruct[] loginBonus;
    //玩家头像字典
    private Dictionary<int, int> mPlayerIconCache = new Dictionary<int, int>();

    #region 等级
    public int GetLevelMaxExp(int iLevel)
    {
        PlayerLevelData iPlayerLevelData = GetPlayerLevelData(iLevel);
        if (null == iPlayerLevelData)
        { return -1; }

        return iPlayerLevelData.playerEXP;
    }

    public int GetLevelRecoverEnergy(int iLevel)
    {
        PlayerLevelData iPlayerLevelData = GetPlayerLevelData(iLevel);
        if (null == iPlayerLevelData)
        { return -1; }

        return iPlayerLevelData.lvUpAp;
    }

    public PlayerLevelData GetPlayerLevelData(int iLevel)
    {
        PlayerLevelData[] _Datas = dataModule.LoadSourceData<PlayerLevelData>();
        PlayerLevelData _ResData = _Datas.Where(_Data => _Data.playerLevel == iLevel).FirstOrDefault();
        return _ResData;
    }

    public void AddExp(int iExp)
    {
        int _LevelMaxExp = GetLevelMaxExp(dataModule.playerLevel);
        // With no level row for the current level, experience is reset to 0 and nothing else
        // happens.
        if (_LevelMaxExp < 0)
        {
            dataModule.playerExp = 0;
            return;
        }

        dataModule.playerExp += iExp;

        // On level-up the overflow carries over: with a max of 100 and exp of 90, adding 250 gives
        // 340, so exp becomes 240 and the level rises by one.
        if (LevelTest(dataModule.playerExp))
        {
            dataModule.playerExp = dataModule.playerExp - _LevelMaxExp;
            dataModule.playerLevel++;

            //等級提升時, 恢復對應體力                        
            dataModule.AddEnergy(dataModule.LevelUpRecoverEnergy);

            //刷新体力和灵魂力的最大值
            LocalNotification_PORPG.instance.SetMaxEnergy(GetPlayerLevelData(dataModule.playerLevel).maxEnergy);
            LocalNotification_PORPG.instance.SetMaxSoulPower(GetPlayerLevelData(dataModule.playerLevel).maxSpiritPower);

            BISDK.instance.PlayerLvChange_SendEvent(dataModule.playerLevel);

            // Runs again with zero gain so that leftover exp can trigger further level-ups against
            // the new level's max; it stops once exp is below that max or no row exists.
            AddExp(0);
        }
    }

    public bool LevelTest(int iExp)
    {
        int _LevelMaxExp = GetLevelMaxExp(dataModule.playerLevel);
        if (_LevelMaxExp < 0)
        {
            return false;
        }

        return iExp >= _LevelMaxExp;
    }
    #endregion

    /// <summary>
    /// 缓存玩家头像
    /// </summary>
    public void CachePlayerIcon(int iPlayer, int iIcon)
    {
        // Overwrites the icon of an already cached player, since Dictionary.Add would throw on a
        // duplicate key.
        if (this.mPlayerIconCache.ContainsKey(iPlayer))
        {
            this.mPlayerIconCache[iPlayer] = iIcon;
        }
        else
        {
            this.mPlayerIconCache.Add(iPlayer, iIcon);
        }
    }

    /// <summary>
    /// 根据玩家Id获取玩家头像
    /// </summary>
    public int GetPlayerIcon(int iPlayerID)
    {
        if (this.mPlayerIconCache.ContainsKey(iPlayerID))
        {
            return this.mPlayerIconCache[iPlayerID];
        }
        else
        {
            TeldatiaDebug.LogWarning("Player not found :" + iPlayerID);
            // Returns -1 to signal a player whose icon was never cached.
            return -1;
        }
    }

    public void SetLoginBonus(ItemStruct[] _loginBonus)
    {
        loginBonus = _loginBonus;
        TeldatiaDebug.Log(loginBonus);
    }


    public ItemStruct[] GetLoginBonus()
    {
        // Returns null until SetLoginBonus has been called.
        return loginBonus;

    }
}
