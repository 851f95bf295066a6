/*
 * Switches TAll to the Fighting view, adds a PVPStageModule, and sets ColosseumRecord to true in
 * SafeManager, in that order.
 */
using UnityEngine;

public class UI_Global_Fighting_PVP : ICommand
{
	public UI_Global_Fighting_PVP()
	{
	}
	
	public void Execute(params object[] iArgs)
	{
        TeldatiaGUIManager.Instance.ChangeView("TAll", string.Empty, string.Empty, "Fighting", "V_Fighting_TAll");

        PVPStageModule pvpStageModule = TeldatiaModuleManager.Instance.AddModule<PVPStageModule>() as PVPStageModule;
        SafeManager.Instance.Set("ColosseumRecord", true);
		
	}
}
