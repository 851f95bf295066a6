/*
 * When the player lacks coins, runs the UI_Global_Option_Store command through the GUI command
 * system and ignores any arguments it is given.
 */
using UnityEngine;
public class GUI_EcoinNotEnough_GoToStore : GUICommandBase
{
    public GUI_EcoinNotEnough_GoToStore(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {
    }

        public override void Execute(params object[] iArgs)
        {
            // 前往商店
            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_Option_Store).ToString());
        }
    }
