/*
 * Three commands: two switch to result views through ChangeView with different view names, and one
 * shows the loading dialog with a random NPC tip.
 */
using UnityEngine;

public class UI_TianMing_Result : ICommand
{
    public UI_TianMing_Result() { }

    public void Execute(params object[] iArgs)
    {
        TeldatiaGUIManager.Instance.ChangeView("TAll", "", "", "Account", "V_Account_PVE_TAll", false, false);
    }
}

public class UI_LoadingCommand : ICommand
{
    public UI_LoadingCommand() { }

    public void Execute(params object[] iArgs)
    {
        IDataForGUI ctr = DataModule.GetDataCenterForGUI();
        // Only the presence of the "isShowLoading" key matters, not its value. When no chat is
        // found, the tip is an empty string.
        if (SafeManager.Instance.ContainsKey("isShowLoading"))
        {
            NpcChatData tNpcChatData = ctr.npcService.RandomNpcChatWithCondirion(eNPC.TipsText);
            string tipStr = tNpcChatData == null ? string.Empty : tNpcChatData.context;
            ctr.GetDialogController().ShowLoading(tipStr);
        }
    }
}

public class UI_WuYing_Result : ICommand
{
    public UI_WuYing_Result() { }

    public void Execute(params object[] iArgs)
    {
        //返回天机试炼界面
        TeldatiaGUIManager.Instance.ChangeView("TAll", "", "", "Account", "V_Account_PVP_TAll", false, false);
    }
}
