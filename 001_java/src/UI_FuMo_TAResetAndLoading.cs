/*
 * Makes the same request as UI_FuMo_TAReset (the global list with argument 2), then sends
 * MSG_FUMO_RESET_LOADING to the module manager.
 */
using UnityEngine;
public class UI_FuMo_TAResetAndLoading : ICommand
{
    public UI_FuMo_TAResetAndLoading() { }
    public void Execute(params object[] iArgs)
    {
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuMoGlobalListCommand).ToString(), (byte)2);
        TeldatiaModuleManager.Instance.SendMessage(string.Empty, (int)MsgCode.MSG_FUMO_RESET_LOADING);
    }
}
