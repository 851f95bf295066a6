/*
 * Switches the GUI to the "TMain" view with the "WuYing" and "V_WuYing_TMain" arguments and both
 * flags false.
 */
using UnityEngine;

public class UI_WuYing_GoToHomePage : ICommand
{
	public UI_WuYing_GoToHomePage()
	{
	}
	
	public void Execute(params object[] iArgs)
	{
		TeldatiaGUIManager.Instance.ChangeView("TMain",string.Empty,string.Empty, "WuYing","V_WuYing_TMain",false,false);
	}
}
