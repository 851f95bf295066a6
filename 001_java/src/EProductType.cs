/// <summary>
/// 道具販賣的類型
/// </summary>
public enum eProductType
{
    /// <summary>
    /// None is 0 and is the default for a new value; the others follow in order up to 10.
    /// </summary>
    None,   //普通
    LowPrice,   //特價    
    SpecialDiscount = LowPrice, //特價: effect_value is the price
    Popularity, //人氣
    Hot,        //熱銷商品
    Activity,        //活動
    CutPrice,        //折扣
    LimitBuy,        //限時
    LimitAmount,     //限量
    LimitTime,       //限時販賣
    LimitLife,       //限命販賣
    LimitVIP,        //限VIP販賣
}
