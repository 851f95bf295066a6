/*
 * Only requests the FuMo global list, running FuMoGlobalListCommand with argument 2.
 */
using UnityEngine;
public class UI_FuMo_TAReset : ICommand
{
    public UI_FuMo_TAReset() { }
    public void Execute(params object[] iArgs)
    {
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuMoGlobalListCommand).ToString(), (byte)2);
    }
}
