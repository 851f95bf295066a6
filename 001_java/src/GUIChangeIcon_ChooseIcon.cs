/// <summary>
/// Stores the icon number given as the first argument in NowChooseIconNum and sets
/// NowChooseIconConfirm, which lights the picker's confirm button and lets GUIChangeIcon_Confirm
/// proceed.
/// </summary>
public class GUIChangeIcon_ChooseIcon : GUICommandBase
{
    public GUIChangeIcon_ChooseIcon(IGUICommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule)
    {

    }
    public override void Execute(params object[] iArgs)
    {
        int iNowChooseIconNum;

        iNowChooseIconNum = (int)iArgs[0];

        SafeManager.Instance.Set("NowChooseIconNum",iNowChooseIconNum);
        SafeManager.Instance.Set("NowChooseIconConfirm", true);

    }
}
