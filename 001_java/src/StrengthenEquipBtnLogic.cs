/*
 * Sends message 2 with the attached TeldatiaAdhesives' attentionData to the receiver named after
 * this GameObject. It does so only when that component exists and its data is not empty.
 */
#pragma warning disable 219

using UnityEngine;

public class StrengthenEquipBtnLogic : ButtonCustomLogic
{
    public override void CustomLogic(params object[] iArgs)
    {
        TeldatiaAdhesives aa = gameObject.GetComponent<TeldatiaAdhesives>();
        if (aa != null && aa.attentionData != string.Empty)
        {
            TeldatiaModuleManager.Instance.SendMessage(gameObject.name, 2, aa.attentionData);
        }
    }
}
