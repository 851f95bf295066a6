/*
 * Sets the Bag_Sell_Equip flag to true when clicked.
 */
#pragma warning disable 219

using UnityEngine;

public class SellEquipBtnLogic : ButtonCustomLogic
{

    public override void CustomLogic(params object[] iArgs)
    {
        SafeManager.Instance.Set("Bag_Sell_Equip", true);
    }
}
