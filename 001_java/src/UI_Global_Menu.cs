using UnityEngine;

/// <summary>
/// Global的Menu按鈕事件: opens the main menu (Evnenia_Global_Menu) in the TInfo1 slot, where the
/// option commands it lists (mail, bag, ...) then open their own views.
/// </summary>
public class UI_Global_Menu : ICommand
{
    public void Execute(params object[] iArgs)
    {
        TeldatiaGUIManager.Instance.ChangeView("TInfo1", string.Empty, string.Empty, "Global", "V_Global_Menu_TInfo1", false, false);
    }
}
