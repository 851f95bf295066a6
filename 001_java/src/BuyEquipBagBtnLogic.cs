/*
 * On press, stores bag_index in SafeManager under "Bag_Buy_Equip_Bag"; it stays -1 until the
 * write-only BAG_INDEX assigns it.
 */
using UnityEngine;

public class BuyEquipBagBtnLogic : ButtonCustomLogic
{
    public short bag_index = -1;

    public short BAG_INDEX
    {
        set
        {
            bag_index = value;
        }
        
    }


    public override void CustomLogic(params object[] iArgs)
    {
        SafeManager.Instance.Set("Bag_Buy_Equip_Bag", bag_index);
    }
}
