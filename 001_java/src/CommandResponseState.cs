/// <summary>
/// Message code a command sends with its request and the reply: Success hands them to the
/// response module, so it equals NET_LOGIC_MESSAGE.MSG_PACK_RESPONSE_TO_CLIENT.
/// </summary>
public enum CommandResponseState
{
    Success = (int)NET_LOGIC_MESSAGE.MSG_PACK_RESPONSE_TO_CLIENT,
}
