/*
 * One store product as received from the server, with client-side helpers that decide whether it
 * can be bought and build its note and timer texts. The data module is found on first use and
 * kept. The start and end times are converted from their long fields on first read, with
 * DateTime.MaxValue marking a value not yet converted. IsCanBuy checks the VIP level first, then,
 * for any sellType other than 0, the ecoin balance and the remaining limited quantity.
 * ActivityTimeWithCheck formats the timer and also asks the store service to remove the product
 * when its sale has ended or starts on a later day. Reading the timer can therefore change the
 * store's product list.
 */
using System;

#region 商店兑换结构

/// <summary>
/// 商店万能兑换兑换结构
/// </summary>
public class ProductStruct
{
    /// <summary>
    /// 兑换序号
    /// </summary>
    public int serialID;

    /// <summary>
    /// 販賣類別
    /// 0:點數
    /// 1:現金
    /// </summary>
    public byte sellType;

    /// <summary>
    /// 道具ID
    /// </summary>
    public int itemID;

    /// <summary>
    /// 数量
    /// </summary>
    public int amount;

    /// <summary>
    /// 价格
    /// </summary>
    public string price;

    /// <summary>
    /// 顺序
    /// </summary>
    public int order;

    /// <summary>
    /// 新商品
    /// 0:非新品
    /// 1:新商品   用來標示，可有上下飄效果
    /// </summary>
    public byte is_new;

    /// <summary>
    /// 用來代表該產品serialID 類別
    /// 1 = serialID
    /// 2.月卡
    /// </summary>
    public int identifier_type;

    /// <summary>
    /// 用來傳送於 IOS付費時的產品確定
    /// </summary>
    public String productidentifier;
    
    /// <summary>
    /// VIP限制購買條件
    /// </summary>
    public byte vipLimit;

    /// <summary>
    /// 用於特殊商店
    /// </summary>
    public byte activityType;

    /// <summary>
    /// 限購種類
    /// 0.不限購
    /// 1.今天可購買量
    /// 2.全服可購買量
    /// </summary>
    public byte limit_type;

    /// <summary>
    /// 附加功能 數字
    /// 當activity_type = 0  ecoin 輸出為獲得幾個寶石
    /// 不為0 則表示全服剩餘可購買量 和 今日可購買量  為整數
    /// 當activity_type = 5
    /// 等於售價
    /// </summary>
    public int effect_value;

    /// <summary>
    /// 是否為限時商品
    /// 1:限時
    /// 0:不限時
    /// </summary>
    public byte is_time_limit;

    /// <summary>
    /// 销售开始时间
    /// </summary>
    public long stert_time;

    /// <summary>
    /// 销售结束时间
    /// </summary>
    public long end_time;

    [NetIOStatus(NetIOStatus.eIOStatus.CLIENT)]
    private IDataForLogic mDataCenter;
    /// <summary>
    /// 首冲判断 0:首冲 1:非首冲
    /// </summary>
    public byte isbilling;
    /// <summary>
    /// 首冲关联order 用来判断是哪一个首冲礼包
    /// </summary>
    public byte firstbilling_index;

    [NetIOStatus(NetIOStatus.eIOStatus.CLIENT)]
    private DateTime mStartTime = DateTime.MaxValue;
    [NetIOStatus(NetIOStatus.eIOStatus.CLIENT)]
    private DateTime mEndTime = DateTime.MaxValue;
    
    /// <summary>
    /// 售價轉成float
    /// </summary>
    public float Price
    {
        get
        {
            // The price string is parsed on every read using the current culture's number format,
            // and text that does not parse throws FormatException.
            return float.Parse(this.price);
        }
    }

    /// <summary>
    /// 活動起始時間
    /// </summary>
    private DateTime StartTime
    {
        get
        {
            // Converted once, so a later change to stert_time is not picked up. EndTime works the
            // same way with end_time.
            if (this.mStartTime == DateTime.MaxValue)
            {
                this.mStartTime = this.DataCenter.ConvertLongToDateTime(this.stert_time);
            }
            return this.mStartTime;
        }
    }

    /// <summary>
    /// 活動結束時間
    /// </summary>
    private DateTime EndTime
    {
        get
        {
            if (this.mEndTime == DateTime.MaxValue)
            {
                this.mEndTime = this.DataCenter.ConvertLongToDateTime(this.end_time);
            }
            return this.mEndTime;
        }
    }
    
    private IDataForLogic DataCenter
    {
        get
        {
            if (this.mDataCenter == null)
            {
                this.mDataCenter = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
            }
            return this.mDataCenter;
        }
    }

    /// <summary>
    /// 是否可以購買
    /// </summary>
    public bool IsCanBuy
    {
        get
        {
            // A VIP level below vipLimit blocks the purchase whatever the sellType is.
            if (this.DataCenter.vip < this.vipLimit)
            {
                return false;
            }

            // sellType 0 skips both the balance check and the quantity check.
            if (this.sellType != 0)
            {
                // For activityType 5 the effect_value is taken as the cost. Example: effect_value
                // 300 with 250 ecoin gives false, while other activity types compare the balance
                // against the parsed Price.
                if (this.DataCenter.ecoin < ((this.activityType == 5) ? this.effect_value : this.Price))
                {
                    return false;
                }

                // For limited products effect_value holds the remaining count, so 0 or less means
                // none can be bought.
                if (this.IsLimitAmount && this.effect_value <= 0)
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// 是否有限購數量
    /// </summary>
    public bool IsLimitAmount
    {
        get
        {
            // activityType 9 counts as limited whatever limit_type is. Otherwise only limit_type 1
            // or 2 counts as limited.
            if (this.activityType == 9)
            {
                return true;
            }

            switch (this.limit_type)
            {
                case 1:
                case 2:
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 是否有限購時間
    /// </summary>
    public bool IsLimitTime
    {
        get
        {
            switch (this.is_time_limit)
            {
                case 1:
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 活動倒數時間字串(有附帶檢查是否過期功能，過期商品會進行移除)
    /// </summary>
    public String ActivityTimeWithCheck(bool iIsBroadcast = true)
    {
        // Products without a time limit show no timer and are never removed by this method.
        if (!this.IsLimitTime)
        {
            return String.Empty;
        }

        // A positive span means that moment is still ahead of the data module's Now.
        TimeSpan timeSubEnd = this.EndTime - this.DataCenter.Now;
        TimeSpan timeSubStart = this.StartTime - this.DataCenter.Now;

        // An ended sale is removed from the store, with iIsBroadcast passed on, and the method
        // returns no text.
        if (timeSubEnd.TotalMilliseconds <= 0)
        {
            this.DataCenter.storeService.RemoveProduct(this.serialID, iIsBroadcast);
            return String.Empty;
        }

        // A start still ahead that does not fall on today's date also causes removal. Example: a
        // sale starting tomorrow is removed now and returns no text.
        if ((!this.IsProductNotOpen) && timeSubStart.TotalMilliseconds > 0)
        {
            this.DataCenter.storeService.RemoveProduct(this.serialID, iIsBroadcast);
            return String.Empty;
        }

        if (!this.IsProductNotOpen)
        {
            // With more than one day left the text shows the start and end month and day.
            // Otherwise it shows the hours, minutes and seconds left; it reads the TimeSpan's
            // components, which is enough when under a day remains.
            if (timeSubEnd.TotalDays > 1)
            {
                return this.DataCenter.GetGameText(eGameText.STORE_ACTIVE_TIMER, StartTime.Month, StartTime.Day, EndTime.Month, EndTime.Day);
            }
            return this.DataCenter.GetGameText(eGameText.STORE_ACTIVE_INTERVAL, timeSubEnd.Hours, timeSubEnd.Minutes, timeSubEnd.Seconds);
        }
        // Reached only when the sale opens later today, so the text counts down to the start time.
        return this.DataCenter.GetGameText(eGameText.PRODUCT_OPEN_COUNT_DOWN, timeSubStart.Hours, timeSubStart.Minutes, timeSubStart.Seconds);
    }

    /// <summary>
    /// 此商品是否尚未開放販賣
    /// </summary>
    public bool IsProductNotOpen
    {
        get
        {
            int yearSub = (StartTime.Year - this.DataCenter.Now.Year);
            int monthSub = (StartTime.Month - this.DataCenter.Now.Month);
            int daySub = (StartTime.Day - this.DataCenter.Now.Day);
            TimeSpan timeSubStart = this.StartTime - this.DataCenter.Now;

            // True only when the start falls on the same calendar date as Now and is still ahead.
            // Example: at 10:00, a 15:00 start today gives true, a 09:00 start today gives false,
            // and a start tomorrow gives false.
            if (yearSub == 0 && monthSub == 0 && daySub == 0)
            {
                if (timeSubStart.TotalMilliseconds <= 0)
                {
                    return false;
                }
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 贈送寶石提示文字
    /// </summary>
    public String GetNote1()
    {
        String noteResult = String.Empty;
        // The bonus note appears only for sellType 0 with a positive effect_value, and the ecoin
        // label text is appended after the amount.
        if (this.sellType == 0 && this.effect_value > 0)
        {
            noteResult = this.DataCenter.GetGameText(eGameText.ECOIN_BONUS, this.effect_value) + this.DataCenter.GetGameText(eGameText.ECOIN);
        }
        return noteResult;
    }

    /// <summary>
    /// vip限定文字
    /// </summary>
    public String GetNote2()
    {
        String noteResult = String.Empty;
        // The VIP note appears only for sellType 1 when a VIP limit is set.
        if (this.sellType == 1 && this.vipLimit > 0)
        {
            noteResult = this.DataCenter.GetGameText(eGameText.VIP_LIMITED_OFFER, this.vipLimit);
        }
        return noteResult;
    }

    /// <summary>
    /// 限購文字
    /// </summary>
    public String GetNote3()
    {
        String noteResult = String.Empty;
        if (this.sellType == 1)
        {
            // limit_type 1 shows the daily count in green and limit_type 2 shows the server-wide
            // count in red, both taken from effect_value. Any other limit_type gives empty text.
            if (limit_type == 1)
            {
                noteResult = this.DataCenter.GetGameText(eGameText.COLOR_GREEN3, this.DataCenter.GetGameText(eGameText.TODAY_CAN_BUY_COUNT, this.effect_value));
            }
            else if (limit_type == 2)
            {
                noteResult = this.DataCenter.GetGameText(eGameText.COLOR_RED, this.DataCenter.GetGameText(eGameText.ALL_SERVER_BUY_COUNT, this.effect_value));
            }
        }
        return noteResult;
    }

    /// <summary>
     /// 此產品是否為new商品
    /// </summary>
    public bool IsNewProduct
    {
        get
        {
            switch (this.is_new)
            {
                case 1:
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 是否为首充礼包
    /// </summary>
    public bool IsFirstBilling
    {
        get
        {
            // Here 0 means the product is a first-charge pack, and any other value means it is
            // not.
            switch (this.isbilling)
            {
                case 0:
                    return true;
            }
            return false;
        }
    }

    public override string ToString()
    {
        return TeldatiaDebug.ToString(this);
    }
}
#endregion
