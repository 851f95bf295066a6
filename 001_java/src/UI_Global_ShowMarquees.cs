/*
 * Switches TMarquees between two Global views depending on the boolean first argument.
 */
using UnityEngine;

public class UI_Global_ShowMarquees : ICommand
{
	public UI_Global_ShowMarquees ()
	{
	}

	public void Execute (params object[] iArgs)
	{
		bool b = (bool)iArgs [0];

		// true selects V_Global_TMarquees; false selects V_Global__TMarquees, the name with the
		// doubled underscore.
		if(b)
		{
            TeldatiaGUIManager.Instance.ChangeView("TMarquees", string.Empty, string.Empty, "Global", "V_Global_TMarquees");
		}
		else
		{
            TeldatiaGUIManager.Instance.ChangeView("TMarquees", string.Empty, string.Empty, "Global", "V_Global__TMarquees");
		}
	}
}
