/// <summary>
/// Switches the GUI to the Story task view on TStory when executed.
/// </summary>
public class ChangeView2Chapter : ICommand
{
    public void Execute(params object[] iArgs)
    {
        TeldatiaGUIManager.Instance.ChangeView("TStory", string.Empty, string.Empty, "Story", "V_Story_Task_TStory",false, false);
    }
}
