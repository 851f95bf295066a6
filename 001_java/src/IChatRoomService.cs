/*
 * Chat messages per eChatType; SetChatMsgToList works on a caller-supplied list.
 */
using System.Collections.Generic;

public interface IChatRoomService
{
    int MaxChatCount { get; }
    bool NeedToRemind { get; set; }

    ChatRoomMsgStruct[] GetChatList(eChatType ct);
    void SetChatMsgToList(ChatRoomMsgStruct Msg, List<ChatRoomMsgStruct> list);
}
