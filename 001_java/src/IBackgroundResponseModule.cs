/*
 * Holds received game packets keyed by PacketType: a caller can test for a stored packet, fetch
 * it, or start a background command with arguments.
 */
using UnityEngine;
using Enum;

public interface IBackgroundResponseModule
{
    bool IsNullOfPacketAtDictionStorage(PacketType packetTypeOfReceiveGamePacket);
    GamePacket getStorageOfGamePacketAtBackground(PacketType packetTypeOfReceiveGamePacket);
    void StartBackgroundExecuteCmd(PacketType packetTypeOfReceiveGamePacket, string cmd, params object[] arguments);
}
