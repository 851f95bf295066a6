/// <summary>
/// Sets ChangeIconPage to -1 and raises ChangeIconPageNow; once the slide is idle, the picker moves
/// to its current page minus one.
/// </summary>
public class GUIChangeIcon_PrePage : GUICommandBase
{
    public GUIChangeIcon_PrePage(IGUICommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule)
    {

    }
    public override void Execute(params object[] iArgs)
    {
        int i = (int)SafeManager.Instance.Get("ChangeIconPage");
        i = i - 1;
        SafeManager.Instance.Set("ChangeIconPage", -1);
        SafeManager.Instance.Set("ChangeIconPageNow", true);
    }
}
