/*
 * Forwards a bool to the AMainAcion_Enable message through SendMessage, naming its own type as the
 * sender.
 */
using UnityEngine;

public class UI_Global_OpenOrCloseGlobalButton : ICommand
{

	public UI_Global_OpenOrCloseGlobalButton ()
	{
	}

	public void Execute (params object[] iArgs)
	{
		// iArgs must hold a boxed bool first; a null or empty array, or any other type, makes this
		// line throw.
		bool b = (bool)iArgs [0];
		
		TeldatiaModuleManager.Instance.SendMessage(typeof(UI_Global_OpenOrCloseGlobalButton).ToString(), QCommand.AMainAcion_Enable, new object[] 
		                                        {
			                                         b
            });
    }

}
