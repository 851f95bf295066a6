using UnityEngine;

/// <summary>
/// Goes back to the global frame (player info, bottom buttons) after a full-screen view such as a
/// battle result. The frame's player info then runs the stored back command, which opens the page
/// the player came from.
/// </summary>
public class UI_Global_Base : ICommand
{
    public UI_Global_Base()
    {
    }

    public void Execute(params object[] iArgs)
    {
        // With no page stored, the frame opens the home page, as UI_Global_Back does.
        if ((string)SafeManager.Instance.Get("UI_Global_Back_Command", string.Empty) == string.Empty)
        {
            SafeManager.Instance.Set("UI_Global_Back_Command", DataModule.GetDataCenterForGUI().GetHomePageData().buttonCommand);
        }
        TeldatiaGUIManager.Instance.ChangeView("TAll", string.Empty, string.Empty, "Global", "V_Global_TAll", false, false);
    }
}
