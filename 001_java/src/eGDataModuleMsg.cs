/// <summary>
/// Chat room messages between ChatRoomModule, ChatRoomService and the screens, under the eMsgCode
/// numbers the screens read them as.
/// </summary>
public enum eGDataModuleMsg
{
    /// <summary>A chat message came, payload (ChatRoomMsgStruct); Evnenia_Global_PlayerInfo reads eMsgCode.GetChatRoomMsg.</summary>
    eDM_ChatRoom_setChatMsg = eMsgCode.GetChatRoomMsg,

    /// <summary>The player's own message came back: the send went through.</summary>
    eDM_ChatRoom_NoErrorMsg = eMsgCode.GetChatMsgFromMySelf,

    /// <summary>The chat list changed; the chat list screen rebuilds its rows.</summary>
    eDM_ChatRoom_GetChatList = eMsgCode.UpdateChatList,
}
