/// <summary>
/// Picks the class of a received packet from its header; null when no class exists.
/// </summary>
public interface IPacketSelector<T>
{
	System.Type SelectPacket(T iHeader);
}
