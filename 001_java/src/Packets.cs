/// <summary>
/// Packets.PacketType names the PacketType members two commands reach under that path.
/// </summary>
public static class Packets
{
    public static class PacketType
    {
        public const global::PacketType WakeupSoulCardResPacket = global::PacketType.WakeupSoulCardResPacket;
        public const global::PacketType TianMingInitPacket = global::PacketType.TianMingInitPacket;
    }
}
