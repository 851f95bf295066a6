using System;

/// <summary>
/// 道具服务
/// </summary>
public interface IItemService
{
    /// <summary>
    /// 玩家拥有的物品
    /// </summary>
    Item[] items { get; set; }

    /// <summary>
    /// (获取物品)
    /// </summary>
    /// <param name="iFlags">过滤方式</param>
    /// <returns></returns>
    Object[] GetItems(eItemTypeFlags iItemType);

    /// <summary>
    /// 获取玩家的物品
    /// </summary>
    /// <param name="iPackID"></param>
    /// <returns></returns>
    Item GetItem(int iItemID);

    /// <summary>
    /// 获取玩家Pack里的物品
    /// </summary>
    /// <param name="iPackID"></param>
    /// <returns></returns>
    Item GetItemFormPack(int iPackID);

    /// <summary>
    /// 删除道具
    /// </summary>
    /// <param name="iAmount"></param>
    /// <returns></returns>
    bool RemoveItem(int iItemID);

    /// <summary>
    /// 添加道具
    /// </summary>
    /// <param name="iItems"></param>
    void AddItems(Item[] items);

    /// <summary>
    /// 添加道具
    /// </summary>
    /// <param name="iItems"></param>
    void AddItems(Item item);

    /// <summary>
    /// 文本转化
    /// </summary>
    /// <param name="iAmount"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    void CheckDisplayItemCountOnOption();

    /// <summary>
    /// 道具文字说明
    /// </summary>
    /// <param name="item"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    string TextOfItemAmount(Item item, byte type = 1);
}
