/*
 * Switches TGUI to the Fighting view V_Fighting_Chat_TGUI and ignores its arguments.
 */
using UnityEngine;

public class UI_Fighting_StoryApporach : ICommand
{
	public UI_Fighting_StoryApporach()
	{
	}
	
	public void Execute(params object[] iArgs)
	{

        TeldatiaGUIManager.Instance.ChangeView("TGUI", string.Empty, string.Empty, "Fighting", "V_Fighting_Chat_TGUI");
	}
}
