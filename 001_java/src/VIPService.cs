/*
 * Reads the player's VIP level from the data module and answers perk queries from the matching
 * VIPData row, kept in a one-entry cache that is refetched whenever the level changes. SetVIPLevel
 * derives the level from VIP experience using the VIP table and, when the level changes,
 * broadcasts a message and shows an upgrade effect. The speed getters map a row's speed code to a
 * scale factor, and the unlock-level getters scan the table for the first row that enables a
 * feature.
 */
using UnityEngine;
using System.Linq;

/// <summary>
/// VIP服务 
/// </summary>
public class VIPService : ServiceBase, IVIPService
{
    /// <summary>
    /// Day of the anniversary reward (anniversary_receive_response sends it as a byte).
    /// </summary>
    public enum ZhouNianDay : byte
    {
        Seven = 7,
    }

    /// <summary>
    /// The last row fetched by GetVIPData; it is replaced when its vipLevel no longer equals the
    /// current level.
    /// </summary>
    private VIPData mDataCache = null;

    public VIPService()
        : base()
    {

    }

    // 侍妾战斗速度缩放因子
    private static readonly float[] SPEED_FACTOR = new float[] { 1f, 1.5f, 2.3f, 3.5f };

    // 附魔战斗速度缩放因子
    private static readonly float[] FUMO_SPEED_FACTOR = new float[] { 1f, 1.5f, 2.3f, 3.5f };

    public VIPData GetVIPData()
	{
        if (this.mDataCache == null || this.mDataCache.vipLevel != vip)
        {
            this.mDataCache = this.dataModule.GetVIPData(vip);
        }

        return this.mDataCache;
    }

	public VIPData[] GetVIPSourceData()
	{
		return this.dataModule.LoadSourceData<VIPData>();
	}

    // 是否是开服期间开充
    public byte isBilling
    {
        get;
        set;
    }


    //data
    public int vip
    {
        get { return this.dataModule.vip; }
    }

	public void SetVIPLevel()
	{
		byte oldVip = this.dataModule.vip;

		// Stores the level as a byte; the upgrade message and effect fire only when it differs
		// from the old value.
		this.dataModule.vip = (byte)GetVIPLevel(this.dataModule.vipExp);
        if (oldVip != this.dataModule.vip)
        {
            TeldatiaDebug.LogWarning("vip�ɯ�");

            this.dataModule.BroadcastModuleMessage((int)eMsgCode.VIPUpGrageInfoRes);

            this.dataModule.GetDialogController().ShowAnimaEffect(AnimationEffectType.NewVipLvUpgrade);
        }
	}
	
	public int GetVIPLevel(int iVipExp)
	{
		VIPData[] tData = GetVIPSourceData();
		// Returns the level of the first row whose exp exceeds the given experience; the last row
		// is never compared and serves as the fallback. For example, with exps 100, 300 and 600
		// for levels 0, 1 and 2, an experience of 250 fails at 100 and passes at 300, giving 1,
		// while 700 reaches the end and gives 2.
		for (int i = 0; i < tData.Count()-1; i++)
		{
			if (iVipExp < tData[i].exp)
			{
				return (byte)tData[i].vipLevel;
			}
		}
        return (byte)tData[tData.Count() - 1].vipLevel;
    }
	
	//附魔属性暴击几率
	public int GetEnchCrit()
	{
		return GetVIPData().enchCrit;
	}

	//天命购买几率数量
	public int GetTainMingRefresh()
	{
		return GetVIPData().tainMingExtraCount;
	}

	//附魔boss出现几率
	public int GetFuMoBossChance()
	{
		return GetVIPData().fuMoBossChance;
	}

	//附魔boss特殊技能待唤醒几率
	public int GetFuMoBossWackupChance()
	{
		return GetVIPData().fuMoBossWackupChance;
	}

	//附魔列表刷新设置
	public int GetFuMoListRefresh()
	{
		return GetVIPData().fuMoListRefresh;
	}

	//附魔上限
	public int GetEnchSumPercent()
	{
		return GetVIPData().enchSumPercent;
	}

	//进化上限
	public int GetEvoRepercentAmount()
	{
		return GetVIPData().evoRepercentAmount;
	}

	//卡牌自动出售
	public bool CanAutoSellCard()
	{
		return GetVIPData().autoSellCard == 1;
	}

	//卡牌自动出售
	public int GetAutoSellCardLevel()
	{
		// Returns the level of the first row in table order with autoSellCard equal to 1, or -1 if
		// no row has it.
		VIPData[] vipDataArray = this.dataModule.LoadSourceData<VIPData>();
		foreach (VIPData data in vipDataArray)
		{
			if (data.autoSellCard == 1)
			{
				return data.vipLevel;
			}
		}
		return -1;
	}

	//战斗速度缩放比例
	public float GetTimeScale()
	{
		// The row's speed value is an index into four factors: 0 gives 1x and 2 gives 2.3x.
		return SPEED_FACTOR[GetVIPData().speed];
	}

	// 附魔战斗速度缩放比例
	public float GetFuMoTimeScale()
	{
		return FUMO_SPEED_FACTOR[GetVIPData().fuMospeed];
	}
	
	public int GetFreeStudyCount()
	{
		return GetVIPData().freeStudyCount;
	}

	//自动强化
	public int GetAutoStrengthenLevel()
	{
		VIPData[] vipDataArray = this.dataModule.LoadSourceData<VIPData>();
		foreach (VIPData data in vipDataArray)
		{
			if (data.autostrength == 1)
			{
				return data.vipLevel;
			}
		}
		return -1;
	}



	
	//自动魂魄一键强化
	public int GetAutoSoulStrengthenLevel()
	{
		VIPData[] vipDataArray = this.dataModule.LoadSourceData<VIPData>();
		foreach (VIPData data in vipDataArray)
		{
			if (data.autostrengthCard == 1)
			{
				return data.vipLevel;
			}
		}
		return -1;
	}
}
