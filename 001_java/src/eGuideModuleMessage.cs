/// <summary>
/// Message codes a command sends with its request and the reply to GuideResponseModule. The module handles
/// only the network reply code (ResponseBaseModule), so every member equals it; the name tells
/// the reader which request the reply answers.
/// </summary>
public enum eGuideModuleMessage
{
    CompleteSetName = (int)NET_LOGIC_MESSAGE.MSG_PACK_RESPONSE_TO_CLIENT,
    CompleteChangeTutorialProgress = CompleteSetName,
}
