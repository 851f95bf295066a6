/*
 * Switches TFighting to the Fighting view V_Fighting_AccountColosseum_TFighting and ignores its
 * arguments.
 */
using UnityEngine;

public class UI_Fighting_PVPResult : ICommand
{
	public UI_Fighting_PVPResult()
	{
	}
	
	public void Execute(params object[] iArgs)
	{
        TeldatiaGUIManager.Instance.ChangeView("TFighting", string.Empty, string.Empty, "Fighting", "V_Fighting_AccountColosseum_TFighting");
	}
}
