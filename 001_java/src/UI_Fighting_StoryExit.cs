/*
 * Switches TGUI to the Fighting view V_Fighting__TGUI, with no arguments used.
 */
using UnityEngine;

public class UI_Fighting_StoryExit : ICommand
{
	public UI_Fighting_StoryExit()
	{
	}
	
	public void Execute(params object[] iArgs)
	{
        TeldatiaGUIManager.Instance.ChangeView("TGUI", string.Empty, string.Empty, "Fighting", "V_Fighting__TGUI");
	}
}
