/*
 * Runs the command named under UI_Global_Back_Command in SafeManager, falling back to the home
 * page data's button command.
 */
using UnityEngine;

public class UI_Global_Back : ICommand
{

	public UI_Global_Back()
	{
	}

    public void Execute(params object[] iArgs)
    {
        string backCommand = (string)SafeManager.Instance.Get("UI_Global_Back_Command", string.Empty);

        // A missing key returns the empty default, so an unset key and one set to empty both lead
        // to the home page command.
        if (backCommand == string.Empty)
        {
            string homepageButtonCommand = DataModule.GetDataCenterForGUI().GetHomePageData().buttonCommand;

            TeldatiaGUIManager.Instance.GetCommandSys().Execute(homepageButtonCommand);

        }
        else
        {
            TeldatiaGUIManager.Instance.GetCommandSys().Execute(backCommand);
        }
    }
}
