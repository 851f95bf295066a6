using UnityEngine;

/// <summary>
/// Re-rolls the evolve rate of the equip selected on the god-make page: runs "EvoRepercent" with its
/// pack id. The page has already shown the loading dialog; the reply comes back as a data message.
/// </summary>
public class GUIStrengthens_EvoRepercent : GUICommandBase
{
    public GUIStrengthens_EvoRepercent(IGUICommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule)
    {
    }

    public override void Execute(params object[] iArgs)
    {
        int packID = (int)SafeManager.Instance.Get("Role_Equip_ItemSelected_PackID");
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(EvoRepercent).ToString(), packID);
    }
}
