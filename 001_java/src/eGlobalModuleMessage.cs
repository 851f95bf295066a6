/// <summary>
/// Message codes a command sends with its request and the reply to GlobalResponseMoudle. The module handles
/// only the network reply code (ResponseBaseModule), so every member equals it; the name tells
/// the reader which request the reply answers.
/// </summary>
public enum eGlobalModuleMessage
{
    ChangeIcon = (int)NET_LOGIC_MESSAGE.MSG_PACK_RESPONSE_TO_CLIENT,
}
