/// <summary>
/// Command that ignores its arguments and closes the current dialog through the data center's
/// dialog controller.
/// </summary>
public class CloseDialog : GUICommandBase
{
    public CloseDialog(IGUICommandRegisterModule iCommandRegisterModule)
        :base(iCommandRegisterModule)
    {
    }

    public override void Execute(params object[] iArgs)
    {
        //全域的
        dataCenter.GetDialogController().CloseDialog();
    }
}
