/*
 * Stores the chosen colosseum tab index in SafeManager. Choosing the challenge-log tab also runs
 * WuYingReportCommand through the command system given at construction.
 */
using UnityEngine;
public class ColosseumSelectTab : ICommand
{
	private int selectList;
    private ICommandSystem commandSystem;

    public ColosseumSelectTab(int selected, ICommandSystem _commandSystem)
	{
		selectList = selected;
        commandSystem = _commandSystem;
	}

	public void Execute(params object[] iArgs)
	{
        SafeManager.Instance.Set(eCommonString.ColosseumSelectTab.ToString(), selectList);

        if (selectList == (int)eColosseumTab._CHALLENGELOG)
        {
            commandSystem.Execute(typeof(WuYingReportCommand).ToString());
        }
	}
}
