/*
 * Finds, for a consumed item, the first supplement in configured order that the player holds in
 * enough quantity to cover the shortfall. isReserves and consumedItemNeedCount report the result.
 */
using System.Linq;

public class ConsumedItemStatus
{
    public ConsumedItemData consumedItem { get; set; }

    public bool isReserves = false;

    public int consumedItemNeedCount = 0;
}

/// <summary>
/// [CN SERVICE] 場上道具消耗服務
/// </summary>
public class ConsumedItemService : ServiceBase, IConsumedItemService
{
    /// <summary>
    /// 進入戰鬥方式
    /// </summary>
    public string IntoBattle { get; set; }

    /// <summary>
    /// 取得需補充的可消耗道具
    /// </summary>
    /// <param name="iItemID"></param>
    /// <param name="consumedItemAmount"></param>
    /// <param name="itemInPackAmount"></param>
    /// <returns></returns>
    public ConsumedItemStatus GetConsumedItemData( int iItemID, int consumedItemAmount, int itemInPackAmount )
    {
        var consumedItemDatas = dataModule.LoadSourceData<ConsumedItemData>();
        var consumedItemDataArray = consumedItemDatas.Where( _Data => _Data.consumedItemID.itemID == iItemID ).ToArray();

        var consumedItemStatus = new ConsumedItemStatus();

        // Tries orders 1 to N for the N matching rows. A gap in the order numbers leaves
        // consumedItem null, and the next line throws.
        for ( int i = 1; i <= consumedItemDataArray.Length; i++ )
        {
            consumedItemStatus.consumedItem = consumedItemDataArray.Where( _Data => _Data.order == i ).FirstOrDefault();

            if ( dataModule.itemService.GetItem( consumedItemStatus.consumedItem.supplementItemID.itemID ) == null )
                continue;
            
            var lackItemInPackAmount = consumedItemAmount - itemInPackAmount;

            int need;

            // Ceiling division of the shortfall by the supplement's amount: a shortfall of 7 with
            // amount 3 gives 6 / 3 + 1 = 3. A shortfall of zero still gives 1.
            need = ( lackItemInPackAmount - 1 ) / consumedItemStatus.consumedItem.amount + 1;


            if ( need <= dataModule.itemService.GetItem( consumedItemStatus.consumedItem.supplementItemID.itemID ).amount )
            {
                consumedItemStatus.isReserves = true;
                consumedItemStatus.consumedItemNeedCount = need;

                return consumedItemStatus;

            }
        }
        // If no supplement matches, isReserves stays false.
        return consumedItemStatus;
    }





}
