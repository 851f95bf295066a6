/*
 * Reply with the value gained from claiming a partner gift.
 */
using TelnoRa.Framework;

public class PartnerGiftResPacket : GamePacket
{
    public int add_value; //领取获得的数值

}
