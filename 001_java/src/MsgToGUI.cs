/// <summary>
/// Messages the chat room screens read and send, under the eMsgCode numbers of the same events
/// (eGDataModuleMsg names the ones ChatRoomModule and ChatRoomService send).
/// </summary>
public static class MsgToGUI
{
    public enum eMsgToGUI
    {
        NewMsgComing = eMsgCode.UpdateChatList,                 //the chat list changed: the list adds the new rows
        ChatServiceSendSuccess = eMsgCode.GetChatMsgFromMySelf, //the player's own message came back: the send went through
        ChatMouseClick = eMsgCode.Chat_SendMsg,                 //send the typed message (GUI_ChatSendMsg, after the fee is confirmed)
    }
}
