/// <summary>
/// Messages of the network logic to the modules. MSG_PACK_RESPONSE_TO_CLIENT carries a sent packet
/// and its reply to a response module (ResponseBaseModule); it is the network reply code of eMsgCode.
/// </summary>
public enum NET_LOGIC_MESSAGE
{
    MSG_PACK_RESPONSE_TO_CLIENT = (int)eMsgCode.PacketResponse,
}
