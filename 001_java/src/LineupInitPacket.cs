/*
 * Initial lineup carrying three packed partner IDs as separate ints.
 */
using TelnoRa.Framework;

public class LineupInitPacket : GamePacket
{
    public int packPartnerID1;
    public int packPartnerID2;
    public int packPartnerID3;
}
