/// <summary>
/// A state packet with a switch byte per slot, a short coin value and two free-use counts.
/// </summary>
public class DrawSoulCardStatePacket : GamePacket
{
    public byte[] states;/*0开关关 ，1开关开*/
    public short witheCoin;
    public byte freeActiveAmount;
    public byte freeDrawCardAmount;
}
