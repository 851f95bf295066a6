/// <summary>
/// Button logic that sends the tutorials module an unpause command with isPause and this
/// transform's hash code.
/// </summary>
public class Evnenia_Global_Tutorial_Btn : ButtonCustomLogic
{
    public bool isPause;

    public override void CustomLogic(params object[] iArgs)
    {
        TeldatiaModuleManager.Instance.SendMessage(typeof(GUITutorialsModule).ToString(), (int)LogicCommand.eLogicCommand.GUI_TUTORIALANIMA_UNPAUSE, isPause, transform.GetHashCode());
    }
}
