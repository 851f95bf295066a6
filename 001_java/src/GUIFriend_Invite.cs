/*
 * Switches the GUI to the V_Friend_Invite2_TView view of the Friend group when executed.
 */
using System;

public class GUIFriend_Invite : GUICommandBase
{
	public GUIFriend_Invite(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
	{
	}
	public override void Execute(params object[] iArgs)
	{
        TeldatiaGUIManager.Instance.ChangeView("TView", String.Empty, String.Empty, "Friend", "V_Friend_Invite2_TView", false, false);
	}
}
