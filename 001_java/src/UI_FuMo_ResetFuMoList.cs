/*
 * Reloads whichever FuMo list is active. If FuMo_IsAT is true it requests the global list with
 * argument 0; otherwise it requests the friend list. It then shows a loading tip and sends
 * MSG_FUMO_RESET_CLOSE_CAMERA. FuMo_IsAT must hold a boxed bool, because the cast unboxes it.
 */
using UnityEngine;

public class UI_FuMo_ResetFuMoList : ICommand
{
    public UI_FuMo_ResetFuMoList() { }

    public void Execute(params object[] iArgs)
    {
        if ((bool)SafeManager.Instance.Get("FuMo_IsAT"))
        {
            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuMoGlobalListCommand).ToString(), (byte)0);
        }
        else
        {
            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuMoFriendListCommand).ToString());
        }

        IDataForGUI dataCenter = DataModule.GetDataCenterForGUI();
        NpcChatData npcChatData = dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (int)Message.eTips.TIPS_FROM_UI_FUMO);
        string _context = (npcChatData != null) ? npcChatData.context : string.Empty;
        dataCenter.GetDialogController().ShowLoading(_context);
        TeldatiaModuleManager.Instance.SendMessage(string.Empty, (int)MsgCode.MSG_FUMO_RESET_CLOSE_CAMERA);
    }
}
