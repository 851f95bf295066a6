/*
 * Forwards a bool to the APopInfo_Enable message through SendMessage, naming its own type as the
 * sender.
 */
using UnityEngine;

public class UI_Global_OpenOrClosePlayerInfo : ICommand
{
	public UI_Global_OpenOrClosePlayerInfo ()
	{
	}

	public void Execute (params object[] iArgs)
	{
		// The first argument must be a boxed bool; a null or empty array, or another type, throws
		// here.
		bool b = (bool)iArgs [0];

		TeldatiaModuleManager.Instance.SendMessage(typeof(UI_Global_OpenOrClosePlayerInfo).ToString(), QCommand.APopInfo_Enable, new object[] 
		                                        {
			                                         b
		                                        });
	}
}
