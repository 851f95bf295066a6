/*
 * Switches TInfo2 to the CatTrader module's V_CatTrader_TInfo2 view and ignores its arguments.
 */
using UnityEngine;

public class UI_SpecialStore_Enter : ICommand
{
	public UI_SpecialStore_Enter()
	{
	}
	
	public void Execute(params object[] iArgs)
	{
        TeldatiaGUIManager.Instance.ChangeView("TInfo2", string.Empty, string.Empty, "CatTrader", "V_CatTrader_TInfo2");
	}
}
