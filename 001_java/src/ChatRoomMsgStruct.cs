/// <summary>
/// One chat message as ChatRoomModule builds it from a ChatRoomPacketRes ("id;name;vip" sender).
/// </summary>
public class ChatRoomMsgStruct
{
    /// <summary>
    /// Width of one chat line, as Evnenia_ChatRoom_Content wraps it.
    /// </summary>
    private const int LINE_MAX_WORD_COUNT = 44;

    public string fullFromUserID;
    public int fromUserID;
    public string fromUserName;
    public string fromUserVip;
    public string subject;
    public string body;
    public int type;

    /// <summary>
    /// Lines the body takes in the chat list (1 to 3): ASCII counts 1 and other characters 2, a
    /// new line starts each time a line reaches LINE_MAX_WORD_COUNT.
    /// </summary>
    public int GetLineCount()
    {
        int tCheckCount = 0;
        int tLineCount = 1;
        if (body == null)
        {
            return tLineCount;
        }
        foreach (char c in body)
        {
            tCheckCount += (c < 128 ? 1 : 2);
            if (tCheckCount >= LINE_MAX_WORD_COUNT)
            {
                tCheckCount = 0;
                tLineCount++;
            }
            if (tLineCount > 3)
            {
                return 3;
            }
        }
        return tLineCount;
    }
}
