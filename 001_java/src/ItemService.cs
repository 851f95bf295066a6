/*
 * Holds the player's plain items in a local list and answers lookups without a server round trip.
 * Items arrive through the items setter or AddItems. AddItems stacks entries by id up to
 * detail.isHeap and sends id 500002 amounts to dataModule.AddECoin. It then sends a player-info
 * update and refreshes the home page's Backpack badge from bagService.GetCanOpenBox. GetItems
 * merges equipment, soul cards, these items and partners by bit flags, and TextOfItemAmount
 * formats an amount for display.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using LocalService;


//* Item本地端
public class ItemService : ServiceBase, IItemService
{
    #region Item
    //* Item本地端
    private List<Item> mItems = new List<Item>();
    #endregion

    public Item[] items 
    { 
        get
        {
            return mItems.ToArray();
        }
        // A null value is ignored and keeps the current items; otherwise the list is cleared and
        // refilled through AddItems, so stacking and the coin rule also apply to the new set.
        set //* 設定資料
        {
            if (value == null) 
            {
                return;
            }

            mItems.Clear();
            AddItems(value);
        }
    }

    //* Item本地端
    /// <summary>
    /// Get items, and can combine data：for EquipId; reelId;
    /// </summary>
    /// <param name="iItemType">裝備1/魂卡2/物品4/夥伴8</param>
    /// <returns>Objects</returns>
    public object[] GetItems(eItemTypeFlags iItemType)
    {
        int TempItemType = (int)iItemType;

        ArrayList TempItems = new ArrayList();

        // Each bit is tested on its own, so a mask of 5 (bits 1 and 4) returns the equipment
        // followed by the items.
        if ((TempItemType & 1) == 1 /*Eq:(int)eItemTypeFlags.EQUIP*/) 
        {
            TempItems.AddRange(equipService.equips);
        }
        if ((TempItemType & 2) == 2 /*Eq:(int)eItemTypeFlags.SOUL_CARD*/)
        {
            TempItems.AddRange(soulCardService.soulCards);
        }
        if ((TempItemType & 4) == 4 /*Eq:(int)eItemTypeFlags.ITEM*/)
        {
            TempItems.AddRange(items);
        }
        if ((TempItemType & 8) == 8 /*Eq:(int)eItemTypeFlags.PARTNER*/)
        {
            TempItems.AddRange(dataModule.partners);
        }

        return TempItems.ToArray();
    }

    //* for在本地端搜尋背包內或卡包內或防具或武器的類別, 不需要後端互動
    public Item GetItem(int iItemID)
    {
        return mItems.Where(_Item => _Item.id == iItemID).FirstOrDefault();
    }

    //* 找本地端物品內是否有這隻大類的物品*
    public Item GetItemFormPack(int iPackID)
    {
         return mItems.Where(_Item => _Item.pack_id == iPackID).FirstOrDefault();
    }

    public bool RemoveItem(int iItemID)
    {
        var TempItem = mItems.Where(_Item => _Item.id == iItemID).FirstOrDefault();
        CheckDisplayItemCountOnOption();

        return mItems.Remove(TempItem);
    }

    public void AddItems(Item[] items)
    {
        foreach (Item TempItem in items)
        {
            AddItems(TempItem);
        }

        this.dataModule.SendUpdatePlayerInfoMessage();
        CheckDisplayItemCountOnOption();
    }

    public void AddItems(Item item)
    {
        if (item != null)
        {
            var TempItem = mItems.Find((_item) => { return (_item.id == item.id); });
            
            // Passing the very instance already stored throws ArgumentException; stacking it would
            // add its amount to itself.
            if (TempItem != null && (object)TempItem == (object)item)
            {
                throw new System.ArgumentException("Can't Use Bag's Item draw into this parament");
            }

            int TempIsHeap = item.detail.isHeap;

            // Id 500002 never stacks: a bare entry with that id is added once, and each amount
            // goes to dataModule.AddECoin instead.
            if (item.id == 500002)
            {
                if (TempItem == null)
                {
                    mItems.Add(new Item() { id = 500002 });
                }

                this.dataModule.AddECoin(item.amount, true);
            }
            else if (TempIsHeap > 0) //* 可以堆疊的, 等於0就不能堆疊
            {
                // An id-0 item with no stored match is neither added nor stacked.
                if (TempItem == null && item.id != 0) //* 物品ID為0, 不增加給玩家
                {
                    mItems.Add(item);
                }
                else if (TempItem != null) //* 增加物品數量
                {
                    // Stacking is capped at isHeap: with isHeap 99, a stored 90 plus 20 becomes
                    // 99, and the surplus is lost.
                    TempItem.amount += item.amount;
                    if (TempItem.amount > TempIsHeap)
                    {
                        TempItem.amount = TempIsHeap;
                    }
                }
            }
            else //* 不能堆疊... (不以數字來增加物品)
            {
                // An isHeap of 0 or less appends each item as its own entry, even when its id is
                // already stored.
                mItems.Add(item);
            }
        }
        else 
        {
            TeldatiaDebug.LogWarning("AddItems error Item id: " + ((item == null) ? ("null") : (item.id.ToString())));
        }
    }

    public void CheckDisplayItemCountOnOption()
    {
        if (dataModule.homePageService == null)
        {
            return;
        }

       int TempCount = this.dataModule.bagService.GetCanOpenBox();
       this.dataModule.homePageService.SetFunctionExclamation(eSubFunction.Backpack, TempCount);
    }

    /// <summary>
    /// Throws for an id not in the list. A stackable item is full once its amount reaches isHeap; a
    /// non-stackable item is never full.
    /// </summary>
    private bool isItemHeapFull(int ItemID)
    {
        var TempItem = mItems.Find(item => item.id == ItemID);

        if (TempItem == null)
        {
            throw new System.ArgumentException("Item ID : " + ItemID + " is not exist");
        }

        bool TempBool = false;
        int TempHeap = TempItem.detail.isHeap;
        if (TempHeap > 0)
        {
            TempBool = (TempItem.amount >= TempHeap) ? true : false;
        }

        return TempBool;
    }

    /// <summary>
    /// A full stack shows the OVERFLOW text; otherwise type 0 gives the bare number, and any other
    /// type passes the number into the CROSS text.
    /// </summary>
    public string TextOfItemAmount(Item item, byte type = 1)
    {
        string TempAmount;

        if (this.isItemHeapFull(item.id))
        {
            TempAmount = this.dataModule.GetGameText(eGameText.OVERFLOW);

        }
        else if (type == 0)
        {
            TempAmount = item.amount.ToString();
        }
        else
        {
            TempAmount = dataModule.GetGameText(eGameText.CROSS, item.amount.ToString());
        }

        return TempAmount;
    }
}
