/*
 * Reloads the FuMo friend list through FuMoFriendListCommand. It then shows a loading overlay with
 * a random FuMo tip, or with empty text when no tip is returned.
 */
using UnityEngine;

public class FuMoResetBtnLogic : ButtonCustomLogic
{
    public FuMoResetBtnLogic(){}

    public override void CustomLogic(params object[] iArgs)
    {
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuMoFriendListCommand).ToString());
        IDataForGUI dataCenter = DataModule.GetDataCenterForGUI();
        NpcChatData npcChatData = dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (int)Message.eTips.TIPS_FROM_UI_FUMO);
        string _context = (npcChatData != null) ? npcChatData.context : string.Empty;
        dataCenter.GetDialogController().ShowLoading(_context);
    }
}
