/// <summary>
/// Three commands prepare the friend list screen by writing a list type into SafeManager and
/// clearing the stored friend list. The Check and Delete commands also show a tip loading screen
/// and run FriendsListCommand right away. The Search command only sets the shared state and runs no
/// list command itself.
/// </summary>
public class GUIFriend_CheckList:GUICommandBase
{
    public GUIFriend_CheckList(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }

    public override void Execute(params object[] iArgs)
    {
        NpcChatData npc = dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 0);
        string text = npc == null ? string.Empty : npc.context;
        dataCenter.GetDialogController().ShowLoading(text);
        SafeManager.Instance.Set(Evnenia_Data_Setting.BE_Friend_ListType, eFriendListType.Check);
        // The stored list is set to null before FriendsListCommand runs, so no list from an
        // earlier list type remains in SafeManager.
        SafeManager.Instance.Set(Evnenia_Data_Setting.BE_Friend_List, null);
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof (FriendsListCommand).ToString());
    }
}
public class GUIFriend_DeleteList:GUICommandBase
{
    public GUIFriend_DeleteList(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }

    public override void Execute(params object[] iArgs)
    {
        NpcChatData npc = dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 0);
        string text = npc == null ? string.Empty : npc.context;
        dataCenter.GetDialogController().ShowLoading(text);
        SafeManager.Instance.Set(Evnenia_Data_Setting.BE_Friend_ListType, eFriendListType.Delete);
        SafeManager.Instance.Set(Evnenia_Data_Setting.BE_Friend_List,null);
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FriendsListCommand).ToString());
    }
}
public class GUIFriend_SearchList:GUICommandBase
{
    public GUIFriend_SearchList(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }

    public override void Execute(params object[] iArgs)
    {
        // No loading screen is shown here, since this command starts no request.
        SafeManager.Instance.Set(Evnenia_Data_Setting.BE_Friend_ListType, eFriendListType.Search);
        SafeManager.Instance.Set(Evnenia_Data_Setting.BE_Friend_List, null);
    }
}
