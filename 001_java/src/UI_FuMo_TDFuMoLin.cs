/*
 * Opens the TDFuMoLin view. It runs UI_Global_FuMo, switches TDfml to V_FuMo_TDFuMoLin_TDfml, and
 * then requests the global list with argument 0.
 */
using UnityEngine;

public class UI_FuMo_TDFuMoLin : ICommand
{
    public UI_FuMo_TDFuMoLin() { }

    public void Execute(params object[] iArgs)
    {
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_FuMo).ToString());
        TeldatiaGUIManager.Instance.ChangeView("TDfml", string.Empty, string.Empty, "FuMo", "V_FuMo_TDFuMoLin_TDfml");
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuMoGlobalListCommand).ToString(), (byte)0);
    }
}
