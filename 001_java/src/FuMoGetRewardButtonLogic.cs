/*
 * Claims the kill reward for bossSerialID through FuMoKillRewardCommand, shows a loading overlay
 * with a random FuMo tip, disables touch, and finally runs the optional callback set through
 * OnClick.
 */
using UnityEngine;

public class FuMoGetRewardButtonLogic : ButtonCustomLogic
{
    public int bossSerialID;

    private IDataForGUI dc;
    private ICommandSystem commandSystem;
    private System.Action clickEvent;

    public FuMoGetRewardButtonLogic() { }

    private void Awake()
    {
        dc = DataModule.GetDataCenterForGUI();
        commandSystem = TeldatiaGUIManager.Instance.GetCommandSys();
    }

    public override void CustomLogic(params object[] iArgs)
    {
        commandSystem.Execute(typeof(FuMoKillRewardCommand).ToString(), bossSerialID);
        NpcChatData npcChatData = dc.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (int)Message.eTips.TIPS_FROM_UI_FUMO);
        string _context = (npcChatData != null) ? npcChatData.context : string.Empty;
        dc.GetDialogController().ShowLoading(_context);
        TeldatiaGUIManager.Instance.SetTouchStatus(false);

        // The callback runs only after the request and the loading overlay have started. OnClick
        // replaces any earlier callback, and this step is skipped when none is set.
        if (clickEvent != null)
        {
            clickEvent();
        }
    }

    public void OnClick(System.Action action)
    {
        clickEvent = action;
    }
}
