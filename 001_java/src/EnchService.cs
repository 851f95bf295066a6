/*
 * Tracks two daily counters, free evolve chances used and refreshes done, and prices enchanting
 * and refreshes from tables fetched through dataModule. InitService subscribes OnMessageHandle to
 * module messages and Destroy removes it. A seventh-day anniversary response clears both counters
 * and broadcasts On_RefreshCostsUpdate. GetEnchCost reads a per-quality column of an EnchData row.
 * RefreshPersentEcoin compares the refresh count with the VIP free allowance and, past it, raises
 * the base cost to a capped power.
 */
using System;
using HibernateEntity;

public class EnchService : ServiceBase, IEnchService
{
	/// <summary>
	/// Largest exponent RefreshPersentEcoin uses, so the power never goes beyond evoReBaseCost to
	/// the 10th.
	/// </summary>
	private const int RefreshPersentPowOfTwoMax = 10;
	/// <summary>
	/// Ceiling for a refresh price; any larger power is clamped to 128.
	/// </summary>
	private const int RefreshPersentEcoinMax = 128;

    /// <summary>
    /// Read by evolvChanceForFree and zeroed on the seventh anniversary day.
    /// </summary>
    public int mFreeEvolvChanceUsed;
    /// <summary>
    /// Compared with the VIP free allowance in RefreshPersentEcoin and zeroed on the seventh
    /// anniversary day.
    /// </summary>
    public int mRefreshAmount;

    #region Funcs

    #region Overrides

    public EnchService()
    {
    }

    public override void InitService()
    {
        dataModule.OnMessageHandle += OnMessageHandle;
    }

    public override void Destroy()
    {
        dataModule.OnMessageHandle -= OnMessageHandle;
    }

    /// <summary>
    /// Only an anniversary response for day Seven acts. iObject[0] must be a boxed byte, because
    /// unboxing any other type throws.
    /// </summary>
    private void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        if (iMsgCode == (int)ModuleMessage.anniversary_receive_response)
        {
            byte iDay = (byte)iObject[0];
            if (iDay == (byte)VIPService.ZhouNianDay.Seven)
            {
                // Both counters are cleared before the broadcast, so On_RefreshCostsUpdate
                // handlers read the reset values.
                freeEvolvChanceUsed = 0;
                mRefreshAmount = 0;
                dataModule.BroadcastModuleMessage((int)ModuleMessage.On_RefreshCostsUpdate);
            }
        }
    }

    #endregion
    #region Implements IEnchService

    /// <summary>
    /// Qualities 1 to 4 pick the green, blue, purple and gold cost; any other value logs an error
    /// and returns Int32.MaxValue.
    /// </summary>
    public int GetEnchCost(sbyte iRank, int iEquipLevel, sbyte iQuality)
    {
        EnchData iData = dataModule.GetEnchData(iRank, iEquipLevel);
        int iResult = 0;

        if (iQuality == 1)
        {
            iResult = iData.enchCostGreen;
        }
        else if (iQuality == 2)
        {
            iResult = iData.enchCostBlue;
        }
        else if (iQuality == 3)
        {
            iResult = iData.enchCostPurp;
        }
        else if (iQuality == 4)
        {
            iResult = iData.enchCostGold;
        }
        else
        {
            TeldatiaDebug.LogError("iQuality Error");
            iResult = Int32.MaxValue;
        }

        return iResult;
    }

    #endregion
    #endregion

    #region Propertys

    public int freeEvolvChanceUsed
    {
        get { return mFreeEvolvChanceUsed; }
        set { mFreeEvolvChanceUsed = value; }
    }
    public int RefreshAmountToday
    {
        get { return mRefreshAmount; }
        set { mRefreshAmount = value; }
    }

    #endregion

    public int evolvChanceForFree
    {
        get
        {
            // Goes negative when more chances are used than the VIP allowance gives.
            return dataModule.vipService.GetEvoRepercentAmount() - mFreeEvolvChanceUsed;
        }
    }

    /// <summary>
    /// iNextLevel prices a refresh that many steps ahead. For example, with allowance 3, 4
    /// refreshes done, iNextLevel 1 and base 2: 5 &gt; 3, so dd = min(10, 4 - 3 + 1) = 2 and the
    /// cost is 2^2 = 4. With 20 refreshes done, dd = 10 and 2^10 = 1024 is clamped to 128.
    /// </summary>
    public int RefreshPersentEcoin(sbyte iPart, sbyte iRank, int iNextLevel = 0)
    {

        EvolvData iData = dataModule.GetEvolvData(iPart, iRank);
        int result = iData.evoReBaseCost;

        //免费次数 
        int iFireNum = dataModule.vipService.GetEvoRepercentAmount();
        // Up to and including the free allowance, a refresh costs nothing.
        if (mRefreshAmount + iNextLevel <= iFireNum)
        {
            return 0;
        }

        int dd = Math.Min(RefreshPersentPowOfTwoMax, mRefreshAmount - iFireNum + iNextLevel);
        double iCost = Math.Pow(iData.evoReBaseCost, dd);

        // The cap applies to the power before the cast to int.
        result = (int)Math.Min(iCost, RefreshPersentEcoinMax);

        return result;
    }
}
