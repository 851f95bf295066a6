/*
 * Answers bag-related queries for the UI. It reads equip bag capacity and unlock costs from a
 * lazily cached configuration table, lists visible items in display order, and reports soul card
 * capacity and fullness. It also totals openable items. GetCanOpenBox builds on GetBagItems, and
 * IsSoulCardFull on the two soul card counts.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class BagService : ServiceBase, IBagService
{
    EquipPackData[] EquipBag;
    /// <summary>
    /// Plain stored value behind packCount; nothing in this class derives it.
    /// </summary>
    int EquipBagCurrentSpace;
    #region Equip
    public EquipPackData[] EQUIP_BAG
    {
        get
        {
            // The table is loaded once and then cached for the service's lifetime.
            if (EquipBag == null)
            {
                EquipBag = this.dataModule.LoadSourceData<EquipPackData>();
                return EquipBag;
            }
            else
            {
                return EquipBag;
            }
        }
    }
    public int GetEquipBagMaxSpace()
    {
        // Row count minus one, matching EquipBag_GetPayCost reading row index + 1; e.g. 5 rows
        // give 4, and indexes 0 to 3 read rows 1 to 4.
        return EQUIP_BAG.Length - 1;
    }

    public int EquipBag_GetPayCost(int _index)
    {
        return EQUIP_BAG[_index + 1].unlockCost;
    }

    public int currentPackCount
    {
        get
        {
            // Recomputed on every read by counting equips and soul cards together.
            var founds = dataModule.GetEquips(eDataTypeFlags.Equip | eDataTypeFlags.SoulCard, null);
            return founds.Length;
        }
    }
    public int packCount
    {
        get
        {
            return EquipBagCurrentSpace;
        }
        set
        {
            EquipBagCurrentSpace = value;
        }
    }
    #endregion Equip

    #region Item
    public object[] GetBagItems()
    {
        var founds = dataModule.GetItems(eItemTypeFlags.Item);
        var enumerableFounds = from _item in founds
                               where ((Item)_item).detail.visibleInPack
                               select _item;
        // Sorted by openEffectType descending; the split below then puts Auto items first and
        // keeps this order inside each group.
        var arrayFounds = enumerableFounds.OrderByDescending(_iItem => ((Item)_iItem).detail.openEffectType).ToArray();

        ArrayList autoArray = new ArrayList();

        ArrayList manualArray = new ArrayList();

        for (int i = 0; i < arrayFounds.Length; i++)
        {
            Item tItem = arrayFounds[i] as Item;

            if (tItem != null)
            {
                if (tItem.detail.openEffectType == (byte)eOpenEffectType.Auto)
                {
                    autoArray.Add(arrayFounds[i]);
                }
                else
                {
                    manualArray.Add(arrayFounds[i]);
                }
            }
        }

        // Concatenates the two groups: indexes below autoArray.Count take auto items, and the rest
        // take manual items shifted down by that count.
        object[] tResultObjects = new object[autoArray.Count + manualArray.Count];

        for (int i = 0; i < tResultObjects.Length; i++)
        {
            if (i < autoArray.Count)
            {
                tResultObjects[i] = autoArray[i];
            }
            else
            {
                tResultObjects[i] = manualArray[i - autoArray.Count];
            }
        }

        return tResultObjects;
    }
    #endregion Item
    #region Soul Card
    public int GetSoulCardMaxSpace()
    {
        // Reads the value of the settings row whose ID is the SoulCard setting.
        int tResultValue = this.dataModule.LoadSourceData<OtherSettingsData>().Where(x => x.otherSettingsID == (byte)eOtherSettingsType.SoulCard).FirstOrDefault().value;
        return tResultValue;
    }
    public int GetSoulCardCount()
    {
        var types = eSoulCardDataTypeFlags.Unused;
        var SoulCards = dataModule.soulCardService.GetSoulCards(types, null);
        // A missing soul card array is treated as a count of 0.
        if (SoulCards != null)
        {
            return SoulCards.Length;
        }
        else
        {
            return 0;
        }

    }

    public bool IsSoulCardFull()
    {
        const int BREAK_UP_MIN_SPACE = 10;
        int _maxSpace = GetSoulCardMaxSpace();
        int _curCount = GetSoulCardCount();

        // Full once fewer than 10 spare slots remain: with a max of 100, a count of 91 is full and
        // 90 is not.
        return _curCount > (_maxSpace - BREAK_UP_MIN_SPACE) ? true : false;
    }

    #endregion Soul Card

    #region Box


    public int GetCanOpenBox()
    {
        int tResult = 0;
        var items = this.GetBagItems();
        
        ArrayList arr = new ArrayList();

        if (items != null)
        {
            for (int i = 0; i < items.Length; i++)
            {
                // Only visible bag items with openEffectType 1 are counted, and their amounts are
                // summed rather than the number of stacks.
                if (((Item)items[i]).detail.openEffectType == 1)
                {
                    arr.Add((Item)items[i]);
                }
            }
            for (int i = 0; i < arr.Count; i++)
            {
                tResult += (arr[i] as Item).amount;
            }
        }
        return tResult;
    }
    #endregion Box
}
