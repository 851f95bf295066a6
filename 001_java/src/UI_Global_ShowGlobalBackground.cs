/// <summary>
/// Forwards its first argument, which must be a boxed bool, as the ABackground_Refresh message
/// through SendMessage. The go-to commands call it by type name.
/// </summary>
public class UI_Global_ShowGlobalBackground : ICommand
{

    public UI_Global_ShowGlobalBackground()
    { 
    }

    public void Execute(params object[] iArgs)
    {
        bool b = (bool)iArgs[0];

        TeldatiaModuleManager.Instance.SendMessage(typeof(UI_Global_ShowGlobalBackground).ToString(),
                                                QCommand.ABackground_Refresh, new object[]{
                                                    b
                                                });
    }
}
