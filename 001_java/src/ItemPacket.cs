/*
 * A soul card held in the bag, with its own HP, ATK and DEF values, plus packets for shard draws,
 * awakening and item use. The card finds its SoulCardData by id and finds the partner holding it
 * by scanning partners' card pack ids. It also stores once whether its card id appears in the
 * record list. The three stat text methods share GetTextColor, which colours a value by its ratio
 * to the table maximum and can append a range. canActivity and canWakeUp compare the three stats
 * with their table maxima.
 */
using System;
using System.Linq;

#region 二期
public class SoulCard : BagGoods
{
    /// <summary>
    /// 生命值
    /// </summary>
    public int HP;
    /// <summary>
    /// 攻击力
    /// </summary>
    public int ATK;
    /// <summary>
    /// 防御力
    /// </summary>
    public int DEF;
    [NetIOStatus(NetIOStatus.eIOStatus.CLIENT)]
    public bool isSell;
    [NetIOStatus(NetIOStatus.eIOStatus.CLIENT)]
    public SoulCardData mDetail;
    [NetIOStatus(NetIOStatus.eIOStatus.CLIENT)]
    private sbyte isRecord = -1;

    /// <summary>
    /// 取得對應的 SoulCardData
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.CLIENT)]
    public SoulCardData detail
    {
        get
        {
            // The row is looked up again when none is stored or when id no longer matches its
            // soulCardID. When no row matches, the result is null, and every stat method below
            // reads detail directly.
            if (this.mDetail == null || this.mDetail.soulCardID != this.id)
            {
                IDataForLogic dataCenter = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
                SoulCardData[] details = dataCenter.LoadSourceData<SoulCardData>();
                this.mDetail = details.Where(_Data => _Data.soulCardID == this.id).FirstOrDefault();
            }
            return this.mDetail;
        }
    }

    /// <summary>
    /// 所属武将
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.CLIENT)]
    public Partner user
    {
        get
        {
            IDataForLogic dataCenter = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
            // Nothing is stored between reads: each read scans every partner's pack_card_id
            // entries. The first partner holding this pack_id is returned, and null means no
            // partner holds the card.
            foreach (Partner tmpP in dataCenter.partners)
            {
                foreach (int _CardPID in tmpP.pack_card_id)
                {
                    if (_CardPID == this.pack_id)
                    {
                        return tmpP;
                    }
                }
            }
            return null;
        }
    }

    /// <summary>
    /// 取得血量顯示用字串
    /// </summary>
    /// <param name="iShowRangr"></param>
    /// <returns></returns>
    public String GetHPWord(bool iShowRangr)
    {
        // The maximum is passed before the minimum, matching GetTextColor's parameter order. The
        // same order holds for DEF and ATK.
        return GetTextColor(HP,detail.maxHP,detail.minHP,iShowRangr);
    }

    /// <summary>
    /// 取得防禦顯示用字串
    /// </summary>
    /// <param name="iShowRangr"></param>
    /// <returns></returns>
    public String GetDEFWord(bool iShowRangr)
    {
        return GetTextColor(DEF, detail.maxDEF, detail.minDEF, iShowRangr);
    }

    /// <summary>
    /// 取得攻擊顯示用字串
    /// </summary>
    /// <param name="iShowRangr"></param>
    /// <returns></returns>
    public String GetATKWord(bool iShowRangr)
    {
        return GetTextColor(ATK, detail.maxATK, detail.minATK, iShowRangr);
    }

    /// <summary>
    /// 是否可以進行覺醒
    /// </summary>
    public Boolean canWakeUp
    {
        get
        {
            // A card whose table row has no wakeup card id can never awaken.
            if (detail.wakeupCardID == null)
            {
                return false;
            }
            // Awakening requires all three stats at their maximum. Example: HP and ATK at max and
            // DEF one below makes canActivity true, so canWakeUp is false.
            if (canActivity)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 是否可以进行强化
    /// </summary>
    public Boolean canActivity
    {
        get
        {
            // The test uses != rather than <, so a stat above its table maximum also counts as not
            // at maximum.
            if (this.HP != detail.maxHP || this.ATK != detail.maxATK || this.DEF != detail.maxDEF)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 此将魂卡是否已经过图鉴登录
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.CLIENT)]
    public Boolean IsRecord
    {
        get
        {
            // -1 means not yet checked. The answer is computed once per object, so later changes
            // to the record list are not seen.
            if (this.isRecord == -1)
            {
                IDataForLogic dataCenter = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
                // Set to 0 before scanning, so an empty record list gives false.
                this.isRecord = 0;
                foreach (int _SoulCardID in dataCenter.soulCardService.GetSoulCardRecord())
                {
                    if (this.detail.soulCardID == _SoulCardID)
                    {
                        this.isRecord = 1;
                        break;
                    }
                }
            }
            return this.isRecord == 1;
        }
    }

    private String GetTextColor(int iCurrent, int iMax, int iMin, bool iShowRangr)
    {
        // The ratio is capped at 1. Example: 45 of 100 gives 0.45, which is the second colour
        // band, and 120 of 100 becomes 1.
        float valuePercentage = UnityEngine.Mathf.Min((float)iCurrent / (float)iMax, 1);
        var dataCenter = (TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic);
        String wordResult = String.Empty;
        // Bands are below 0.33, below 0.66, below 1, and exactly 1. Because of the cap, any value
        // at or above its maximum uses the last band.
        if (valuePercentage < 0.33f)
        {
            wordResult += dataCenter.GetGameText(eGameText.COLOR_GRASS_GREEN, iCurrent);
        }
        else if (valuePercentage < 0.66f)
        {
            wordResult += dataCenter.GetGameText(eGameText.COLOR_LIGHT_GREEN, iCurrent);
        }
        else if (valuePercentage < 1)
        {
            wordResult += dataCenter.GetGameText(eGameText.COLOR_PURPLE, iCurrent);
        }
        else if (valuePercentage == 1)
        {
            wordResult += dataCenter.GetGameText(eGameText.COLOR_BROWN, iCurrent);
        }

        if (iShowRangr)
        {
            // A '#' separates the coloured value from the range text.
            wordResult += "#";
            // Exact equality is required, so a value above the maximum shows the min-max range
            // even though its colour is the top band.
            if (iCurrent == iMax)
            {
                wordResult += dataCenter.GetGameText(eGameText.COLOE_DARK_RED,
                    dataCenter.GetGameText(eGameText.BRACKETS, dataCenter.GetGameText(eGameText.MAX)));
            }
            else
            {
                wordResult += dataCenter.GetGameText(eGameText.COLOR_BLACK, dataCenter.GetGameText(eGameText.CARD_VALUE_RANGE, iMin, iMax));
            }
        }
        return wordResult;
    }

    /// <summary>
    /// Hands the resolved SoulCardData to the base class as this goods item's detail object.
    /// </summary>
    protected override object GetDetailObject()
    {
        return this.detail;
    }
}
#endregion

#region Packet - CardShardReward

/// <summary>
/// 扑克碎片抽卡
/// </summary>
public class SoulCardShardRewardPacket : GamePacket
{
}

/// <summary>
/// 扑克碎片抽卡结果
/// </summary>
public class SoulCardShardRewardResPacket : GamePacket
{
    /// <summary>
    /// 今日已抽次数
    /// </summary>
    public sbyte receiveTimes;
    /// <summary>
    /// 今日剩餘抽卡次数
    /// </summary>
    public sbyte leftTimes;
    public Item rewardItem;
}

#endregion

#region Packet - WakeUp

/// <summary>
/// 扑克魂卡觉醒
/// </summary>
public class WakeupSoulCardPacket : GamePacket
{
    /// <summary>
    /// 歸屬的道具編號ID
    /// </summary>
    public int cardPackID;
    /// <summary>
    /// 觉醒类型
    /// </summary>
    public byte wakeUpType;
}

/// <summary>
/// 扑克魂卡觉醒反馈
/// </summary>
public class WakeupSoulCardResPacket : GamePacket
{
    /// <summary>
    /// 觉醒结果
    /// 0:成功 1:失败 2:系统error
    /// </summary>
    public byte error_code;
    /// <summary>
    /// 觉醒后卡片产生的新卡片ids
    /// </summary>
    public int cardID;
    /// <summary>
    /// 觉醒后卡片的新HP
    /// </summary>
    public int newHP;
    /// <summary>
    /// 觉醒后卡片的新ATK
    /// </summary>
    public int newATK;
    /// <summary>
    /// 觉醒后卡片的新DEF
    /// </summary>
    public int newDEF;

    /// <summary>
    /// 需要消耗的金币
    /// </summary>
    public int needEcoin;
}
#endregion

#region Packet - UseItem

/// <summary>
/// 使用道具
/// </summary>
public class UseItemPacket : GamePacket
{
    /// <summary>
    /// 道具的背包ID
    /// </summary>
    public int pack_item_id;
    /// <summary>
    /// 武将的背包ID
    /// </summary>
    public int pack_partner_id;
    /// <summary>
    /// 使用数量
    /// </summary>
    public int use_count;
}

/// <summary>
/// 使用道具回应
/// </summary>
public class UseItemResPacket : GamePacket
{
    /// <summary>
    /// 处理结果
    /// </summary>
    public byte error_code;
    /// <summary>
    /// 获得的装备
    /// </summary>
    public Equip[] equips_data;
    /// <summary>
    /// 获得的道具
    /// </summary>
    public Item[] items_data;
    /// <summary>
    /// 获得的魂卡
    /// </summary>
    public SoulCard[] soulcard_data;
}
#endregion
