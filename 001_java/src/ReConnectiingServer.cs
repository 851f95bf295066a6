/// <summary>
/// Command that picks a random NPC tips-text chat with condition 0, shows a loading dialog with its
/// context, or an empty string when no chat comes back, then sends DataModule a LOGIN_SERVER
/// message with no payload.
/// </summary>
public class ReConnectiingServer : GUICommandBase
{
    public ReConnectiingServer(IGUICommandRegisterModule iCommandRegisterModule)
        :base(iCommandRegisterModule)
    {
    }

    public override void Execute(params object[] iArgs)
    {
        NpcChatData iData = dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 0);
        string iContextID = iData == null ? string.Empty : iData.context;
        dataCenter.GetDialogController().ShowLoading(iContextID);
        TeldatiaModuleManager.Instance.SendMessage(typeof(DataModule).ToString(), (int)Message.DataModule.LOGIN_SERVER, null);
        //this call the LoginRequest.
    }
}
