/// <summary>
/// Command that switches the GUI to the Friend group's V_Friend_Invite1_TView view when executed.
/// </summary>
public class GUIFriend_Share : GUICommandBase
{
	public GUIFriend_Share(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
	{
	}
	public override void Execute(params object[] iArgs)
	{
        TeldatiaGUIManager.Instance.ChangeView("TView",string.Empty,string.Empty,"Friend","V_Friend_Invite1_TView",false,false);
	}
}
