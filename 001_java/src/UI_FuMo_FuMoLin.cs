/*
 * Opens the FuMoLin view. It runs UI_Global_FuMo first, switches TFml to V_FuMo_FuMoLin_TFml, and
 * then requests the friend list.
 */
using UnityEngine;

public class UI_FuMo_FuMoLin : ICommand
{
    public UI_FuMo_FuMoLin() { }

    public void Execute(params object[] iArgs)
    {
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_FuMo).ToString());
        TeldatiaGUIManager.Instance.ChangeView("TFml", string.Empty, string.Empty, "FuMo", "V_FuMo_FuMoLin_TFml");
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuMoFriendListCommand).ToString());
    }
}
