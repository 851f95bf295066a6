/*
 * Switches TTopSide to the Fighting view V_Fighting__TTopSide, with no arguments used.
 */
using UnityEngine;

public class UI_Fighting_Empty : ICommand
{
	public UI_Fighting_Empty()
	{
	}
	
	public void Execute(params object[] iArgs)
	{
        TeldatiaGUIManager.Instance.ChangeView("TTopSide", string.Empty, string.Empty, "Fighting", "V_Fighting__TTopSide");
	}
}
