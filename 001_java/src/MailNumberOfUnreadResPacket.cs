/*
 * Reply that gives the unread mail counts as an int array.
 */
using TelnoRa.Framework;
using TelnoRa.Framework.Utility;

public class MailNumberOfUnreadResPacket : GamePacket
{
    public int[] numberOfUnread;
}
