/// <summary>
/// 販賣過去換的東西
/// </summary>
public enum eSellType
{
    /// <summary>
    /// Values count up from 0 in declaration order, so ECoin is 0.
    /// </summary>
    ECoin,  //道具販賣換魔力
    Store,  //道具販賣到商城
    VIPGift,//道具販賣換點VIP點數
}
