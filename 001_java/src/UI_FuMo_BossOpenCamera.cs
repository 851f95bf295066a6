/*
 * Sends MSG_CODE_FUMO_CLOSE_OPEN_CAMERA with true, where UI_FuMo_Challenge sends the same message
 * with false.
 */
using UnityEngine;
public class UI_FuMo_BossOpenCamera : ICommand
{
    public UI_FuMo_BossOpenCamera() { }
    public void Execute(params object[] iArgs)
    {
        TeldatiaModuleManager.Instance.SendMessage(string.Empty, (int)MsgCode.MSG_CODE_FUMO_CLOSE_OPEN_CAMERA, true);
    }
}
