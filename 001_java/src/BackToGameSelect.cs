/// <summary>
/// Command that ignores its arguments, logs a debug line, sends a logout event through BISDK with a
/// null argument, then loads ToGameManagerScene.
/// </summary>
public class BackToGameSelect : GUICommandBase
{
    public BackToGameSelect(IGUICommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule)
    {
    }

    public override void Execute(params object[] iArgs)
    {
        UnityEngine.Debug.Log("DiaLogModule's LoadLevel has been Execute!!(DialogModule-.13)");
        BISDK.instance.LogOut_SendEvent(null);
        UnityEngine.Application.LoadLevel("ToGameManagerScene");
    }
}
