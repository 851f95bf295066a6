/*
 * Stores the UI_SpecialStore_Enter type name in SafeManager under GoStoreCallBackCmd, then runs
 * the UI_Global_Option_Store command; the key is set first so it already exists when the store
 * command runs.
 */
using UnityEngine;
public class GUI_SpecialStoreEcoinNotEnoughThenGoToStore : GUICommandBase
{
    public GUI_SpecialStoreEcoinNotEnoughThenGoToStore(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {
    }

    public override void Execute(params object[] iArgs)
    {
        // 前往商店
        SafeManager.Instance.Set(Evnenia_Data_Setting.GoStoreCallBackCmd, typeof(UI_SpecialStore_Enter).ToString());
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_Option_Store).ToString());
    }
}
