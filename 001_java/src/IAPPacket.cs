using System;

#region 特殊商店活动购买物品

/// <summary>
/// 特殊商店活动购买物品
/// </summary>
public class BuySpecialStoreProductPacket : GamePacket
{
    /// <summary>
    /// 商品序列号
    /// </summary>
    public int productID;

    /// <summary>
    /// 购买方式
    /// 0.钻石
    /// 1.经验物品
    /// </summary>
    public byte payType;

    /// <summary>
    /// error_code of the reply (BuySpecialStoreProductResPacket), as CatTradeService reads it.
    /// </summary>
    public enum ResultType
    {
        Success = 0,
        OutOfTime = 1,                      // 購買失败: the store has closed
        Over_MaxBuyCount_WithOrgPay = 2,    // 超過可購買之次數
        ECoinNotEnough = 5,                 // 剩餘钻石不足 (stillNeedSupplyECoinCount says how much)
        ItemIsOut = 6,                      // 無此商品
    }

    /// <summary>
    /// Dumps the fields for debug logs.
    /// </summary>
    public override string ToString()
    {
        return TeldatiaDebug.ToString(this);
    }
}

/// <summary>
/// 特殊商店活动购买物品回应
/// </summary>
public class BuySpecialStoreProductResPacket : GamePacket
{
    /// <summary>
    /// 購買商品結果
    /// 0.購買成功
    /// 1.購買失败
    /// 2.超過可購買之次數
    /// 3.可購買次數不足
    /// 4.代表材料不足
    /// 5.代表剩餘钻石不足
    /// 6.代表無此商品
    /// 7.等級不足
    /// 11.魂卡栏位不足
    /// 12.装备栏位不足
    /// 13.道具栏位不足
    /// 其他.代表系统error
    /// </summary>
    public byte error_code;
    /// <summary>
    /// 還需要補充的ECOIN數量
    /// </summary>
    public int stillNeedSupplyECoinCount;

    public override string ToString()
    {
        return TeldatiaDebug.ToString(this);
    }
}
#endregion

#region 神秘序号

/// <summary>
/// 输入商店序号
/// </summary>
public class EnterStoreSerialNumberPacket : GamePacket
{
    /// <summary>
    /// 序号
    /// </summary>
    public string serialNumber;

    public override string ToString()
    {
        return TeldatiaDebug.ToString(this);
    }
}

/// <summary>
/// 输入商店序号回应
/// </summary>
public class EnterStoreSerialNumberResPacket : GamePacket
{
    /// <summary>
    /// 處理結果
    /// 1.成功
    /// 2.格式錯誤
    /// 3.序號無效
    /// 4.序號過期
    /// 5.相同IP序號使用者已達上限
    /// 6.權限已達上限
    /// 7.播放方式已使用無限播放
    /// 8.播放方式已使用時間制播放
    /// 9.播放方式型態為購買遊戲
    /// 10.需求1個背包空間
    /// 11.需求2個背包空間
    /// 12.需求3個背包空間
    /// 13.需求4個背包空間
    /// 14.需求5個背包空間
    /// 15.需求2個易碎物品背包空間
    /// 16.同裝置相同序号使用超过武将总等级/20(无条件进位)
    /// 17.身上的金币超过十万
    /// </summary>
    public sbyte errorCode;

    /// <summary>
    /// 道具資料
    /// </summary>
    public Item items;

    /// <summary>
    /// 扑克牌資料
    /// </summary>
    public SoulCard soulCard;

    /// <summary>
    /// 装备資料
    /// </summary>
    public Equip equip;

    public override string ToString()
    {
        return TeldatiaDebug.ToString(this);
    }
}
#endregion

#region 月卡

/// <summary>
/// 取得月卡詳細內容
/// </summary>
public class GetMonthCardDeitalPacket : GamePacket
{
    public override string ToString()
    {
        return TeldatiaDebug.ToString(this);
    }
}
/// <summary>
/// 取得月卡詳細內容回應
/// </summary>
public class GetMonthCardDeitalResPacket : GamePacket
{
    /// <summary>
    /// 剩餘期間
    /// </summary>
    public int lastDays;
    /// <summary>
    /// 是否已領取
    /// </summary>
    public byte isReceive;
    /// <summary>
    /// 是否已購買
    /// </summary>
    public byte isPurchase;

    /// <summary>
    /// The isBilling1 to isBilling4 flags come straight from the server. Their meaning is not given
    /// here.
    /// </summary>
    public byte isBilling1;

    public byte isBilling2;

    public byte isBilling3;

    public byte isBilling4;

    public override string ToString()
    {
        return TeldatiaDebug.ToString(this);
    }
}
#endregion

#region 购买月卡

/// <summary>
/// 購買月卡物品
/// </summary>
public class GetMonthCardProductPacket : GamePacket
{
    /// <summary>
    /// 物品ID
    /// </summary>
    public int serialID;

    public override string ToString()
    {
        return TeldatiaDebug.ToString(this);
    }
}

/// <summary>
/// 購買月卡物品結果回應
/// </summary>
public class GetMonthCardProductResPacket : GamePacket
{
    /// <summary>
    /// 購買月卡結果
    /// 0: 成功
    /// 1: 重複購買
    /// 2: 已购买永久月卡
    /// 3: 背包格数不足
    /// 其他: 未知的error
    /// </summary>
    public byte errorCode;
    
    /// <summary>
    /// 獲得道具資料
    /// </summary>
    public Item[] item;

    public override string ToString()
    {
        return TeldatiaDebug.ToString(this);
    }
}
#endregion

#region 月卡购买状态
/// <summary>
/// 月卡购买状态
/// </summary>
public class GetMonthCardStatePacket : GamePacket
{
    public override string ToString()
    {
        return TeldatiaDebug.ToString(this);
    }
}

/// <summary>
/// 月卡购买状态回应
/// </summary>
public class GetMonthCardStateResPacket : GamePacket
{
    /// <summary>
    /// 冷却时间
    /// </summary>
    public long coolDownTime;

    public override string ToString()
    {
        return TeldatiaDebug.ToString(this);
    }
}
#endregion

#region 确定交易

/// <summary>
/// 購買物品
/// </summary>
public class PurchaseProductPacket : GamePacket
{
    /// <summary>
    /// 物品ID
    /// </summary>
    public int serialID;
    /// <summary>
    /// APP確定交易用ID
    /// </summary>
    public String confirmTransactions;
    /// <summary>
    /// Billing payload from the platform store, sent along with the transaction id so the server
    /// can confirm the purchase.
    /// </summary>
    public string billingData;

    public override string ToString()
    {
        return TeldatiaDebug.ToString(this);
    }
}

/// <summary>
/// 購買物品結果回應
/// </summary>
public class PurchaseProductResPacket : GamePacket
{
    /// <summary>
    /// 購買商品結果
    /// 0.成功
    /// 1.購買產品不存在
    /// 2.系統error
    /// 3.背包格数不足
    /// </summary>
    public sbyte errorCode;
    
    /// <summary>
    /// 獲得的物品
    /// </summary>
    public Item[] items;

    /// <summary>
    /// 大將經驗值
    /// </summary>
    public int exp;

    /// <summary>
    /// 道具數量
    /// </summary>
    public int amount;

    public override string ToString()
    {
        return TeldatiaDebug.ToString(this);
    }
}
#endregion

#region 请求特殊商店首次兑换消费

/// <summary>
/// 请求特殊商店首次兑换消费
/// </summary>
class RequestSpecialStoreCostCoinPacket : GamePacket
{
}


/// <summary>
/// 请求特殊商店首次兑换消费回应
/// </summary>
class RequestSpecialStoreCostCoinResPacket : GamePacket
{
    /// <summary>
    /// 特殊商店首次兑换消费
    /// </summary>
    public int specialStoreCostEcoin;
}
#endregion

#region 請求商店之商品內容

/// <summary>
/// 請求商店之商品內容
/// </summary>
public class RequestSpecialStorePacket : GamePacket
{
    /// <summary>
    /// 兑换类型
    /// 1:密宝，2:神物，3:装备 4:魂卡
    /// </summary>
    public byte orderType;
    /// <summary>
    /// 使用道具的兑换物品ID
    /// </summary>
    public int useItemID;

    public override string ToString()
    {
        return TeldatiaDebug.ToString(this);
    }
}

/// <summary>
/// 請求商店之商品內容回應
/// </summary>
public class RequestSpecialStoreResPacket : GamePacket
{

    /// <summary>
    /// 处理结果
    /// 0成功。1代表已没有商品，1003代表没有兑换卷，1006没有寻宝石,1012没有金钥匙
    /// </summary>
    public byte errorCode;
    /// <summary>
    /// 商品的序列ID ID数组
    /// </summary>
    public int[] productIdList;
    /// <summary>
    /// 商店关闭的日期
    /// </summary>
    public Int64 storeCloseTime;
    /// <summary>
    /// 商店类型
    /// 1寻宝商城什么的等等，方便就地刷新
    /// </summary>
    public int storeType;
    /// <summary>
    /// 该商品已经兑换数量
    /// </summary>
    public byte buyCount;
    /// <summary>
    /// 所有商品剩余亲密度之和
    /// </summary>
    public int affinity;
    /// <summary>
    /// 关卡id
    /// </summary>
    public int SpecialStoreLevelID;

    public override string ToString()
    {
        return TeldatiaDebug.ToString(this);
    }
}
#endregion

#region 商品清單

/// <summary>
/// 商品清單
/// </summary>
public class StoreProductListPacket : GamePacket
{
    /// <summary>
    /// iap类型
    /// </summary>
    public int iapType;
    /// <summary>
    /// 平台类型
    /// </summary>
    public byte channel_platform_type;

    public override string ToString()
    {
        return TeldatiaDebug.ToString(this);
    }
}

/// <summary>
/// 商品清單回應，有可能一次回應多个
/// </summary>
public class StoreProductListResPacket : GamePacket
{
    /// <summary>
    /// 產品清單
    /// </summary>
    public ProductStruct[] products;

    public override string ToString()
    {
        return TeldatiaDebug.ToString(this);
    }
}

#endregion

#region 商品清單版本號

/// <summary>
/// 商品清單版本號
/// 取得商品清單版本號，用來查詢更動過内容
/// </summary>
public class StoreProductListVersionPacket : GamePacket
{
    public override string ToString()
    {
        return TeldatiaDebug.ToString(this);
    }
}

/// <summary>
/// 商品清單版本號回應
/// 取得商品清單版本號回應
/// </summary>
public class StoreProductListVersionResPacket : GamePacket
{
    /// <summary>
    /// 目前伺服器上版本號
    /// </summary>
    public Int32 version;

    public override string ToString()
    {
        return TeldatiaDebug.ToString(this);
    }
}
#endregion
