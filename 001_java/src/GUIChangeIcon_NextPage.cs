/// <summary>
/// Sets the page offset ChangeIconPage to 1 and raises ChangeIconPageNow; the picker then slides to
/// its current page plus one.
/// </summary>
public class GUIChangeIcon_NextPage : GUICommandBase
{
    public GUIChangeIcon_NextPage(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule){

    }
    public override void Execute(params object[] iArgs)
    {

        int i = (int)SafeManager.Instance.Get("ChangeIconPage");
        i = i + 1;
        SafeManager.Instance.Set("ChangeIconPage", 1);
        SafeManager.Instance.Set("ChangeIconPageNow", true);
    }
}
