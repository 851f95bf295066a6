/*
 * On press, reads the TeldatiaAdhesives on EvneniaParent and, when its attentionData is non-empty,
 * sends it with Equip_MSG_ChangeEquipOnlyGUIByDropDown under this object's name.
 */
using UnityEngine;

public class ChangeEquipBtnLogic : ButtonCustomLogic
{

    public GameObject EvneniaParent; //物体渲染引擎

    public override void CustomLogic(params object[] iArgs)
    {
        // Without a parent there is nothing to read, so the press is ignored.
        if (EvneniaParent == null)
        {
            return;
        }
        var adhesives = EvneniaParent.GetComponent<TeldatiaAdhesives>();
        //变灰状态。用于区分当前位置有没有装备。
        if (!(adhesives == null) && (adhesives.attentionData != string.Empty))
        {
            TeldatiaModuleManager.Instance.SendMessage(this.gameObject.name, (int)steelconst.Equip_MSG_ChangeEquipOnlyGUIByDropDown, adhesives.attentionData);
        }

    }

}
