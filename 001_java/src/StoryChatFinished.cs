/// <summary>
/// Sends message 34 to the StageModule when executed.
/// </summary>
public class StoryChatFinished : ICommand
{
    public void Execute(params object[] iArgs)
    {
        TeldatiaModuleManager.Instance.SendMessage(typeof(StageModule).ToString (),34);
    }
}
