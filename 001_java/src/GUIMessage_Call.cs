/*
 * Forwards its arguments unchanged as the ShowMsgDialog payload to GUIMessageModule, whose
 * MessageHandle expects iArgs[0] to be the layout type.
 */
using UnityEngine;

//激活訊息類
public class GUIMessage_Call : GUICommandBase
{
	public GUIMessage_Call(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }
	public override void Execute(params object[] iArgs)
	{
		TeldatiaModuleManager.Instance.SendMessage(typeof(GUIMessageModule).ToString(), (int)eUIMessage.ShowMsgDialog, iArgs);
	}
}
