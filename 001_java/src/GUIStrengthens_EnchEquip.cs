using UnityEngine;

/// <summary>
/// Strengthens the equip selected on the strengthen page: runs the logic command "EnchEquip" with its
/// pack id. The page has already shown the loading dialog; the reply comes back as a data message.
/// </summary>
public class GUIStrengthens_EnchEquip : GUICommandBase
{
    public GUIStrengthens_EnchEquip(IGUICommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule)
    {
    }

    public override void Execute(params object[] iArgs)
    {
        int packID = (int)SafeManager.Instance.Get("Role_Equip_ItemSelected_PackID");
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(EnchEquip).ToString(), packID);
    }
}
