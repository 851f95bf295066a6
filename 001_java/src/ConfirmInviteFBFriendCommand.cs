/*
 * Runs when an invite confirmation is accepted. It reads the selected friend IDs stored under
 * BE_FriendFBInviteIDs, shows a loading dialog with a random NPC tip, and sends the invitation
 * message, which includes the player's own invite code.
 */
using System.Collections.Generic;

public class ConfirmInviteFBFriendCommand : GUICommandBase
{
    public ConfirmInviteFBFriendCommand(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {
    }

    public override void Execute(params object[] iArgs)
    {
        List<string> ids = (List<string>)SafeManager.Instance.Get("BE_FriendFBInviteIDs");
        // With no stored selection, no loading dialog is shown and nothing is sent.
        if (ids == null) { return; }

        NpcChatData npcChatData = dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText);
        string text = (npcChatData == null) ? string.Empty : npcChatData.context;
        dataCenter.GetDialogController().ShowLoading(text);

        GUIFacebookModule facebookModule = TeldatiaModuleManager.Instance.FindModule<GUIFacebookModule>() as GUIFacebookModule;
        string message = string.Format(@"趕快來玩《真神Online》吧~進遊戲後填入我的邀請碼{0}，就可以馬上領取好友邀請禮包喔！", dataCenter.selfInviteCode);
        facebookModule.InviteFriendToGetReward(message, ids.ToArray());
    }
}
