/*
 * Returns to the FuMo home page by switching the TMain layer to V_FuMo_TMain.
 */
using UnityEngine;
public class UI_FuMo_GoToHomePage : ICommand
{
    public UI_FuMo_GoToHomePage() { }
    public void Execute(params object[] iArgs)
    {
        TeldatiaGUIManager.Instance.ChangeView("TMain", string.Empty, string.Empty, "FuMo", "V_FuMo_TMain");
    }
}
