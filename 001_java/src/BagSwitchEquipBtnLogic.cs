/*
 * On press, stores this button's equipType in SafeManager under "Bag_Switch_Equip".
 */
using UnityEngine;


public abstract class BagSwitchEquipBtnLogic :  ButtonCustomLogic{

    public eItemType equipType;

    public override void CustomLogic(params object[] iArgs)
    {
        SafeManager.Instance.Set("Bag_Switch_Equip", this.equipType);

    }
}
