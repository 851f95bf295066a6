/*
 * Request with no fields that asks for the unread mail counts.
 */
using TelnoRa.Framework.Utility;

public class MailNumberOfUnreadPacket : GamePacket
{
}
