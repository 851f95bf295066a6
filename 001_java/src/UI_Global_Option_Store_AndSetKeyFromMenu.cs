using UnityEngine;

/// <summary>
/// Opens the store from the menu or the player info's shop button. The store reads the flag to
/// select its first tab instead of the ECoin tab.
/// </summary>
public class UI_Global_Option_Store_AndSetKeyFromMenu : ICommand
{
    public void Execute(params object[] iArgs)
    {
        SafeManager.Instance.Set("Store_I_AM_From_Menu", true);
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_Option_Store).ToString());
    }
}
