/*
 * Re-requests the FuMo global list by running FuMoGlobalListCommand with argument 1. It then shows
 * a loading overlay with a random FuMo tip, or with empty text when no tip is returned.
 */
using UnityEngine;

public class FuMoRefreshCommand : ICommand
{
    public FuMoRefreshCommand() { }

    public void Execute(params object[] iArgs)
    {
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuMoGlobalListCommand).ToString(), (byte)1);
        IDataForGUI dataCenter = DataModule.GetDataCenterForGUI();
        NpcChatData npcChatData = dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (int)Message.eTips.TIPS_FROM_UI_FUMO);
        string _context = (npcChatData != null) ? npcChatData.context : string.Empty;
        dataCenter.GetDialogController().ShowLoading(_context);
    }
}
