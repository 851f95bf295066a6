/// <summary>
/// The server's plain notices (eMsgCode.DATA_server_normalInfo carries their state as a byte).
/// No packet of this kind is in PacketType; only its states are named, the one SoulCardService
/// acts on being the midnight notice.
/// </summary>
public class ServerNormalInfoResPacket
{
    public enum ServerNormalStateType : byte
    {
        DAY_MIDNIGHT = 0,
    }
}
