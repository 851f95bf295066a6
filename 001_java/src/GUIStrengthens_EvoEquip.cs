using UnityEngine;

/// <summary>
/// Evolves (god-makes) the equip selected on the god-make page: runs the logic command "EvoEquip"
/// with its pack id. The page has already shown the loading dialog; the reply comes back as a data message.
/// </summary>
public class GUIStrengthens_EvoEquip : GUICommandBase
{
    public GUIStrengthens_EvoEquip(IGUICommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule)
    {
    }

    public override void Execute(params object[] iArgs)
    {
        int packID = (int)SafeManager.Instance.Get("Role_Equip_ItemSelected_PackID");
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(EvoEquip).ToString(), packID);
    }
}
