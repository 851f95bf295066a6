/*
 * Stores the chat-store entry command's type name under GoStoreCallBackCmd, then runs the global
 * store command.
 */
using UnityEngine;

public class GUI_ChatEcoinNotEnoughThenGoToStore : GUICommandBase
{
	public GUI_ChatEcoinNotEnoughThenGoToStore(IGUICommandRegisterModule iCommandRegisterModule)
		: base(iCommandRegisterModule)
	{
	}

	public override void Execute(params object[] iArgs)
	{
		SafeManager.Instance.Set("GoStoreCallBackCmd", typeof(UI_ChatStore_Enter).ToString());
		TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_Option_Store).ToString());
	}
}
