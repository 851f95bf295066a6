/*
 * Switches TTopSide to the Fighting view V_Fighting_BossIcon_TTopSide and ignores its arguments.
 */
using UnityEngine;

public class UI_Fighting_Boss : ICommand
{
	public UI_Fighting_Boss()
	{
	}
	
	public void Execute(params object[] iArgs)
	{
        TeldatiaGUIManager.Instance.ChangeView("TTopSide", string.Empty, string.Empty, "Fighting", "V_Fighting_BossIcon_TTopSide");
	}
}
