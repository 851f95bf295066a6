/*
 * Shows the FuMo result screen by switching TAll to V_Account_FuMo_TAll in the Account group.
 */
using UnityEngine;

public class UI_FuMo_Result : ICommand
{
    public UI_FuMo_Result() { }

    public void Execute(params object[] iArgs)
    {
        TeldatiaGUIManager.Instance.ChangeView("TAll", string.Empty, string.Empty, "Account", "V_Account_FuMo_TAll");
    }
}
