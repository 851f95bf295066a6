using UnityEngine;

/// <summary>
/// Root module of the in-game interface. GameManager.StartModuleForGUIAndLOGIC creates it with the
/// data center, command system and safe module it shares with LogicModule. It hands the command
/// system to TeldatiaGUIManager, adds the GUI modules nothing else adds, and leads the player in
/// once LoginModule reports the player's data (eMsgCode.PlayerInit): the guide for a new player,
/// else the login bonus or the home page.
/// </summary>
public class GUIModule : GUIBaseModule
{
    /// <summary>
    /// The data center as the DataModule it is, so callers can read it as IDataForGUI or
    /// IDataForLogic; it is stored in the base property.
    /// </summary>
    public new DataModule dataCenter
    {
        get { return base.dataCenter as DataModule; }
        set { base.dataCenter = value; }
    }

    void Start()
    {
        TeldatiaGUIManager.Instance.SetCommandSys(commandSystem);

        AddModule<GUICommandRegisterModule>();
        AddModule<GUICommandModule>();
        AddModule<GUIMessageModule>();
        AddModule<GUIConsumedItemModule>();
        AddModule<GUITutorialsModule>();
        AddModule<GUIFacebookModule>();
        dataCenter.SetReckonTimingModule(AddModule<ReckonTimingModule>() as ReckonTimingModule);
    }

    /// <summary>
    /// Leaves the game through the registered ExitGame command (settings screen).
    /// </summary>
    public void Exit()
    {
        commandSystem.Execute(typeof(ExitGame).ToString());
    }

    public override void MessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        if (iMsgCode == (int)eMsgCode.PlayerInit)
        {
            // A new player starts the guide; GUI_GuideCheck answers MSG_GUI_CHAPTER_USED_PARTNER_EXCHANGE otherwise.
            commandSystem.Execute(typeof(GUI_GuideCheck).ToString());
        }
        else if (iMsgCode == MsgCode.MSG_GUI_CHAPTER_USED_PARTNER_EXCHANGE)
        {
            // Login bonus items waiting: show the bonus boxes first; otherwise go straight on.
            ItemStruct[] loginBonus = dataCenter.playerService.GetLoginBonus();
            if (loginBonus != null && loginBonus.Length > 0)
            {
                commandSystem.Execute(typeof(GUI_LoginBonusCheck).ToString());
            }
            else
            {
                commandSystem.Execute(typeof(GUI_NormalLoginCheck).ToString());
            }
        }
        else if (iMsgCode == (int)eUIMessage.ShowLoginBonusCheck)
        {
            // The bonus screen leaves through GUILoginBonusGoNext when its boxes are open.
            TeldatiaGUIManager.Instance.ChangeView("TAll", string.Empty, string.Empty, "LoginBonus", "V_LoginBonus_TAll", false, false);
        }
        else if (iMsgCode == (int)eUIMessage.ShowNormalLoginCheck)
        {
            // The global frame in TAll (back command: the home page), then the home page in TMain.
            commandSystem.Execute(typeof(GUILoginBonusGoNext).ToString());
            commandSystem.Execute(typeof(UI_Global_Home).ToString());
        }
        else if (iMsgCode == (int)eMsgOperate.OnRecordInstanceProgress)
        {
            // A guide stage saved its progress and removed itself: on to the global frame and home page.
            commandSystem.Execute(typeof(GUI_NormalLoginCheck).ToString());
        }
    }
}
