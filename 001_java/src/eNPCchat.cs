/// <summary>
/// NpcChatData conditions of the soul card screens' loading tips, as eTips numbers.
/// </summary>
public enum eNPCchat
{
    CardSymbol = eTips.SoulCardTips,
}
