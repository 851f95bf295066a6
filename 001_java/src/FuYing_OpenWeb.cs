/*
 * Sets the "FuYing_In_Web_Apply" flag to true; the title screen's join button resets it.
 */
using UnityEngine;

public class FuYing_OpenWeb : GUICommandBase
{
	public FuYing_OpenWeb(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) {}

	override public void Execute (params object[] iArgs)
	{
		SafeManager.Instance.Set("FuYing_In_Web_Apply", true);
	}
}
