/*
 * Reply listing mails as an array of MailStruct entries.
 */
using TelnoRa.Framework;

public class MailGetListResPacket : GamePacket
{
    public MailStruct[] mailStruct;
}
