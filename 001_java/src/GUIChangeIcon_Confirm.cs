/// <summary>
/// Only when NowChooseIconConfirm is set, it looks up the soul card for NowChooseIconNum, logs its
/// id and runs ChangePlayerIconCommand with it; the result reaches the picker as
/// PLAYER_CHECK_ATTRIBUTE.
/// </summary>
public class GUIChangeIcon_Confirm : GUICommandBase {

    public GUIChangeIcon_Confirm(IGUICommandRegisterModule iCommandRegisterModule):base(iCommandRegisterModule){}
    public override void Execute(params object[] iArgs)
    {
        int iNowChooseIconNum;

        if ((bool)SafeManager.Instance.Get("NowChooseIconConfirm"))
        {
            iNowChooseIconNum = (int)SafeManager.Instance.Get("NowChooseIconNum");
            TeldatiaDebug.Log(dataCenter.GetSoulCard(iNowChooseIconNum).id);
            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(ChangePlayerIconCommand).ToString(), dataCenter.GetSoulCard(iNowChooseIconNum).id);
        } 
    }
}
