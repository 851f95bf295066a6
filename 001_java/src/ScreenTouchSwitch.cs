using UnityEngine;

/// <summary>
/// Turns touch on the whole screen on or off. iArgs[0] is the bool to set, e.g. false while a box
/// opens and true when it is done.
/// </summary>
public class ScreenTouchSwitch : ICommand
{
	public ScreenTouchSwitch()
	{
	}

	public void Execute(params object[] iArgs)
	{
		TeldatiaGUIManager.Instance.SetTouchStatus((bool)iArgs[0]);
	}
}
