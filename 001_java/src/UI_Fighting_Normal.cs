/*
 * Switches TTopSide to the Fighting view V_Fighting_EnemySide_TTopSide and ignores its arguments.
 */
using UnityEngine;

public class UI_Fighting_Normal : ICommand
{
	public UI_Fighting_Normal()
	{
	}
	
	public void Execute(params object[] iArgs)
	{
        TeldatiaGUIManager.Instance.ChangeView("TTopSide", string.Empty, string.Empty, "Fighting", "V_Fighting_EnemySide_TTopSide");
	}
}
