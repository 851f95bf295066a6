/*
 * Requests the reward at the configured index through FuMoRepRewardCommand. It then shows a
 * loading overlay with a random FuMo tip and disables touch input.
 */
using UnityEngine;

public class FuMoGetRepRewardButtonLogic : ButtonCustomLogic
{
    public int index;

    private IDataForGUI dc;
    private ICommandSystem commandSystem;

    public FuMoGetRepRewardButtonLogic() { }

    private void Awake()
    {
        dc = DataModule.GetDataCenterForGUI();
        commandSystem = TeldatiaGUIManager.Instance.GetCommandSys();
    }

    public override void CustomLogic(params object[] iArgs)
    {
        commandSystem.Execute(typeof(FuMoRepRewardCommand).ToString(), index);
        NpcChatData npcChatData = dc.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (int)Message.eTips.TIPS_FROM_UI_FUMO);
        string _context = (npcChatData != null) ? npcChatData.context : string.Empty;
        dc.GetDialogController().ShowLoading(_context);
        // Touch stays off after the press, and nothing in this class turns it back on.
        TeldatiaGUIManager.Instance.SetTouchStatus(false);
    }
}
