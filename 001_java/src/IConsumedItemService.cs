using UnityEngine;

/// <summary>
/// Works out how enhancement materials are used from the amount placed and the amount in the pack.
/// </summary>
public interface IConsumedItemService
{
    /// <summary>
    /// 強化戰場名稱
    /// </summary>
    string IntoBattle
    {
        get;
        set;
    }
    
    /// <summary>
    /// 取得強化素材使用狀態
    /// </summary>
    /// <param name="iItemID">素材ID</param>
    /// <param name="consumedItemAmount">放入素材數量</param>
    /// <param name="itemInPackAmount">背包內素材數量</param>
    ConsumedItemStatus GetConsumedItemData(int iItemID, int consumedItemAmount, int itemInPackAmount);
}
