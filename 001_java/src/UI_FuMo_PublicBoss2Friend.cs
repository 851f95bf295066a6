/*
 * Sets FuMo_Public2Friend to true, then runs FuMoPublicBossCommand with the sbyte argument 0.
 */
using UnityEngine;

public class UI_FuMo_PublicBoss2Friend : ICommand
{
    public UI_FuMo_PublicBoss2Friend() { }

    public void Execute(params object[] iArgs)
    {
        SafeManager.Instance.Set("FuMo_Public2Friend", true);
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuMoPublicBossCommand).ToString(), (sbyte)0);
    }
}
