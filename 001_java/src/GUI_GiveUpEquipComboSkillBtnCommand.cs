/*
 * Declines the equip screen's confirmation. It reads the saved partner pack ID and combo ID,
 * resends the change request with flag 0x01, and removes both keys. A missing key makes the
 * unboxing throw, which is logged and leaves the keys in place.
 */
using System;
using UnityEngine;

public class GUI_GiveUpEquipComboSkillBtnCommand : GUICommandBase
{
    public GUI_GiveUpEquipComboSkillBtnCommand(IGUICommandRegisterModule iGUICommandRegisterModule)
        : base(iGUICommandRegisterModule) { }

    public override void Execute(params object[] iArgs)
    {
        try
        {
            var _partnerPackId = (int)SafeManager.Instance.Get("Partner_PackId");
            var _requestComboSkill = (int)SafeManager.Instance.Get("ComboID");
            const byte isChangeSoulCard = (byte)0x01;

            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(ChangeSoulCardRequestCommand).ToString(), new object[] { _partnerPackId, _requestComboSkill, isChangeSoulCard });
            SafeManager.Instance.Remove("Partner_PackId");
            SafeManager.Instance.Remove("ComboID");
        }
        catch (Exception ex)
        {
            TeldatiaDebug.Log("Error is " + ex);
            Debug.Log("Error is " + ex);
        }
    }
}
