/* change lineup */
public class ChangeLineupPacket : GamePacket
{
    /// <summary>
    /// One entry per lineup slot, in slot order.
    /// </summary>
    public int[] position;
}
