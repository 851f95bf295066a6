/*
 * Switches TInfo1 to the Global view V_Global__TInfo1 and ignores its arguments.
 */
using UnityEngine;

public class UI_ExchangeViewToGlobalTInfo1 : ICommand
{
	public UI_ExchangeViewToGlobalTInfo1()
	{
	}
	
	public void Execute(params object[] iArgs)
	{
        TeldatiaGUIManager.Instance.ChangeView("TInfo1", string.Empty, string.Empty, "Global", "V_Global__TInfo1");
	}
}
