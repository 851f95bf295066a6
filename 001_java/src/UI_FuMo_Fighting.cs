/*
 * Enters a FuMo boss fight: shows the fighting view on TAll, adds FuMoBossStageModule, and sets
 * FuMo_Record to true.
 */
using UnityEngine;

public class UI_FuMo_Fighting : ICommand
{
    public UI_FuMo_Fighting() { }

    public void Execute(params object[] iArgs)
    {
        TeldatiaGUIManager.Instance.ChangeView("TAll", string.Empty, string.Empty, "Fighting", "V_Fighting_TAll");
        TeldatiaModuleManager.Instance.AddModule<FuMoBossStageModule>();
        SafeManager.Instance.Set("FuMo_Record", true);
    }
}
