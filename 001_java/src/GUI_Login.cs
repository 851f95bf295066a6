/*
 * Two commands that ask GUIModule, through the module manager, to open either the login bonus
 * check or the normal login check. Each sends only its message code with a null payload.
 */
using UnityEngine;


////BE
//打開登入介面
public class GUI_LoginBonusCheck : GUICommandBase
{
	public GUI_LoginBonusCheck(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }
	public override void Execute(params object[] iArgs)
	{
		TeldatiaModuleManager.Instance.SendMessage(typeof(GUIModule).ToString(), (int)eUIMessage.ShowLoginBonusCheck, null);
	}
}

////BE
//打開一般登入介面
public class GUI_NormalLoginCheck : GUICommandBase
{
	public GUI_NormalLoginCheck(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }
	public override void Execute(params object[] iArgs)
	{
		TeldatiaModuleManager.Instance.SendMessage(typeof(GUIModule).ToString(), (int)eUIMessage.ShowNormalLoginCheck, null);
	}
}
