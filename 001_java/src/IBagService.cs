/*
 * Bag capacity contract: equipment slots and a pay cost per slot index, item pack counts, and soul
 * card space with a full check.
 */
using UnityEngine;

public interface IBagService
{
    //EquipBag
    int GetEquipBagMaxSpace();
    int EquipBag_GetPayCost(int _index);

    //ItemBag
    int packCount { get; set; }

    int currentPackCount { get; }

    object[] GetBagItems();
    
    //SoulCardSpace
    int GetSoulCardMaxSpace();

    int GetSoulCardCount();

    bool IsSoulCardFull();

    int GetCanOpenBox();
}
