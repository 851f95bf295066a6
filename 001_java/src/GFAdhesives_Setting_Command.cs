/*
 * Defines four GUI commands for leaving or switching the session. Closing and restarting both send
 * the BISDK logout event and load the ToGameManagerScene scene, in opposite order. Resetting the
 * account goes out as a ReSetAccount data message, and changing the account as a SignIn message to
 * the Facebook GUI module.
 */
using UnityEngine;

//GUI 離開遊戲指令(關閉遊戲)
public class GUI_CloseGame : GUICommandBase
{
    public GUI_CloseGame(IGUICommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule)
    {
    }

    public override void Execute(params object[] iArgs)
    {
        BISDK.instance.LogOut_SendEvent(null); //登出
        Application.LoadLevel("ToGameManagerScene");
    }
}

//GUI 離開遊戲指令(重啟遊戲)
public class GUI_RestartGame : GUICommandBase
{
    public GUI_RestartGame(IGUICommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule)
    {
    }

    public override void Execute(params object[] iArgs)
    {
        Application.LoadLevel("ToGameManagerScene");
        BISDK.instance.LogOut_SendEvent(null); //登出
    }
}

//GUI 離開遊戲指令(重選帳號)
public class GUI_ReSetAccount : GUICommandBase
{
    public GUI_ReSetAccount(IGUICommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule)
    {
    }

    public override void Execute(params object[] iArgs)
    {
        // The message has an empty target name and no arguments.
        TeldatiaModuleManager.Instance.SendMessage(string.Empty, (int)eDataPlaneSetting.ReSetAccount, null);
    }
}


//GUI 進行切換帳號
public class GUI_ChangeAccount : GUICommandBase
{
    public GUI_ChangeAccount(IGUICommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule)
    {
    }

    public override void Execute(params object[] iArgs)
    {
        TeldatiaModuleManager.Instance.SendMessage(typeof(GUIFacebookModule).ToString(), (int)GUIFacebookMessage.SignIn);
    }
}
