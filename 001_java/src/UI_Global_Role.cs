using UnityEngine;

/// <summary>
/// Global的Role角色按鈕事件: opens the feature's main view in the global frame's TMain slot
/// and stores this command as the back command.
/// iArgs[0], when given and true, means the call did not come from the bottom bar, so the bar is
/// told to light the matching button.
/// </summary>
public class UI_Global_Role : ICommand
{
    public UI_Global_Role()
    {
    }

    public void Execute(params object[] iArgs)
    {
        SafeManager.Instance.Set("UI_Global_Back_Command", typeof(UI_Global_Role).ToString());
        TeldatiaGUIManager.Instance.ChangeView("TMain", string.Empty, string.Empty, "Role", "V_Role_TMain", false, false);
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_ShowGlobalBackground).ToString(), true);

        if (iArgs != null && iArgs.Length > 0 && (bool)iArgs[0])
        {
            TeldatiaModuleManager.Instance.SendMessage(typeof(UI_Global_Role).ToString(), (int)eMsgCode.UpdateGlobalBtnStatu);
        }
    }
}
