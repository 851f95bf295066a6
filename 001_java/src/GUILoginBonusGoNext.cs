/*
 * Leaves the login bonus screen for the global TAll view, storing the home page's button command
 * as the back command. It also opens the activity panel when both ChinaUSE and announcement flags
 * are set.
 */
using UnityEngine;

public class GUILoginBonusGoNext : GUICommandBase {
	public GUILoginBonusGoNext(IGUICommandRegisterModule iCommandRegisterModule)  : base(iCommandRegisterModule){
	}

	public override void Execute(params object[] iArgs){
		string isTitle = dataCenter.GetHomePageData().buttonCommand;
		SafeManager.Instance.Set("UI_Global_Back_Command",isTitle) ;
		TeldatiaGUIManager.Instance.ChangeView("TAll", string.Empty, string.Empty, "Global", "V_Global_TAll", false, false);
		
		// open activity panel when coming back to title.
		if (ChinaUSE.isHomePageAcitvityView && dataCenter.functionStateService.isHomepageAnnouncement) 
		{
			TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_Option_Activity).ToString());
		}
	}
}
