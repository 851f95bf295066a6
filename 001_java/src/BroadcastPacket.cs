// BroadcastPacket接收system傳入的指令 (ex: 使用道具)
public class BroadcastPacket : GamePacket
{
	public byte type;
    public int id;
    /// <summary>
    /// Time of the broadcast event as a 64-bit value, with the type and id it refers to.
    /// </summary>
    public long time;
}
