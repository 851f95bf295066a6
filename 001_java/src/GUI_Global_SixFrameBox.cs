using UnityEngine;

/// <summary>
/// GUI command that opens the six-slot "items received" view, handing its arguments to it through
/// SafeManager.
/// </summary>
public class GUI_Global_SixFrameBox : GUICommandBase {
	public GUI_Global_SixFrameBox(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule){
		
	}
	
	public override void Execute (params object[] iArgs)
	{
		TeldatiaDebug.Log("UseCommand");
		// The arguments array is read back by Evnenia_Global_SixFrameReview under this same key, so
		// the spelling must match there.
		SafeManager.Instance.Set("Global_SixFrameBoxRevies",iArgs);
		TeldatiaGUIManager.Instance.ChangeView("TInfo4","","","Global","V_Global_ItemBox_TInfo4",false,false);
	}
}
